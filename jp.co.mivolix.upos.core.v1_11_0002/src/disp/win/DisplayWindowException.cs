namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win {
    using System;

    /// <summary>
    /// This class is the exception of the text window instance.
    /// </summary>
    public class DisplayWindowException : Exception {
        /// <summary>Value of m_iErrorCode</summary>
        private int m_iErrorCode;
        /// <summary>Value of m_objThrowable</summary>
        private Exception m_objThrowable;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="iError">Error code</param>
        public DisplayWindowException(int iError) : this(iError, null, "") {
        }

        /// <summary>
        /// Constructor(with exception).
        /// </summary>
        /// <param name="iError">Error code</param>
        /// <param name="objThrowable">Caused exception</param>
        public DisplayWindowException(int iError, Exception objThrowable) : this(iError, objThrowable, "") {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="iError">Error code</param>
        /// <param name="strMessage">Message</param>
        public DisplayWindowException(int iError, string strMessage) : this(iError, null, strMessage) {
        }
        /// <summary>
        /// Constructor(with exception).
        /// </summary>
        /// <param name="iError">Error code</param>
        /// <param name="objThrowable">Caused exception</param>
        /// <param name="strMessage">Message</param>
        public DisplayWindowException(int iError, Exception objThrowable, string strMessage) : base(strMessage) {
            // The cause is kept in this class's own field and is not passed to the base
            // constructor, so InnerException stays null.
            this.m_iErrorCode = iError;
            this.m_objThrowable = objThrowable;
        }

        /// <summary>
        /// Get Errorcode.
        /// </summary>
        /// <returns>
        ///		Error Code
        /// </returns>
        public virtual int GetErrorCode() {
            return this.m_iErrorCode;
        }
        /// <summary>
        /// Get Log Message.
        /// </summary>
        /// <returns>
        ///		Log Message
        /// </returns>
        public virtual string GetMessage() {
            // This returns the base Message, which is an empty string when only an error code or a
            // cause was given.
            return Message;
        }
        /// <summary>
        /// Gets the caused exception.
        /// </summary>
        /// <returns>
        ///		Caused exception
        ///		Returns null if the caused exception does not exist.
        /// </returns>
        public virtual Exception GetThrowable() {
            // Returns null when no cause was given.
            return this.m_objThrowable;
        }
    }
}
