using System;
namespace jp.co.mivolix.upos.msr.decode
{

	/// <summary>
	/// Exception class whose members are only error code and message
	/// </summary>
	public class MSRDecoderException : System.Exception
	{
		
		/// <summary>
		/// Error code
		/// </summary>
		protected int m_iErrorCode;
		
		/// <summary>
		/// Get the error code.
		/// </summary>
		/// <returns>Error code</returns>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">Error code</param>
		public MSRDecoderException(int iErrorCode) : this(iErrorCode, "")
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">Error code</param>
		/// <param name="strMessage">Error message</param>
		public MSRDecoderException(int iErrorCode, System.String strMessage) : base(strMessage)
		{
			m_iErrorCode = iErrorCode;
		}
	}
}
