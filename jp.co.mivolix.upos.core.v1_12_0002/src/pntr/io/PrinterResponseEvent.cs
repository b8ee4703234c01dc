/*
 * Carries one printer response: each constructor records a caller-chosen response type plus an
 * int, byte, byte-array or string payload, and tags which payload it holds in the response object
 * type. A reader checks GetResponseObjectType first, then calls the matching getter; the other
 * payload getters return their field defaults.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    public class PrinterResponseEvent
    {
        private int m_iResponseType;
        private int m_iResponseObjectType;
        private int m_iResponse;
        private byte m_byResponse;
        /// <summary>
        /// Starts as an empty array so an event built without a byte-array payload returns
        /// zero-length data rather than null; a caller passing null to a byte-array constructor
        /// replaces it with null.
        /// </summary>
        private byte[] m_abyResponse = new byte[0];
        private string m_strResponse = "";
        private int m_iResetCounter;
        private int m_iInputError;
        public virtual int GetResponseType()
        {
            return m_iResponseType;
        }
        public virtual int GetResponseObjectType()
        {
            return m_iResponseObjectType;
        }
        public virtual int GetResponseInt()
        {
            return m_iResponse;
        }
        public virtual byte GetResponseByte()
        {
            return m_byResponse;
        }
        public virtual byte[] GetResponseByteArray()
        {
            // Returns the stored array itself, so changes made through the returned reference show
            // in this event.
            return m_abyResponse;
        }
        public virtual string GetResponseString()
        {
            return m_strResponse;
        }
        public virtual int GetResetCounter()
        {
            return m_iResetCounter;
        }
        public virtual int GetInputError()
        {
            return m_iInputError;
        }
        public PrinterResponseEvent(int iResponseType, int iResponse)
        {
            // The int-payload tag is 0x40000000; the byte, byte-array and string tags are
            // 0x01000000, 0x02000000 and 0x80000000 (int.MinValue), each a single distinct bit.
            this.m_iResponseObjectType = 1073741824;
            this.m_iResponseType = iResponseType;
            this.m_iResponse = iResponse;
        }
        public PrinterResponseEvent(int iResponseType, int iResponse, int iResetCounter)
        {
            this.m_iResponseObjectType = 1073741824;
            this.m_iResponseType = iResponseType;
            this.m_iResponse = iResponse;
            this.m_iResetCounter = iResetCounter;
        }
        public PrinterResponseEvent(int iResponseType, byte byResponse)
        {
            this.m_iResponseObjectType = 16777216;
            this.m_iResponseType = iResponseType;
            this.m_byResponse = byResponse;
        }
        public PrinterResponseEvent(int iResponseType, byte[] abyResponse)
        {
            this.m_iResponseObjectType = 33554432;
            this.m_iResponseType = iResponseType;
            this.m_abyResponse = abyResponse;
        }
        public PrinterResponseEvent(int iResponseType, string strResponse)
        {
            this.m_iResponseObjectType = int.MinValue;
            this.m_iResponseType = iResponseType;
            this.m_strResponse = strResponse;
        }
        public PrinterResponseEvent(int iResponseType, byte[] abyResponse, int iInputError)
        {
            this.m_iResponseObjectType = 33554432;
            this.m_iResponseType = iResponseType;
            this.m_abyResponse = abyResponse;
            this.m_iInputError = iInputError;
        }
    }
}
