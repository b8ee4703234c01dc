/*
 * Remaps a UPOS error code pair before the exception is built. The three inputs are stored in
 * fields, and after that only the main code can change; the extended code and the message stay as
 * given. Main codes other than 111 and 108 pass through untouched.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    public class PosControlExceptionCreatorNoClear:UPOSExceptionCreatorNoClear
    {

        /**
         *<para>UPOSエラーコードを変換する。</para>
         *
         * @param iErrorCode				UPOSエラーコード
         * @param iErrorCodeExtended		拡張エラーコード
         * @param strMessage				エラー内容
         */
        protected override void ConvertErrorCode(int iErrorCode, int iErrorCodeExtended, string strMessage)
        {
            m_iErrorCode = iErrorCode;
            m_iErrorCodeExtended = iErrorCodeExtended;
            m_strMessage = strMessage;

            switch (m_iErrorCode)
            {
                // Only an exact, case-sensitive match of this message turns 111 into 106. For
                // example, (111, 1007, that text) becomes (106, 1007), while 111 with any other
                // message stays 111.
                case 111:
                    if ("It could not complete output within the specified period.".Equals(strMessage))
                    {
                        m_iErrorCode = 106;
                    }
                    break;

                case 108:
                    // Extended codes 5001 to 5004 all map to 111, and any other extended code
                    // leaves 108 as is.
                    switch (m_iErrorCodeExtended)
                    {
                        case 5001:
                            m_iErrorCode = 111;
                            return;
                        case 5002:
                            m_iErrorCode = 111;
                            return;

                        case 5003:
                            m_iErrorCode = 111;
                            return;

                        case 5004:
                            m_iErrorCode = 111;
                            return;
                    }
                    break;

            }
        }
    }
}
