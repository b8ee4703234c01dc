using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan.io
{
  /// <summary>
  ///  Wrapper for the ErrorEvent
  /// </summary>
  public class ScannerErrorEvent : EventArgs
  {
    private int  m_iErrorCode;
    private int  m_iErrorResponse;
    private object  m_objSource;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="source">Object publishing event</param>
    /// <param name="iErrorCode">Code that identifies an error condition</param>
    /// <param name="iErrorResponse">Response to the error condition</param>
    public ScannerErrorEvent(object source, int iErrorCode, int iErrorResponse)
    {
      // Code and response are stored without checks; any integer is accepted.
      m_iErrorCode = iErrorCode;
      m_iErrorResponse = iErrorResponse;
      // The source is kept as given and may be null.
      m_objSource = source;
    }

    /// <summary>
    /// Returns an error code
    /// </summary>
    /// <returns>Code that identifies an error condition</returns>
    public virtual int GetErrorCode()
    {
      return m_iErrorCode;
    }

    /// <summary>Gets an error response.</summary>
    /// <returns>Response to the error condition</returns>
    public virtual int GetErrorResponse()
    {
      return m_iErrorResponse;
    }

    /// <summary>
    /// Sets an error response
    /// </summary>
    /// <param name="iErrorResponse">Response to the error condition</param>
    public virtual void SetErrorResponse(int iErrorResponse)
    {
      // The error response is the only writable value, so whoever handles the event can change the
      // response that is read back afterwards.
      m_iErrorResponse = iErrorResponse;
    }

    /// <summary>
    /// Returns the source of the event.
    /// </summary>
    /// <returns>the source object of the event</returns>
    public virtual object GetSource()
    {
      return m_objSource;
    }
  }
} 
