namespace jp.co.mivolix.upos.core.v1_11_0002.micr.decode
{

	// MICR Exception base class
	public class MICRDecoderException : System.Exception
	{
		/// <summary>
		/// Defaults to 0 unless a constructor sets it.
		/// </summary>
		private int m_iErrorCode;

		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}

		/// <summary>
		/// Exception Class.
		/// </summary>
		/// <param name="iErrorCode">Error Code</param>
		public MICRDecoderException(int iErrorCode) : this(iErrorCode, "")
		{
		}

		/// <summary>
		/// Exception Class.
		/// </summary>
		/// <param name="iErrorCode">Error Code</param>
		/// <param name="strMessage">Detail Message</param>
		public MICRDecoderException(int iErrorCode, string strMessage) : base(strMessage)
		{
			m_iErrorCode = iErrorCode;
		}
	}
}
