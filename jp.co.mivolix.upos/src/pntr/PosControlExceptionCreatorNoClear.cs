/*
 * Turns an incoming error code, extended code and message into the values this exception creator
 * keeps, changing the code in only two cases. All three inputs are first copied into the fields.
 * After that the code alone may be replaced, while the extended code and message stay as given.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// PosControlException生成を行います。<br/>
    /// エラーコード、エラー拡張コードは発生元の値を変換します。
    /// </summary>
    public class PosControlExceptionCreatorNoClear : UPOSExceptionCreatorNoClear
    {
        //---------------------------------------------------------------------
        //      ServiceObject固有のメッセージから PosPrinterコードへの変換を行う
        //---------------------------------------------------------------------
        /// <summary>
        /// エラー情報をプリンタのエラーコードへ変換します。。
        /// </summary>
        /// <param name="iErrorCode">変換前エラーコード</param>
        /// <param name="iErrorCodeExtended">変換前拡張エラーコード</param>
        /// <param name="strMessage">変換前エラーメッセージ</param>
        protected override void ConvertErrorCode(int iErrorCode, int iErrorCodeExtended, string strMessage)
        {
            m_iErrorCode = iErrorCode;
            m_iErrorCodeExtended = iErrorCodeExtended;
            m_strMessage = strMessage;

            // For example, Offline with extended code 5002 becomes Failure and keeps 5002. Failure
            // becomes Illegal only for the exact output-timeout message. Every other code passes
            // through unchanged.
            switch (m_iErrorCode)
            {
                case (int)ErrorCode.Failure:
                    // The literal has the same text as
                    // POSPrinterErrorStringConst.ERROR_STR_TRANSMIT_TIMEOUT. String.Equals
                    // compares ordinally, so any change in either wording or letter case stops
                    // this mapping.
                    if( "It could not complete output within the specified period.".Equals(strMessage))
                    {
                        m_iErrorCode = (int)ErrorCode.Illegal;
                    }
                    break;
                case (int)ErrorCode.Offline:
					switch (m_iErrorCodeExtended)
                    {
                        // Only extended codes 5001 through 5004 are remapped; any other extended
                        // code leaves the Offline code in place.
                        case 5001:
                        case 5002:
                        case 5003:
                        case 5004:
                            m_iErrorCode = (int)ErrorCode.Failure;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
