/*
 * Holds fixed English message texts for faults found in printer command data. The faults fall into
 * a few groups: a rotation mode that is not sideways, and print data, bitmaps or bar codes that
 * run past the valid print area. Others cover unsupported features such as text styles, alignment,
 * cutting, feeding, fonts, underline, color and shading, plus malformed embedded data. Because
 * these are const strings, their values are copied into each assembly that references them, so an
 * edited text reaches those assemblies only when they are rebuilt.
 */
namespace jp.co.mivolix.upos.core.v1_11_0003.pntr.cmd
{
    /// <summary>
    /// Has only public const members and no instance state, so callers read each message through
    /// the class name.
    /// </summary>
    public class PrinterCommandErrorStringConst
    {
        /// <summary>
        /// The first three messages share their wording and differ only in what is rotated: general
        /// print data, a bitmap or a bar code.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_ROTATE90_MODE = "The rotation mode is not sideway print mode.";
        public const string ERROR_STR_CMD_BM_NOT_ROTATE90_MODE = "The bit mat rotation mode is not sideway print mode.";
        public const string ERROR_STR_CMD_BC_NOT_ROTATE90_MODE = "The bar code rotation mode is not sideway print mode.";
        /// <summary>
        /// General print data has a single overflow message for height, while bitmaps and bar codes
        /// each get separate messages for width and height.
        /// </summary>
        public const string ERROR_STR_CMD_OVER_HEIGHT = "The print data is sticking out of the valid print area.";
        public const string ERROR_STR_CMD_BM_OVER_WIDTH = "The bitmap width is sticking out from the valid print area.";
        public const string ERROR_STR_CMD_BM_OVER_HEIGHT = "The bitmap height is sticking out from the valid print area.";
        public const string ERROR_STR_CMD_BC_OVER_WIDTH = "The bar code width is sticking out from the valid print area.";
        public const string ERROR_STR_CMD_BC_OVER_HEIGHT = "The bar code height is sticking out from the valid print area.";
        /// <summary>
        /// From here through feed reverse, each text is the feature name followed by "is not
        /// supported."
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_CR = "CR is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_STAMP = "Stamp is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_BOLD = "Bold is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_ITALIC = "Italic is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_REVERSE_VIDEO = "Reverse video is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_SUBSCRIPT = "Subscript is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_SUPERSCRIPT = "Superscript is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_CENTER = "Center is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_RIGHT = "Right is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_ALIGNMENT = "Alignment Command is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_CUT = "Cut is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_PERCENTAGE = "Percentage of cut is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_BC_PRINT = "Barcode print is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_BITMAP_PRINT = "Bitmap print is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_BITMAP_NUMBER = "Bitmap number is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FEED = "Feed is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FEED_VALUE = "Feed value is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FEED_REVERSE = "Feed reverse is not supported.";
        /// <summary>
        /// Reports embedded data whose actual length is shorter than the length it declares.
        /// </summary>
        public const string ERROR_STR_CMD_INVALID_DATA_LENGTH = "Embedded data length is shorter than specified length.";
        public const string ERROR_STR_CMD_INVALID_ATTRIBUTE = "Embedded attribute is invalid. It does not match the attribute specification.";

        /// <summary>
        /// Font set and underline messages, including one for an underline thickness value that is
        /// not supported.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_FONT_SET = "Font set is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_UNDERLINE = "Underline is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_UNDERLINE_THICKNESS = "Underline thickness value is not supported.";

        public const string ERROR_STR_CMD_NOT_SUPPORT_COLOR = "This color is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_SHADING = "Shading is not supported.";
        /// <summary>
        /// Unlike its neighbours, this reports input that is not an escape sequence, rather than a
        /// feature that is not supported.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_ESC_SEQUENCE = "It is not escape sequence.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FONTSIZE = "Font size is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FULLCOLOR = "Full color is not supported.";

    }
}
