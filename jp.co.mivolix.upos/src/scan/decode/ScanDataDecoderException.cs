namespace jp.co.mivolix.upos.scan.decode
{
	
	/// <summary> the ScanDataDecoder exception class.
	/// 
	/// </summary>
	public class ScanDataDecoderException:System.Exception
    {
        /// <summary> It returns the error code </summary>
        /// <returns> the error code
        /// </returns>
        public virtual int GetErrorCode()
        {
            // The code is fixed at construction. Callers in this file use 2 for a rejected setting
            // or argument.
            return m_iErrorCode;
        }

        /// <summary> Contracts</summary>
        /// <param name="iErrorCode">error code
        /// </param>
        public ScanDataDecoderException(int iErrorCode)
            : this(iErrorCode, "")
        {
        }

        /// <summary> Contracts
        /// 
        /// </summary>
        /// <param name="strMessage">an error message
        /// </param>
        /// <param name="iErrorCode">error code
        /// </param>
        public ScanDataDecoderException(int iErrorCode, System.String strMessage)
            : base(strMessage)
        {

            // The one-argument constructor passes an empty message, so the code is the only thing
            // that distinguishes the errors.
            this.m_iErrorCode = iErrorCode;
        }

        /// <summary> an error code </summary>
        protected int m_iErrorCode;
	}
}
