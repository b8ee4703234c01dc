/*
 * Collects barcode error messages as constants. Some of the texts match literals that
 * BarCodeCommandCreator throws, such as the too-big and rotation messages, but that class writes
 * those strings inline rather than using these fields.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// エラー文字列定数
	/// </summary>
	public class BarCodeErrorStringConst
	{
		/// <summary>
		/// エラー文言
		/// </summary>
		public const string ERROR_STR_BC_INVALID_DATA = "\"data\" parameter is illegal.";
		public const string ERROR_STR_BC_DATA_TOOBIG = "\"data\" is too big to fit in the form.";
		public const string ERROR_STR_BC_INVALID_SYMBOLOGY = "\"symbology\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_HEIGHT = "\"height\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_WIDTH = "\"width\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_TEXT_POSITION = "\"textPosition\" parameter is illegal.";
		// @J
		public const string ERROR_STR_BC_INCAPABLE_ROTATE = "Rotation printing is not supported.";
	}
}
