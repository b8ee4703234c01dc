/*
 * Maps scanner symbology names to integer codes. Most codes sit in the 100s, and two sit at 201
 * and 202, with OTHER as 501 and UNKNOWN as 0.
 */
namespace jp.co.mivolix.upos.scan {
  public class UPOSScannerConst {
    public const int SCAN_SDT_UPCA = 101;
    public const int SCAN_SDT_UPCE = 102;
    /// <summary>
    /// The JAN and EAN names share values: JAN8 and EAN8 are both 103, and JAN13 and EAN13 are both
    /// 104. A switch cannot list both names of a pair as separate cases, because C# rejects
    /// duplicate case labels.
    /// </summary>
    public const int SCAN_SDT_JAN8 = 103;
    public const int SCAN_SDT_EAN8 = 103;
    public const int SCAN_SDT_JAN13 = 104;
    public const int SCAN_SDT_EAN13 = 104;
    public const int SCAN_SDT_TF = 105;
    public const int SCAN_SDT_ITF = 106;
    public const int SCAN_SDT_Codabar = 107;
    public const int SCAN_SDT_Code39 = 108;
    public const int SCAN_SDT_Code93 = 109;
    public const int SCAN_SDT_Code128 = 110;
    public const int SCAN_SDT_UPCA_S = 111;
    public const int SCAN_SDT_UPCE_S = 112;
    public const int SCAN_SDT_UPCD1 = 113;
    public const int SCAN_SDT_UPCD2 = 114;
    public const int SCAN_SDT_UPCD3 = 115;
    public const int SCAN_SDT_UPCD4 = 116;
    public const int SCAN_SDT_UPCD5 = 117;
    public const int SCAN_SDT_EAN8_S = 118;
    public const int SCAN_SDT_EAN13_S = 119;
    public const int SCAN_SDT_EAN128 = 120;
    public const int SCAN_SDT_OCRA = 121;
    public const int SCAN_SDT_OCRB = 122;
    /// <summary>
    /// RSS_EXPANDED, 132, is declared before RSS14, 131, so the numbers do not follow declaration
    /// order.
    /// </summary>
    public const int SCAN_SDT_RSS_EXPANDED = 132;
    public const int SCAN_SDT_RSS14 = 131;
    public const int SCAN_SDT_PDF417 = 201;
    public const int SCAN_SDT_MAXICODE = 202;
    public const int SCAN_SDT_OTHER = 501;
    /// <summary>
    /// Zero is kept for UNKNOWN, so a default int value reads as unknown.
    /// </summary>
    public const int SCAN_SDT_UNKNOWN = 0;
  }
}
