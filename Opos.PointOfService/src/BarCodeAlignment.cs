namespace Opos.PointOfService
{
	/// <summary>
	///   Values of this enum can be used to pass special alignment values to the <c>barCodeData</c>
	///   parameter of <see cref="MSRBasic.PrintMemoryBarCode"/> and
	///   <see cref="PrinterBasic.PrintBarCode"/>.
	/// </summary>
	/// <remarks>
    /// <para>
    /// Note:  Avoid using this enumeration in new code.  Its values are
    /// defined to match legacy OPOS PrinterBasic and MSR driver conventions.
    /// </para>
    /// </remarks>
    public enum BarCodeAlignment
	{
        /// <summary>
        /// Left alignment
        /// </summary>
        Left = -1,		// SSOP_ALIGNMENT_LEFT
        /// <summary>
		/// Center alignment
		/// </summary>
		Center = -2,	// SSOP_ALIGNMENT_CENTER
		/// <summary>
		/// Right alignment
		/// </summary>
		Right = -3,		// SSOP_ALIGNMENT_RIGHT
    }
}
