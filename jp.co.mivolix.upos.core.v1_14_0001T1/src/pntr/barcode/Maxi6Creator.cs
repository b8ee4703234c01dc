/*
 * A mode 6 variant of Maxi4_5Creator that keeps the 0x36 mode byte set in its constructor. It
 * replaces CheckSize so that the data length only caps input at 80 bytes and does not choose a
 * mode.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    public class Maxi6Creator : Maxi4_5Creator
    {
        public Maxi6Creator()        {
            m_iMode = 6;
            m_byMode = 0x36;
            m_iMaxLength = 80;        }

        protected override void CheckSize(byte[] abyBarCodeData)        {
            if (abyBarCodeData.Length > m_iMaxLength)
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }

            m_iWidth = 210;
            m_iHeight = 200;        }    }
}
