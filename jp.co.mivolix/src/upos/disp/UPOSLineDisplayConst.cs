/*
 * Holds the line-display constants for blink and reverse modes, character sets, cursor types,
 * marquee settings, text attributes, scroll directions, screen modes, bitmap alignment and display
 * error codes.
 */
namespace jp.co.mivolix.upos.disp {
  public class UPOSLineDisplayConst {
    /// <summary>
    /// Blink modes 0–2 are sequential choices, not flags.
    /// </summary>
    public const int DISP_CB_NOBLINK = 0;
    public const int DISP_CB_BLINKALL = 1;
    public const int DISP_CB_BLINKEACH = 2;
    /// <summary>
    /// The character-set capability codes mix small values, 0, 1, 10 and 11, with 997 and 998.
    /// Those two equal DISP_CS_UNICODE and DISP_CS_ASCII below, so a capability code for those sets
    /// matches the set value itself, while DISP_CS_ANSI, 999, has no capability counterpart.
    /// </summary>
    public const int DISP_CCS_NUMERIC = 0;
    public const int DISP_CCS_ALPHA = 1;
    public const int DISP_CCS_ASCII = 998;
    public const int DISP_CCS_KANA = 10;
    public const int DISP_CCS_KANJI = 11;
    public const int DISP_CCS_UNICODE = 997;
    /// <summary>
    /// Cursor-type capability values are NONE as 0 and then single bits from 1 to 64, so any set of
    /// them ORs into a mask, for example BLOCK | BLINK = 2 | 64 = 66.
    /// </summary>
    public const int DISP_CCT_NONE = 0;
    public const int DISP_CCT_FIXED = 1;
    public const int DISP_CCT_BLOCK = 2;
    public const int DISP_CCT_HALFBLOCK = 4;
    public const int DISP_CCT_UNDERLINE = 8;
    public const int DISP_CCT_REVERSE = 16;
    public const int DISP_CCT_OTHER = 32;
    public const int DISP_CCT_BLINK = 64;
    public const int DISP_CRB_NONE = 0;
    public const int DISP_CRB_SINGLE = 1;
    public const int DISP_CR_NONE = 0;
    public const int DISP_CR_REVERSEALL = 1;
    public const int DISP_CR_REVERSEEACH = 2;
    public const int DISP_CS_UNICODE = 997;
    public const int DISP_CS_ASCII = 998;
    public const int DISP_CS_ANSI = 999;
    /// <summary>
    /// These cursor-type values repeat the capability numbers one for one, so they can be checked
    /// against that mask with AND.
    /// </summary>
    public const int DISP_CT_NONE = 0;
    public const int DISP_CT_FIXED = 1;
    public const int DISP_CT_BLOCK = 2;
    public const int DISP_CT_HALFBLOCK = 4;
    public const int DISP_CT_UNDERLINE = 8;
    public const int DISP_CT_REVERSE = 16;
    public const int DISP_CT_OTHER = 32;
    public const int DISP_CT_BLINK = 64;
    /// <summary>
    /// Marquee types are sequential from 0 to 5. The scroll directions below reuse 1–4 for up,
    /// down, left and right.
    /// </summary>
    public const int DISP_MT_NONE = 0;
    public const int DISP_MT_UP = 1;
    public const int DISP_MT_DOWN = 2;
    public const int DISP_MT_LEFT = 3;
    public const int DISP_MT_RIGHT = 4;
    public const int DISP_MT_INIT = 5;
    public const int DISP_MF_WALK = 0;
    public const int DISP_MF_PLACE = 1;
    /// <summary>
    /// BLINK_REVERSE is 3, which equals BLINK | REVERSE, 1 | 2, so the attributes combine bitwise.
    /// </summary>
    public const int DISP_DT_NORMAL = 0;
    public const int DISP_DT_BLINK = 1;
    public const int DISP_DT_REVERSE = 2;
    public const int DISP_DT_BLINK_REVERSE = 3;
    public const int DISP_ST_UP = 1;
    public const int DISP_ST_DOWN = 2;
    public const int DISP_ST_LEFT = 3;
    public const int DISP_ST_RIGHT = 4;
    public const int DISP_SD_OFF = 0;
    public const int DISP_SD_ON = 1;
    public const int DISP_SD_BLINK = 2;
    /// <summary>
    /// The alignment codes are all negative, so they stay apart from zero and positive position
    /// values. The horizontal and vertical sets share numbers: LEFT and TOP are both -1, CENTER is
    /// -2 for either axis, RIGHT and BOTTOM are both -3, and ASIS is -11.
    /// </summary>
    public const int DISP_BM_ASIS = -11;
    public const int DISP_BM_LEFT = -1;
    public const int DISP_BM_CENTER = -2;
    public const int DISP_BM_RIGHT = -3;
    public const int DISP_BM_TOP = -1;
    public const int DISP_BM_BOTTOM = -3;
    /// <summary>
    /// Extended error codes are 201 and 202, the extended base plus 1 and 2.
    /// </summary>
    public const int UPOS_EDISP_TOOBIG = 201;
    public const int UPOS_EDISP_BADFORMAT = 202;
  }
}
