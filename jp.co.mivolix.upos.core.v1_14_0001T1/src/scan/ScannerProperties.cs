using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using jp.co.mivolix.upos.core.v1_14_0001T1.scan.io;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan
{
  /// <summary>
  /// Operation setting class
  /// </summary>
  public class ScannerProperties : CommonProperties
  {
    #region Member

    /// <summary>Common attribute setting value</summary>
    protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties = null;
    /// <summary>Setting value of DecodeData</summary>
    bool m_bDecodeData = false;
    /// <summary>Setting value of ScanData</summary>
    byte[] m_abyScanData = new byte[0];
    /// <summary>Setting value of ScanDataLabel</summary>
    byte[] m_abyScanDataLabel = new byte[0];
    /// <summary>Setting value of ScanDataType</summary>
    BarCodeSymbology m_iScanDataType = 0;

    #endregion

    #region Public method

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="objProperties">Common attribute setting value</param>
    public ScannerProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objProperties) 
    {
      // The wrapped common properties are shared, not copied, so power reporting reads and writes
      // go straight through to that object; a null argument makes those two methods throw.
      m_objProperties = objProperties;
    }
       
    /// <summary>
    /// Obtaining of CapPowerReporting
    /// </summary>
    /// <returns>CapPowerReporting value</returns> 
    public override int GetCapPowerReporting() 
    {
      return (int)m_objProperties.CapPowerReporting;
    }

    /// <summary>
    /// Setting of CapPowerReporting
    /// </summary>
    /// <param name="iCapPowerReporting">iCapPowerReporting</param> 
    public override void SetCapPowerReporting(int iCapPowerReporting)
    {
      // The integer is cast without a range check, so any value reaches the common properties
      // unchanged.
      m_objProperties.CapPowerReporting = (PowerReporting) iCapPowerReporting;
    }

    /// <summary>
    /// Acquiress the DecodeData property setting value
    /// </summary>
    /// <returns>DecodeData property setting value</returns>
    public virtual bool GetDecodeData()
    {
      return m_bDecodeData;
    }

    /// <summary>
    /// Sets the new DecodeData property value
    /// </summary>
    /// <param name="bDecode">New DecodeData property value</param>
    public virtual void SetDecodeData(bool bDecode)
    {
      // Only this setter takes the lock; the getter and the scan data setters do not.
      lock (this)
      {
        m_bDecodeData = bDecode;
      }
    }

    /// <summary>
    /// Acquires ScanData setting value
    /// </summary>
    /// <returns>Returns the contents of the barcode</returns>
    public virtual byte[] GetScanData()
    {
      return m_abyScanData;
    }

    /// <summary>
    /// Set value for ScanData
    /// </summary>
    /// <param name="abyScanData">Contents of the barcode</param>
    public virtual void SetScanData(byte[] abyScanData)
    {
      // The array is stored by reference, so later changes by the caller show up in the stored
      // scan data; null is accepted as given.
      m_abyScanData = abyScanData;
    }

    /// <summary>
    /// Gets the setting value of ScanDataLabel
    /// </summary>
    /// <returns>Barcode data and Barcode data reading value according to Select character set</returns>
    public virtual byte[] GetScanDataLabel()
    {
      return m_abyScanDataLabel;
    }

    /// <summary>
    /// Sets ScanDataLabel setting value
    /// </summary>
    /// <param name="abyScanDataLabel">Return Barcode data and Barcode data reading value according to Select character set</param>
    public virtual void SetScanDataLabel(byte[] abyScanDataLabel)
    {
      m_abyScanDataLabel = abyScanDataLabel;
    }

    /// <summary>
    /// Gets ScanDataType setting value
    /// </summary>
    /// <returns>Barcode symbol type Gets the return value of barcode symbol type obtained from barcode scanner</returns>
    public virtual BarCodeSymbology GetScanDataType()
    {
      return m_iScanDataType;
    }

    /// <summary>
    /// Sets ScanDataType setting value
    /// </summary>
    /// <param name="iScanDataType">Return Barcode symbol type Gets the return value of barcode symbol type obtained from barcode scanner</param>
    public virtual void SetScanDataType(BarCodeSymbology  iScanDataType)
    {
      m_iScanDataType = iScanDataType;
    }

    /// <summary>
    /// Returns property values to initial values
    /// </summary>
    public override void Reset() 
    {
      base.Reset();

      //Operation setting value
      m_bDecodeData = false;
      // The data event flag is cleared on reset so no event is delivered for the scan data that is
      // being cleared next.
      SetDataEventEnabled(false);
      // Scan data and label reset to empty arrays rather than null, so callers reading them after
      // a reset get a zero-length result.
      m_abyScanData = new byte[0];
      m_abyScanDataLabel = new byte[0];
      // Zero cast to the symbology enumeration is the reset value for the barcode type.
      m_iScanDataType = 0;
    }

    #endregion
  }
}
