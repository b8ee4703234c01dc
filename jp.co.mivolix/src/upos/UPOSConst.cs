/*
 * Defines the shared numeric codes for device states, result and error codes, firmware checks,
 * power reporting, error handling and status updates, as integer constants that carry no
 * behaviour. Each value is a compile-time constant, so it is copied into any code that reads it
 * when that code is compiled.
 */
namespace jp.co.mivolix.upos {
  /// <summary>
  /// Declared abstract, so it cannot be instantiated and its members are read through the class
  /// name.
  /// </summary>
  public abstract class UPOSConst {
    /// <summary>
    /// At 1004, this value is outside the 1–4 state range and the 100–114 error range, so it cannot
    /// be mistaken for either.
    /// </summary>
    public const int SPEC_ERRORCODE_ILLEGAL = 1004;
    public const int UPOS_S_CLOSED = 1;
    public const int UPOS_S_IDLE = 2;
    public const int UPOS_S_BUSY = 3;
    public const int UPOS_S_ERROR = 4;
    /// <summary>
    /// The plain error codes below are this base plus 1 to 14: UPOS_E_CLOSED is 100 + 1 = 101 and
    /// UPOS_E_EXTENDED is 100 + 14 = 114.
    /// </summary>
    public const int UPOSERR = 100;
    /// <summary>
    /// Base for extended codes: 280 and 281 below are 200 + 80 and 200 + 81, and the device
    /// constant classes use 201 and up from the same base.
    /// </summary>
    public const int UPOSERREXT = 200;
    public const int UPOS_SUCCESS = 0;
    public const int UPOS_E_CLOSED = 101;
    public const int UPOS_E_CLAIMED = 102;
    public const int UPOS_E_NOTCLAIMED = 103;
    public const int UPOS_E_NOSERVICE = 104;
    public const int UPOS_E_DISABLED = 105;
    public const int UPOS_E_ILLEGAL = 106;
    public const int UPOS_E_NOHARDWARE = 107;
    public const int UPOS_E_OFFLINE = 108;
    public const int UPOS_E_NOEXIST = 109;
    public const int UPOS_E_EXISTS = 110;
    public const int UPOS_E_FAILURE = 111;
    public const int UPOS_E_TIMEOUT = 112;
    public const int UPOS_E_BUSY = 113;
    public const int UPOS_E_EXTENDED = 114;
    public const int UPOS_ESTATS_ERROR = 280;
    public const int UPOS_EFIRMWARE_BAD_FILE = 281;
    public const int UPOS_BC_NONE = 0;
    public const int UPOS_BC_NIBBLE = 1;
    public const int UPOS_BC_DECIMAL = 2;
    public const int UPOS_CFV_FIRMWARE_OLDER = 1;
    public const int UPOS_CFV_FIRMWARE_SAME = 2;
    public const int UPOS_CFV_FIRMWARE_NEWER = 3;
    public const int UPOS_CFV_FIRMWARE_DIFFERENT = 4;
    public const int UPOS_CFV_FIRMWARE_UNKNOWN = 5;
    public const int UPOS_CH_INTERNAL = 1;
    public const int UPOS_CH_EXTERNAL = 2;
    public const int UPOS_CH_INTERACTIVE = 3;
    public const int UPOS_PR_NONE = 0;
    public const int UPOS_PR_STANDARD = 1;
    public const int UPOS_PR_ADVANCED = 2;
    public const int UPOS_PN_DISABLED = 0;
    public const int UPOS_PN_ENABLED = 1;
    /// <summary>
    /// Power states run from 2000 to 2004; the power status-update codes below reuse 2001–2004 with
    /// the same meanings, so a state value can be compared directly with an update code, but 2000
    /// has no update counterpart.
    /// </summary>
    public const int UPOS_PS_UNKNOWN = 2000;
    public const int UPOS_PS_ONLINE = 2001;
    public const int UPOS_PS_OFF = 2002;
    public const int UPOS_PS_OFFLINE = 2003;
    public const int UPOS_PS_OFF_OFFLINE = 2004;
    public const int UPOS_EL_OUTPUT = 1;
    public const int UPOS_EL_INPUT = 2;
    public const int UPOS_EL_INPUT_DATA = 3;
    public const int UPOS_ER_RETRY = 11;
    public const int UPOS_ER_CLEAR = 12;
    public const int UPOS_ER_CONTINUEINPUT = 13;
    public const int UPOS_SUE_POWER_ONLINE = 2001;
    public const int UPOS_SUE_POWER_OFF = 2002;
    public const int UPOS_SUE_POWER_OFFLINE = 2003;
    public const int UPOS_SUE_POWER_OFF_OFFLINE = 2004;
    /// <summary>
    /// Progress is reported as 2100, below the completion code, while completion and all failure
    /// outcomes share the 2200 block, 2200 to 2205.
    /// </summary>
    public const int UPOS_SUE_UF_COMPLETE = 2200;
    public const int UPOS_SUE_UF_PROGRESS = 2100;
    public const int UPOS_SUE_UF_FAILED_DEV_OK = 2201;
    public const int UPOS_SUE_UF_FAILED_DEV_UNRECOVERABLE = 2202;
    public const int UPOS_SUE_UF_FAILED_DEV_NEEDS_FIRMWARE = 2203;
    public const int UPOS_SUE_UF_FAILED_DEV_UNKNOWN = 2204;
    public const int UPOS_SUE_UF_COMPLETE_DEV_NOT_RESTORED = 2205;
    /// <summary>
    /// A negative sentinel, so it cannot collide with zero or any positive count.
    /// </summary>
    public const int UPOS_FOREVER = -1;
  }
}
