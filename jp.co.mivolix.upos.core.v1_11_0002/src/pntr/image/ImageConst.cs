/*
 * Integer codes for image type, colour reduction, command selection, alignment and size, rotation,
 * print direction, and result codes.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
    public class ImageConst
    {
        public const int IMG_TYPE_UNKNOWN = 0;
        public const int IMG_TYPE_BITMAP = 1;
        public const int IMG_TYPE_JPEG = 2;
        public const int IMG_TYPE_GIF = 3;
        public const int REDUCE_TYPE_MONO = 0;
        public const int REDUCE_TYPE_NOT_USED = 1;
        public const int REDUCE_TYPE_DITHER = 2;
        public const int REDUCE_TYPE_ERROR_DIFFUSION = 3;
        public const int REDUCE_TYPE_OLD_JAVAPOS = 4;
        /// <summary>
        /// The filter flags sit at 0x100, 0x200 and 0x400, above the reduce types 0 to 4, so they
        /// combine by OR without overlap: REDUCE_TYPE_DITHER | REDUCE_FILTER1 = 0x102.
        /// </summary>
        public const int REDUCE_FILTER1 = 0x100;
        public const int REDUCE_FILTER2 = 0x200;
        public const int REDUCE_FILTER3 = 0x400;

        /* command common to Japan */
        public const int IMG_CMD_VERT = 0x10;
        public const int IMG_CMD_GRAPH = 0x20;
        public const int IMG_CMD_DL = 0x100;
        public const int IMG_CMD_NV_DL = 0x300;

        /* command that decides by the parameter of the public method */
        public const int IMG_CMD_CLM = 0x01;
        public const int IMG_CMD_RST = 0x02;

        /* command that decides uniquely */
        public const int IMG_CMD_VERT_CLM = 0x11;
        public const int IMG_CMD_GRAPH_CLM = 0x21;
        public const int IMG_CMD_GRAPH_RST = 0x22;
        public const int IMG_CMD_DL_CLM = 0x101;
        public const int IMG_CMD_DL_GRAPH_CLM = 0x121;
        public const int IMG_CMD_DL_GRAPH_RST = 0x122;
        public const int IMG_CMD_NV_DL_GRAPH_CLM = 0x321;
        public const int IMG_CMD_NV_DL_GRAPH_RST = 0x322;

        /* alignment */
        public const int IMG_ALIGNMENT_LEFT = -1;
        public const int IMG_ALIGNMENT_CENTER = -2;
        public const int IMG_ALIGNMENT_RIGHT = -3;

        public const int IMG_SIZE_ASIS = -11;

        /// <summary>
        /// Each rotated code sets 0x0100 and puts the rotation kind in the low byte.
        /// </summary>
        public const int IMG_ROTATE_NORMAL = 0x0001;
        public const int IMG_ROTATE_RIGHT90 = 0x0101;
        public const int IMG_ROTATE_LEFT90 = 0x0102;
        public const int IMG_ROTATE_ROTATE180 = 0x0103;

        public const int IMG_DIRECTION_LEFT_TO_RIGHT = 1;
        public const int IMG_DIRECTION_BOTTOM_TO_TOP = 2;
        public const int IMG_DIRECTION_RIGHT_TO_LEFT = 3;
        public const int IMG_DIRECTION_TOP_TO_BOTTOM = 4;

        /// <summary>
        /// This is int.MinValue, with only the sign bit set.
        /// </summary>
        public const int GRAPH_CLM_HIRESOLUTION = -2147483648;

        public const int POS_E_ILLEGAL = 106;
        public const int POS_E_NOEXIST = 109;
        public const int POS_E_EXTENDED = 114;
        public const int POS_EPTR_BADFORMAT = 207;
        public const int POS_EPTR_TOOBIG = 206;
    }
}
