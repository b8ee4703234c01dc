using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.nv {
  /// <summary>Image struct that used by NVImageHandler class.</summary>
  public class NVImageStruct:CommonStruct {
    /// <summary>Image filename to store printer's Image area.</summary>
    private string m_strFileName = "";

    /// <summary>Byte number of bit map data.</summary>
    private int m_iFileSize;

    /// <summary>Image resources was updated date time(=bit map file updated date time).</summary>
    private long m_lTimeStamp;

    /// <summary>Used dot number of horizontal direction.</summary>
    private int m_iImageWidth;

    /// <summary>Used dot number of vertical direction.</summary>
    private int m_iImageHeight;

    /// <summary>Printing DPI.</summary>
    private int m_iPrintingDPI;

    /// <summary>Used color number.</summary>
    private int m_iUsedColor = 1;

    /// <summary>Reducing color type.</summary>
    private int m_iReducingColorType;

    /// <summary>Image's alignment.</summary>
    private int m_iAlignment;

    /// <summary>Synopsis code (for checking same file)</summary>
    private int m_iCheckSum;

    /// <summary>Key code.</summary>
    private int m_iKeyCode;

    /// <summary>Constructor.</summary>
    /// <since>1.1.0</since>
    public NVImageStruct() {
    }

    /// <summary>Get target bit map file's name.</summary>
    /// <returns>File name.</returns>
    /// <since>1.1.0</since>
    public virtual string GetFileName() {
      return m_strFileName;
    }

    /// <summary>Set target bit map file's name.</summary>
    /// <param name="strFileName">The file name.</param>
    /// <since>1.1.0</since>
    public virtual void SetFileName(string strFileName) {
      m_strFileName = strFileName;
    }

    /// <summary>Get file size.</summary>
    /// <returns>File size.</returns>
    /// <since>1.1.0</since>
    public virtual int GetFileSize() {
      return m_iFileSize;
    }

    /// <summary>Set file size.</summary>
    /// <param name="iFileSize">File size.</param>
    /// <since>1.1.0</since>
    public virtual void SetFileSize(int iFileSize) {
      m_iFileSize = iFileSize;
    }

    /// <summary>Get time stamp.</summary>
    /// <returns>Time stamp.</returns>
    /// <since>1.1.0</since>
    public virtual long GetTimeStamp() {
      return m_lTimeStamp;
    }

    /// <summary>Set time stamp.</summary>
    /// <param name="lTimeStamp">Time stamp value.</param>
    /// <since>1.1.0</since>
    public virtual void SetTimeStamp(long lTimeStamp) {
      m_lTimeStamp = lTimeStamp;
    }

    /// <summary>Get image width.</summary>
    /// <returns>Image width.</returns>
    /// <since>2.1.0</since>
    public virtual int GetImageWidth() {
      return m_iImageWidth;
    }

    /// <summary>Set image width.</summary>
    /// <param name="iImageWidth">Image width(dot number of horizontal direction).</param>
    /// <since>2.1.0</since>
    public virtual void SetImageWidth(int iImageWidth) {
      m_iImageWidth = iImageWidth;
    }

    /// <summary>Get image height.</summary>
    /// <returns>Image height.</returns>
    /// <since>2.1.0</since>
    public virtual int GetImageHeight() {
      return m_iImageHeight;
    }

    /// <summary>Set image height.</summary>
    /// <param name="iImageHeight">Image height(dot number of vertical direction).</param>
    /// <since>2.1.0</since>
    public virtual void SetImageHeight(int iImageHeight) {
      m_iImageHeight = iImageHeight;
    }

    /// <summary>Get printing DPI.</summary>
    /// <returns>Printing DPI.</returns>
    /// <since>2.1.0</since>
    public virtual int GetPrintingDPI() {
      return m_iPrintingDPI;
    }

    /// <summary>Set printing DPI.</summary>
    /// <param name="iPrintingDPI">The printing DPI.</param>
    /// <since>2.1.0</since>
    public virtual void SetPrintingDPI(int iPrintingDPI) {
      m_iPrintingDPI = iPrintingDPI;
    }

    /// <summary>Get used color.</summary>
    /// <returns>Used color.</returns>
    /// <since>2.1.0</since>
    public virtual int GetUsedColor() {
      return m_iUsedColor;
    }

    /// <summary>Set used color.</summary>
    /// <param name="iUsedColor">The used color.</param>
    /// <since>2.1.0</since>
    public virtual void SetUsedColor(int iUsedColor) {
      m_iUsedColor = iUsedColor;
    }

    /// <summary>Get reducing color type.</summary>
    /// <returns>Reducing color type.</returns>
    /// <since>2.1.0</since>
    public virtual int GetReducingColorType() {
      return m_iReducingColorType;
    }

    /// <summary>Set reducing color type.</summary>
    /// <param name="iReducingColorType">The reducing color type.</param>
    /// <since>2.1.0</since>
    public virtual void SetReducingColorType(int iReducingColorType) {
      m_iReducingColorType = iReducingColorType;
    }

    /// <summary>Get image alignment.</summary>
    /// <returns>Image alignment.</returns>
    /// <since>2.1.0</since>
    public virtual int GetAlignment() {
      return m_iAlignment;
    }

    /// <summary>Set image alignment.</summary>
    /// <param name="iAlignment">The image alignment.</param>
    /// <since>2.1.0</since>
    public virtual void SetAlignment(int iAlignment) {
      m_iAlignment = iAlignment;
    }

    /// <summary>Get synopsis code of file.</summary>
    /// <returns>The check sum.</returns>
    /// <since>2.1.0</since>
    public virtual int GetCheckSum() {
      return m_iCheckSum;
    }

    /// <summary>Set synopsis code of file(check sum).</summary>
    /// <param name="iCheckSum">Check sum value.</param>
    /// <since>2.1.0</since>
    public virtual void SetCheckSum(int iCheckSum) {
      m_iCheckSum = iCheckSum;
    }

    /// <summary>Get key code.</summary>
    /// <returns>Key code.</returns>
    /// <since>2.1.0</since>
    public virtual int GetKeyCode() {
      return m_iKeyCode;
    }

    /// <summary>Set key code.</summary>
    /// <param name="iKeyCode">Key code value.</param>
    /// <since>2.1.0</since>
    public virtual void SetKeyCode(int iKeyCode) {
      m_iKeyCode = iKeyCode;
    }

    /// <summary>Chech equal or not with declated level.</summary>
    /// <param name="objTarget">Object to be compared.</param>
    /// <param name="iLevel">Comparision level.</param>
    /// <return>Comparision result.</return>
    public virtual bool Equals(object objTarget, int iLevel) {
      string[] strComparisonList = null;
      switch (iLevel) {
      case 1:
        strComparisonList = new string[] { "KeyCode", "FileSize", "TimeStamp" };
        break;

      case 2:
        strComparisonList = new string[] { "KeyCode", "TimeStamp" };
        break;

      case 3:
        strComparisonList = new string[] { "KeyCode" };
        break;

      default:
        return false;
      }

      // Delegates to the CommonStruct comparison that takes a list of field names, so the names
      // must match that comparison's field names.
      return Equals(objTarget, strComparisonList);
    }

  }
}
