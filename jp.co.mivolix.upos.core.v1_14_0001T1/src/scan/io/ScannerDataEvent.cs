using System;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan.io
{
  /// <summary>
  /// Wrapper for the ScannerDataEvent
  /// </summary>
  public class ScannerDataEvent : EventArgs
  {
    private byte[] m_abyScanData;
    private Object m_objSource;

    /// <summary>
    /// ScannerDataEvent Constructor
    /// </summary>
    /// <param name="source">Object publishing event</param>
    /// <param name="aobjData">Aggregated device data (byte[]), which is captured in the ScannerDataEvent.</param>
    public ScannerDataEvent( Object source, byte[] aobjData )
    {
      // The array is kept by reference, not copied, so the event exposes the caller's buffer as it
      // is.
      m_abyScanData = aobjData;
      // The source is stored as given; null is not rejected.
      m_objSource = source;
    }

    /// <summary>
    /// Gets the capture data byte array
    /// </summary>
    /// <returns>Aggregated device data</returns>
    public virtual byte[] GetScanDataArray()
    {
      return m_abyScanData;
    }

    /// <summary>
    ///  Gets source which produced the event.
    /// </summary>
    /// <returns>Source object of the event</returns>
    public virtual Object GetSource()
    {
      return m_objSource;
    }
  }
}
