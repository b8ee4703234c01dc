using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan.io
{
  /// <summary>
  /// Class of Unchecked exception that occurred in the scanner driver
  /// </summary>
  public class ScannerException : System.Exception
  {
    /// <summary>Error code</summary>
    protected int      m_iErrorCode = 0;
    /// <summary>Error cause</summary>
    protected Exception  m_objThrowable = null;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="iErrorCode">Error code</param>
    public ScannerException(int iErrorCode)
      :this(iErrorCode, "", null)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="iErrorCode">Error code</param>
    /// <param name="strMessage">Error message</param>
    public ScannerException(int iErrorCode, string strMessage)
      :this(iErrorCode, strMessage, null)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="iErrorCode">Error code</param>
    /// <param name="objSource">Error cause</param>
    public ScannerException(int iErrorCode, Exception objSource)
      :this(iErrorCode, "", objSource)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="iErrorCode">Error code</param>
    /// <param name="strMessage">Error message</param>
    /// <param name="objSource">Error cause</param>
    public ScannerException(int iErrorCode, string strMessage, Exception objSource)
      :base(strMessage)
    {
      // Every other constructor chains here, passing an empty message when none is given and null
      // as the cause when none is given.
      m_iErrorCode = iErrorCode;
      // The cause is held in a separate field and is not passed to the base exception, so the base
      // InnerException stays null and the cause is only available through GetThrowable.
      m_objThrowable = objSource;
    }

    /// <summary>
    /// Returns an error code
    /// </summary>
    /// <returns>Error code</returns>
    public virtual int GetErrorCode()
    {
      return m_iErrorCode;
    }

    /// <summary>
    /// Returns an error cause
    /// </summary>
    /// <returns>Error cause</returns>
    public virtual Exception GetThrowable()
    {
      return m_objThrowable;
    }

    /// <summary>
    /// Returns an error message
    /// </summary>
    /// <returns>Error message</returns>
    public virtual string GetMessage()
    {
      // Returns the base message, which is an empty string when the error-code-only or cause-only
      // constructors were used.
      return this.Message;
    }
  }
} 
