// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/barcode/Base2DCode.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Interface for when handling a 2D code.
	/// </summary>
	/// <remarks>
	/// Interface for when handling a 2D code.
	/// </remarks>
	public interface Base2DCode : BaseCode
	{
		/// <summary>
		/// Acquire the upper margin.
		/// </summary>
		/// <returns>Number of dots.</returns>
		int GetTopMargin();

		/// <summary>
		/// Acquire the lower margin.
		/// </summary>
		/// <returns>Number of dots.</returns>
		int GetBottomMargin();

	}
}
