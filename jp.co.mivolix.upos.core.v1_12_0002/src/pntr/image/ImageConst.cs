/*
 * Shared integer codes for printer image handling: image formats, colour-reduction types and
 * filters, image command flags, alignment and size markers, rotation and print direction, plus
 * result codes. The combined command values are bitwise ORs of the single flags listed with them.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	/// <summary>
	/// イメージ処理用定数
	/// </summary>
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
		/// The filter values are single bits above the 0–4 reduction type codes, so ORing one with
		/// a type code leaves both recoverable.
		/// </summary>
		public const int REDUCE_FILTER1 = 256;
		public const int REDUCE_FILTER2 = 512;
		public const int REDUCE_FILTER3 = 1024;

		public const int IMG_CMD_VERT = 16;
		public const int IMG_CMD_GRAPH = 32;
		public const int IMG_CMD_DL = 256;
		public const int IMG_CMD_NV_DL = 768;
		public const int IMG_CMD_CLM = 1;
		public const int IMG_CMD_RST = 2;
		/// <summary>
		/// Each combined command is the OR of its parts: 17 = 16|1, 289 = 256|32|1, and 801 =
		/// 768|32|1, where 768 already contains the 256 bit.
		/// </summary>
		public const int IMG_CMD_VERT_CLM = 17;
		public const int IMG_CMD_GRAPH_CLM = 33;
		public const int IMG_CMD_GRAPH_RST = 34;
		public const int IMG_CMD_DL_CLM = 257;
		public const int IMG_CMD_DL_GRAPH_CLM = 289;
		public const int IMG_CMD_DL_GRAPH_RST = 290;
		public const int IMG_CMD_NV_DL_GRAPH_CLM = 801;
		public const int IMG_CMD_NV_DL_GRAPH_RST = 802;

		/// <summary>
		/// Negative values keep the alignment and as-is size markers apart from any non-negative
		/// position or size.
		/// </summary>
		public const int IMG_ALIGNMENT_LEFT = -1;
		public const int IMG_ALIGNMENT_CENTER = -2;
		public const int IMG_ALIGNMENT_RIGHT = -3;
		public const int IMG_SIZE_ASIS = -11;

		public const int IMG_ROTATE_NORMAL = 1;
		/// <summary>
		/// The rotations other than normal are 256 plus 1, 2 or 3.
		/// </summary>
		public const int IMG_ROTATE_RIGHT90 = 257;
		public const int IMG_ROTATE_LEFT90 = 258;
		public const int IMG_ROTATE_ROTATE180 = 259;

		public const int IMG_DIRECTION_LEFT_TO_RIGHT = 1;
		public const int IMG_DIRECTION_BOTTOM_TO_TOP = 2;
		public const int IMG_DIRECTION_RIGHT_TO_LEFT = 3;
		public const int IMG_DIRECTION_TOP_TO_BOTTOM = 4;

		/// <summary>
		/// Only the sign bit is set in this value.
		/// </summary>
		public const int GRAPH_CLM_HIRESOLUTION = int.MinValue;

		public const int POS_E_ILLEGAL = 106;
		public const int POS_E_NOEXIST = 109;
		public const int POS_E_EXTENDED = 114;
		public const int POS_EPTR_BADFORMAT = 207;
		public const int POS_EPTR_TOOBIG = 206;

		public ImageConst()
		{
		}
	}
}
