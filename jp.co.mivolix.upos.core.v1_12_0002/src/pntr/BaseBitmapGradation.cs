namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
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
internal interface BaseBitmapGradation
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
