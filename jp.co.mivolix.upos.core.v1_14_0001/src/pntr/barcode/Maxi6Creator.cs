/*
 * Sets up MaxiCode mode 6 on top of the mode 4/5 creator with its own mode number, mode byte and
 * 80-byte length limit. Its length check also sets a fixed 210 by 200 size.
 */
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
    /// <summary>
    /// MAXICODE MODE 6
    /// </summary>
    public class Maxi6Creator : Maxi4_5Creator
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Maxi6Creator()
        {
            m_iMode = 6;
            m_byMode = 54;
            m_iMaxLength = 80;
        }

        /// <summary>
        /// Confirm of the DATA length.
        /// </summary>
        /// <param name="abyBarCodeData"></param>
        protected override void CheckSize(byte[] abyBarCodeData)
        {
            // Data of exactly 80 bytes passes and 81 bytes throws, and the size is set only when
            // the check passes.
            if (abyBarCodeData.Length > m_iMaxLength){
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
            }

            m_iWidth = 210;
            m_iHeight = 200;
        }
    }
}
