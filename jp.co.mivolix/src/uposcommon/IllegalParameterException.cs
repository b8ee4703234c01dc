/*
 * An exception that carries an integer error code alongside its message. It is built from a raw
 * code or from the Code enum. GetErrorCode reports the code without its sign, and GetMessage
 * appends fixed English text for the two ErrorExtendedConst codes.
 */
namespace jp.co.mivolix.uposcommon
{
    public class IllegalParameterException : System.Exception
    {
        /// <summary>
        /// Stored exactly as passed, sign included; GetErrorCode and GetMessage read it in
        /// different ways.
        /// </summary>
        int m_iErrorCode;

        /// <summary>
        /// Codes of an illegal parameter (ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE) and of an
        /// image too big to print.
        /// </summary>
        public const int ERR_PARAM = ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE;
        public const int CODE_PARAM_1004_ILLEGALPARAM = ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE;
        /// <summary>
        /// Unlike the other code constants here, 206 is a literal and does not come from
        /// ErrorExtendedConst.
        /// </summary>
        public const int CODE_PARAM_0206_IMAGETOOBIG = 206;
        // The code core v1_11_0002's line display port control throws for a missing parameter (1004 there in core
        // v1_14_0001T1).
        public const int PARAMETER_NULL = ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE;

        public enum Code
        {
            IllegalParameter = ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE
        }

        public int GetErrorCode()
        {
            int errorCode;

            // A negative code is negated, so -1004 and 1004 both report 1004.
            if (m_iErrorCode < 0)
            {
                errorCode = m_iErrorCode * -1;
            }
            else
            {
                errorCode = m_iErrorCode;
            }

            return errorCode;
        }

        public string GetMessage()
        {
            string strMessage;

            strMessage = Message;
            if (strMessage == null)
            {
                strMessage = "";
            }

            // The switch tests the stored value, not the GetErrorCode result, so 1004 gets the
            // added sentence and -1004 gets none.
            switch (m_iErrorCode)
            {
                /** Not Supported Exception code. */
                case ErrorExtendedConst.MIVOLIX_EX_NOTSUPPORTED:
                    strMessage += "An unsupported parameter value was set.";
                    break;

                /** Invalid Value Exception code. */
                case ErrorExtendedConst.MIVOLIX_EX_INVALID_VALUE:
                    strMessage += "An undefined parameter value was set.";
                    break;

                default:
                    break;
            }

            return strMessage;
        }

        /// <summary>
        /// Passes an empty message, so GetMessage for code 1004 returns only the fixed sentence.
        /// </summary>
        public IllegalParameterException(int iErrorCode): this(iErrorCode, "")
        {
        }

        public IllegalParameterException(int iErrorCode, string strMessage): base(strMessage)
        {
            m_iErrorCode = iErrorCode;
        }

        public IllegalParameterException(Code eCode, string strMessage): this((int)eCode, strMessage)
        {
        }
    }
}
