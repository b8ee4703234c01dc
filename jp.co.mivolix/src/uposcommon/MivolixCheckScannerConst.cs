/*
 * Adds command numbers, their parameter values, capability bits and extended error codes for the
 * check scanner, beyond the codes in UPOSCheckScannerConst.
 */
namespace jp.co.mivolix.uposcommon {
  public abstract class MivolixCheckScannerConst {
    /// <summary>
    /// Command numbers run from 1 to 9 with no gaps.
    /// </summary>
    public const int CHK_DI_PRESCAN = 1;
    public const int CHK_DI_READ_AREA = 2;
    public const int CHK_DI_IMAGE_FILTER = 3;
    public const int CHK_DI_BORDER_COLOR = 4;
    public const int CHK_DI_TMSTORE_SET_INDEX = 5;
    public const int CHK_DI_TMSTORE_GET_FREEMEM = 6;
    public const int CHK_DI_CHANGE_MODE = 7;
    public const int CHK_DI_SHARPNESS_IMAGE = 8;
    public const int CHK_DI_GET_SUPPORT_FUNCTION = 9;
    /// <summary>
    /// Mode values are 0 and 1, and the sharpness values below also use 1 for on and 0 for off.
    /// </summary>
    public const int CHK_DI_MODE_CHECKSCANNER = 0;
    public const int CHK_DI_MODE_CARDSCANNER = 1;
    public const int CHK_DI_SHARPNESS_ON = 1;
    public const int CHK_DI_SHARPNESS_OFF = 0;
    /// <summary>
    /// CHECKSCANNER, CARDSCANNER and TMSTORAGE are distinct bits, 1, 2 and 4, so they can be ORed
    /// together, for example 1 | 4 = 5.
    /// </summary>
    public const int CHK_DI_CHECKSCANNER = 1;
    public const int CHK_DI_CARDSCANNER = 2;
    public const int CHK_DI_TMSTORAGE = 4;
    /// <summary>
    /// Error codes 9001–9011 lie far above the extended codes 201–203 in UPOSCheckScannerConst, so
    /// the two sets never overlap.
    /// </summary>
    public const int UPOS_ECHK_DATAERROR = 9001;
    public const int UPOS_ECHK_CANCEL = 9002;
    public const int UPOS_ECHK_DATAEND = 9003;
    public const int UPOS_ECHK_TIMEOUT = 9004;
    public const int UPOS_ECHK_NODATA = 9005;
    public const int UPOS_ECHK_RESPONSE = 9006;
    public const int UPOS_ECHK_PTRERROR = 9007;
    public const int UPOS_ECHK_BADSIZE = 9008;
    public const int UPOS_ECHK_ENCODE = 9009;
    public const int UPOS_ECHK_TMSTORE_NOROOM = 9010;
    public const int UPOS_ECHK_TMSTORE_WRITE = 9011;
  }
}
