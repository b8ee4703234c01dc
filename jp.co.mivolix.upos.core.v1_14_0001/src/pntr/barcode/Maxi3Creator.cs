/*
 * Sets up MaxiCode mode 3 on top of the mode 2 creator by changing its mode number, mode byte and
 * maximum data length, and by replacing its postal code check. The new check accepts 1 to 6 bytes
 * drawn from a set of letters, digits and punctuation, and rejects anything else with error 1004.
 */
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
    /// <summary>
    /// MAXICODE MODE 3
    /// </summary>
    public class Maxi3Creator : Maxi2Creator
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Maxi3Creator()
        {
            // Mode byte 51 is the ASCII code of the character '3', matching the mode number.
            m_iMode = 3;
            m_byMode = 51;
            m_iMaxLength = 70;
        }

        /// <summary>
        /// Determine whether the postal code character string is valid.
        /// </summary>
        /// <param name="abyCode_Postal"></param>
        protected override void CheckPostalCode(byte[] abyCode_Postal)
        {
            // An empty array fails here as well as one longer than 6 bytes.
            if ((abyCode_Postal.Length < 1) || (abyCode_Postal.Length > 6))
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
            }
            for (int cnt = 0; cnt < abyCode_Postal.Length; cnt++)
            {
                // A byte passes if it falls in any one range, which together allow 0x20 and
                // 0x22–0x3A and 0x41–0x5A, so '!' (0x21) or a lowercase 'b' (0x62) throws.
                if (((abyCode_Postal[cnt] < 0x41) || (abyCode_Postal[cnt] > 0x5A)) &&	// A?Z
                     (abyCode_Postal[cnt] != 0x20) &&											// SPACE
                    ((abyCode_Postal[cnt] < 0x22) || (abyCode_Postal[cnt] > 0x2f)) &&	// \"#$%&'()*+,-./
                     ((abyCode_Postal[cnt] < 0x30) || (abyCode_Postal[cnt] > 0x39)) &&	// 0?9
                     (abyCode_Postal[cnt] != 0x3a))											// :
                {
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                }
            }
        }
    }
}
