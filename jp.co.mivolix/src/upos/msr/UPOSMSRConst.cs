/*
 * Sets out the magnetic-stripe track selectors, the error-reporting modes and the extended error
 * codes.
 */
namespace jp.co.mivolix.upos.msr {
  public class UPOSMSRConst {
    /// <summary>
    /// Each track has its own bit: 1, 2, 4 and 8. Every combined constant below is the OR of its
    /// tracks, for example MSR_TR_1_3 = 1 | 4 = 5 and MSR_TR_1_2_3_4 = 15, with all four bits set.
    /// </summary>
    public const int MSR_TR_1 = 1;
    public const int MSR_TR_2 = 2;
    public const int MSR_TR_3 = 4;
    public const int MSR_TR_4 = 8;
    public const int MSR_TR_1_2 = 3;
    public const int MSR_TR_1_3 = 5;
    public const int MSR_TR_1_4 = 9;
    public const int MSR_TR_2_3 = 6;
    public const int MSR_TR_2_4 = 10;
    public const int MSR_TR_3_4 = 12;
    public const int MSR_TR_1_2_3 = 7;
    public const int MSR_TR_1_2_4 = 11;
    public const int MSR_TR_1_3_4 = 13;
    public const int MSR_TR_2_3_4 = 14;
    public const int MSR_TR_1_2_3_4 = 15;
    /// <summary>
    /// Error-reporting modes 0 and 1 are plain choices, not bits.
    /// </summary>
    public const int MSR_ERT_CARD = 0;
    public const int MSR_ERT_TRACK = 1;
    /// <summary>
    /// Extended error codes run from 201 to 204.
    /// </summary>
    public const int UPOS_EMSR_START = 201;
    public const int UPOS_EMSR_END = 202;
    public const int UPOS_EMSR_PARITY = 203;
    public const int UPOS_EMSR_LRC = 204;
  }
}
