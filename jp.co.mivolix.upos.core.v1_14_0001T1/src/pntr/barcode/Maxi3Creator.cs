/*
 * A mode 3 variant of the Maxi2Creator pipeline. The constructor switches the store-command mode
 * byte to 0x33, and the postal code check is replaced so that it takes one to six characters from
 * a wider set. The country, class, secondary length checks and command building are inherited.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    public class Maxi3Creator : Maxi2Creator
    {
        public Maxi3Creator()        {
            m_iMode = 3;
            m_byMode = 0x33;
            m_iMaxLength = 70;        }

        protected override void CheckPostalCode(byte[] abyCode_Postal)        {
            if ((abyCode_Postal.Length < 1) || (abyCode_Postal.Length > 6))
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
            }

            // Each byte must be an uppercase letter 0x41 to 0x5A, a space, 0x22 to 0x2F, a digit
            // or 0x3A, and the nested tests reach the throw only when all five fail.
            for (int i = 0; i < abyCode_Postal.Length; i++)
            {
                if (abyCode_Postal[i] < 0x41 || abyCode_Postal[i] > 0x5a)
                {
                    if (abyCode_Postal[i] != 0x20)
                    {
                        if (abyCode_Postal[i] < 0x22 || abyCode_Postal[i] > 0x2f)
                        {
                            if (abyCode_Postal[i] < 0x30 || abyCode_Postal[i] > 0x39)
                            {
                                if (abyCode_Postal[i] != 0x3a)
                                {
                                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");                                }                            }                        }                    }                }            }        }    }
}
