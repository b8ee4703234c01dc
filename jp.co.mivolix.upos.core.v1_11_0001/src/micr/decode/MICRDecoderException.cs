namespace jp.co.mivolix.upos.core.v1_11_0001.micr.decode {

	using System;
	
	/// <summary>
	/// Class that expresses Exception of Class MICRDecoder
	/// </summary>
	public class MICRDecoderException : Exception {

	    /// <summary>Value that expresses error code</summary>
	    private int m_iErrorCode;

	    /// <summary>Create the object of Class MICRDecoderException</summary>
	    /// <param name="iErrorCode">Value that expresses error code</param>
		public MICRDecoderException(int iErrorCode) : this(iErrorCode, "") {
		}

	    /// <summary>Create the object of Class MICRDecoderException</summary>
	    /// <param name="iErrorCode">Value that expresses error code</param>
	    /// <param name="strMessage">Error message</param>
		public MICRDecoderException(int iErrorCode, String strMessage) : base(strMessage) {
			// Kept apart from the message so callers can branch on the MICRDecoderConst ERROR_*
			// values; the one-argument form passes an empty message.
			this.m_iErrorCode = iErrorCode;
		}

		/// <summary>
		/// Method that acquires error code
		/// </summary>
		/// <returns>Error code</returns>
		public virtual int GetErrorCode() {
			// Returns the code exactly as passed; no check limits it to the defined constants.
			return m_iErrorCode;
		}

	}

}
