/*
 * Holds the fixed English error texts used when a printer command is rejected. Each text is a
 * compile-time constant that callers refer to by name.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    public class PrinterCommandErrorStringConst
    {

        /// <summary>
        /// These cover data that needs sideways (90-degree rotated) printing while that mode is
        /// off, with separate texts for general data, bitmaps and bar codes.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_ROTATE90_MODE =
            "The rotation mode is not sideway print mode.";
        public const string ERROR_STR_CMD_BM_NOT_ROTATE90_MODE =
            "The bit mat rotation mode is not sideway print mode.";
        public const string ERROR_STR_CMD_BC_NOT_ROTATE90_MODE =
            "The bar code rotation mode is not sideway print mode.";
        /// <summary>
        /// Size-limit texts: the whole print data, or a bitmap's or bar code's width or height,
        /// reaches past the printable area.
        /// </summary>
        public const string ERROR_STR_CMD_OVER_HEIGHT =
            "The print data is sticking out of the valid print area.";
        public const string ERROR_STR_CMD_BM_OVER_WIDTH =
            "The bitmap width is sticking out from the valid print area.";
        public const string ERROR_STR_CMD_BM_OVER_HEIGHT =
            "The bitmap height is sticking out from the valid print area.";
        public const string ERROR_STR_CMD_BC_OVER_WIDTH =
            "The bar code width is sticking out from the valid print area.";
        public const string ERROR_STR_CMD_BC_OVER_HEIGHT =
            "The bar code height is sticking out from the valid print area.";
        /// <summary>
        /// Unsupported text-attribute texts, covering character styles and then alignment in
        /// general and by kind.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_CR =
            "CR is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_STAMP =
            "Stamp is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_BOLD =
            "Bold is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_ITALIC =
            "Italic is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_REVERSE_VIDEO =
            "Reverse video is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_SUBSCRIPT =
            "Subscript is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_SUPERSCRIPT =
            "Superscript is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_CENTER =
            "Center is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_RIGHT =
            "Right is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_ALIGNMENT =
            "Alignment Command is not supported.";
        /// <summary>
        /// Cut texts distinguish an unsupported cut from an unsupported partial-cut percentage.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_CUT =
            "Cut is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_PERCENTAGE =
            "Percentage of cut is not supported.";
        /// <summary>
        /// Unsupported output kinds: bar codes, bitmaps, and a bitmap number outside what the
        /// device accepts.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_BC_PRINT =
            "Barcode print is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_BITMAP_PRINT =
            "Bitmap print is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_BITMAP_NUMBER =
            "Bitmap number is not supported.";
        /// <summary>
        /// Feed texts separate feeding as a whole, an unsupported feed amount, and reverse feeding.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_FEED =
            "Feed is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FEED_VALUE =
            "Feed value is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FEED_REVERSE =
            "Feed reverse is not supported.";
        /// <summary>
        /// Embedded-data texts: the declared length is longer than the data actually present, or an
        /// attribute fails its specification.
        /// </summary>
        public const string ERROR_STR_CMD_INVALID_DATA_LENGTH =
            "Embedded data length is shorter than specified length.";
        public const string ERROR_STR_CMD_INVALID_ATTRIBUTE =
            "Embedded attribute is invalid. It does not match the attribute specification.";
        /// <summary>
        /// Font and underline texts; a separate text covers an unsupported underline thickness
        /// value, as opposed to underline as a whole.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_FONT_SET =
            "Font set is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_UNDERLINE =
            "Underline is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_UNDERLINE_THICKNESS =
            "Underline thickness value is not supported.";
        /// <summary>
        /// Colour texts: one for a single unsupported colour, and one for shading.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_COLOR =
            "This color is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_SHADING =
            "Shading is not supported.";
        /// <summary>
        /// This text is for input that was expected to be an escape sequence but is not one.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_ESC_SEQUENCE =
            "It is not escape sequence.";
        /// <summary>
        /// Because these are const, C# copies their values into every assembly that uses them, so a
        /// changed text only takes effect after those assemblies are rebuilt.
        /// </summary>
        public const string ERROR_STR_CMD_NOT_SUPPORT_FONTSIZE =
            "Font size is not supported.";
        public const string ERROR_STR_CMD_NOT_SUPPORT_FULLCOLOR =
            "Full color is not supported.";
    }
}
