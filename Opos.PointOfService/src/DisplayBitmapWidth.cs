namespace Opos.PointOfService
{
    /// <summary>
    /// Values of this enum can be used to pass special width values to the width parameter
    /// <see cref="DisplayBasic.DisplayBitmap"/> method.
    /// </summary>
	public enum DisplayBitmapWidth
    {

        /// <summary>
        /// Use bitmap width in pixels as the width parameter.
        /// </summary>
        AsIs = -11,
    }
}
