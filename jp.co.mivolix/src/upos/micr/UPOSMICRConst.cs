/*
 * Collects the MICR check-type and country codes, the extended error codes and the
 * single-character strings used as control characters.
 */
namespace jp.co.mivolix.upos.micr {
  public class UPOSMICRConst {
    /// <summary>
    /// The known check types are 1 and 2, and the unknown type is set apart at 99.
    /// </summary>
    public const int MICR_CT_PERSONAL = 1;
    public const int MICR_CT_BUSINESS = 2;
    public const int MICR_CT_UNKNOWN = 99;
    /// <summary>
    /// Country codes 1–3 are followed by UNKNOWN at 99, and CMC7 is declared after it with value 4,
    /// so the numbers are not in declaration order.
    /// </summary>
    public const int MICR_CC_USA = 1;
    public const int MICR_CC_CANADA = 2;
    public const int MICR_CC_MEXICO = 3;
    public const int MICR_CC_UNKNOWN = 99;
    public const int MICR_CC_CMC7 = 4;
    /// <summary>
    /// Extended error codes cover 201 to 208 without gaps.
    /// </summary>
    public const int UPOS_EMICR_NOCHECK = 201;
    public const int UPOS_EMICR_CHECK = 202;
    public const int UPOS_EMICR_BADDATA = 203;
    public const int UPOS_EMICR_NODATA = 204;
    public const int UPOS_EMICR_BADSIZE = 205;
    public const int UPOS_EMICR_JAM = 206;
    public const int UPOS_EMICR_CHECKDIGIT = 207;
    public const int UPOS_EMICR_COVEROPEN = 208;
    /// <summary>
    /// These control characters are held as one-character strings, not chars, so they compare
    /// directly with string data.
    /// </summary>
    public const string MICR_CONTROL_CHAR_A = "/";
    public const string MICR_CONTROL_CHAR_B = "#";
    public const string MICR_CONTROL_CHAR_C = "=";
    public const string MICR_CONTROL_CHAR_D = ">";
    public const string MICR_CONTROL_CHAR_E = "^";
  }
}
