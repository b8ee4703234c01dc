using System;
namespace jp.co.mivolix.upos.msr.io
{

	public class MSRIOException : System.Exception
	{

		/// <summary>
		/// Error code of UPOS
		/// </summary>
		private int m_iErrorCode;
		/// <summary>
		/// Extended error code
		/// </summary>
		private int m_iErrorCodeExtended;
		/// <summary>
		/// Original exception
		/// </summary>
		private System.Exception m_objException;

		/// <summary>
		/// Getting error code of UPOS
		/// </summary>
		/// <returns>Error code</returns>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}

		/// <summary>
		/// Getting extended error code
		/// </summary>
		/// <returns>Extended error code</returns>
		public virtual int GetErrorCodeExtended()
		{
			return m_iErrorCodeExtended;
		}

		/// <summary>
		/// Getting original exception
		/// </summary>
		/// <returns>Original exception</returns>
		public virtual System.Exception GetOrgException()
		{
			return m_objException;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iError">Error code of UPOS</param>
		public MSRIOException(int iError)
			: this(iError, 0)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">Error code of UPOS</param>
		/// <param name="iErrorCodeExtended">Extended error code</param>
		public MSRIOException(int iErrorCode, int iErrorCodeExtended)
			: this(iErrorCode, iErrorCodeExtended, "")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">Error code of UPOS</param>
		/// <param name="iErrorCodeExtended">Extended error code</param>
		/// <param name="strMessage">Error message</param>
		public MSRIOException(int iErrorCode, int iErrorCodeExtended, System.String strMessage)
			: this(iErrorCode, iErrorCodeExtended, strMessage, null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">Error code of UPOS</param>
		/// <param name="iErrorCodeExtended">Extended error code</param>
		/// <param name="strMessage">Error message</param>
		/// <param name="e">Original exception</param>
		public MSRIOException(int iErrorCode, int iErrorCodeExtended, System.String strMessage, System.Exception e)
			: base(strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
			m_objException = e;
		}
	}
}
