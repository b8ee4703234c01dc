using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.glyph
{
	/// <summary>
	/// Error description texts of the glyph functions.
	/// </summary>
	public class DisplayGlyphErrorStringConst
	{
		/// <summary> Error Description Text of S_UNINIT_GLYPH</summary>
		public const System.String ERROR_STR_GLYPH_INITIALIZE = "The instance is not initialized.";
		/// <summary> Error Description Text of E_TOOMANY</summary>
		public const System.String ERROR_STR_GLYPH_TOOMANY = "Cannot register Glyphs any more.";
	}
}
