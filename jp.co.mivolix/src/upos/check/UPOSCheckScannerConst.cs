/*
 * Lists the check-scanner option codes, status values, measure modes, clear and locate selectors,
 * crop sentinels and extended error codes as integer constants.
 */
namespace jp.co.mivolix.upos.check {
  public class UPOSCheckScannerConst {
    /// <summary>
    /// Colour capability values are distinct powers of two from 1 to 16, so several can be ORed
    /// into one mask, for example MONO | 256 = 1 | 8 = 9.
    /// </summary>
    public const int CHK_CCL_MONO = 1;
    public const int CHK_CCL_GRAYSCALE = 2;
    public const int CHK_CCL_16 = 4;
    public const int CHK_CCL_256 = 8;
    public const int CHK_CCL_FULL = 16;
    /// <summary>
    /// Image-format capability values follow the same bit scheme, 1 to 16.
    /// </summary>
    public const int CHK_CIF_NATIVE = 1;
    public const int CHK_CIF_TIFF = 2;
    public const int CHK_CIF_BMP = 4;
    public const int CHK_CIF_JPEG = 8;
    public const int CHK_CIF_GIF = 16;
    /// <summary>
    /// These colour values use the same numbers as the CHK_CCL_ set, so one of them can be tested
    /// against a capability mask with bitwise AND.
    /// </summary>
    public const int CHK_CL_MONO = 1;
    public const int CHK_CL_GRAYSCALE = 2;
    public const int CHK_CL_16 = 4;
    public const int CHK_CL_256 = 8;
    public const int CHK_CL_FULL = 16;
    /// <summary>
    /// A negative value, so it stays apart from any zero or positive contrast setting.
    /// </summary>
    public const int CHK_AUTOMATIC_CONTRAST = -1;
    public const int CHK_IF_NATIVE = 1;
    public const int CHK_IF_TIFF = 2;
    public const int CHK_IF_BMP = 4;
    public const int CHK_IF_JPEG = 8;
    public const int CHK_IF_GIF = 16;
    /// <summary>
    /// Image memory status values are plain sequential codes from 1 to 3 and are not bit flags.
    /// </summary>
    public const int CHK_IMS_EMPTY = 1;
    public const int CHK_IMS_OK = 2;
    public const int CHK_IMS_FULL = 3;
    public const int CHK_MM_DOTS = 1;
    public const int CHK_MM_TWIPS = 2;
    public const int CHK_MM_ENGLISH = 3;
    public const int CHK_MM_METRIC = 4;
    public const int CHK_CLR_ALL = 1;
    public const int CHK_CLR_BY_FILEID = 2;
    public const int CHK_CLR_BY_FILEINDEX = 3;
    public const int CHK_CLR_BY_IMAGETAGDATA = 4;
    /// <summary>
    /// ENTIRE_IMAGE, RIGHT and BOTTOM all equal -1, so the value alone does not show which one was
    /// meant. RESET_ALL is the only -2.
    /// </summary>
    public const int CHK_CROP_AREA_ENTIRE_IMAGE = -1;
    public const int CHK_CROP_AREA_RESET_ALL = -2;
    public const int CHK_CROP_AREA_RIGHT = -1;
    public const int CHK_CROP_AREA_BOTTOM = -1;
    public const int CHK_LOCATE_BY_FILEID = 1;
    public const int CHK_LOCATE_BY_FILEINDEX = 2;
    public const int CHK_LOCATE_BY_IMAGETAGDATA = 3;
    /// <summary>
    /// Extended error codes 201–203 are the shared extended base plus 1 to 3. Other device classes
    /// reuse the same numbers, for example the MICR codes, so a code is read according to the
    /// device that reported it.
    /// </summary>
    public const int UPOS_ECHK_NOCHECK = 201;
    public const int UPOS_ECHK_CHECK = 202;
    public const int UPOS_ECHK_NOROOM = 203;
    /// <summary>
    /// This status-update code is 11. It is separate from the extended error numbers.
    /// </summary>
    public const int CHK_SUE_SCANCOMPLETE = 11;
  }
}
