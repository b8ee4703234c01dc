// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/barcode/Base1DCode.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Interface for when handling a 1D code.
	/// </summary>
	/// <remarks>
	/// Interface for when handling a 1D code.
	/// </remarks>
	public interface Base1DCode : BaseCode
	{

		/// <summary>
		/// Set the HRI font type.
		/// </summary>
		/// <param name="iFont">HRI font type.</param>
		void SetFont(int iFont);

		/// <summary>
		/// Acquire the max height of a specified font type.
		/// </summary>
		/// <param name="iFontType">Font type.</param>
		/// <returns>Max height of the specified font type</returns>
		int GetFontHeight(int iFontType);
	}
}
