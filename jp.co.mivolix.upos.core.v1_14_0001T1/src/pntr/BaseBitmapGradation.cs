// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/BaseBitmapGradation.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary>
	/// Method interface to achieve PrintBitmap.
	/// When adding a printer support method, implement it with the inherited class.
	/// </summary>
/// <remarks>
/// BaseBitmapGradation
/// Method interface to achieve PrintBitmap.
/// When adding a printer support method, implement it with the inherited class.
/// </remarks>
public interface BaseBitmapGradation
	{
		// Sets gradiation type
		void SetGradationType(int iGradationType);

		/// <returns>The value can be the following.
		/// - PtrBitmapGradation.BG_PATTEN2 binary pattern
		/// - PtrBitmapGradation.BG_PATTEN16 4-valued pattern
		/// - PtrBitmapGradation.BG_HALFTONE Halftone</returns>
		int GetGradationType();
	}
}
