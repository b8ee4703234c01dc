namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io {
    //--------------------------------------------------------------------
    /// <summary> Printer Response Event </summary>
    /// <remarks> 
    /// Printer Response Event
    /// </remarks>
    //--------------------------------------------------------------------
    public class PrinterResponseEvent {
        // Written for core v1_11_0002 from the check scanner's ScanningControl, which names these: the response types
        // core v1_14_0001m's ScanningControl tests in the same branches.
        public const int RESP_BACKGROUND_ERROR = 8;
        public const int RESP_STATUS = 64;
        public const int RESP_STATUS_NOTIFY_REQUEST = 1024;
        public const int RESP_PACKET_RECEIVE = 2048;
        public const int RESP_POWER_RESUME = 8192;
        public const int RESP_COMM_HARDWARE_ERROR = 65536;

        // Response type
        private int m_iResponseType;
        // Response object type
        private int m_iResponseObjectType;
        // Response (Integer)
        private int m_iResponse;
        // Response (Byte)
        private byte m_byResponse;
        // Response (Byte Array)
        private byte[] m_abyResponse = new byte[0];
        // Response (String)
        private string m_strResponse = "";

        // Reset Counter
        private int m_iResetCounter;
        // Input Error
        private int m_iInputError;

        //--------------------------------------------------------------------
        /// <summary> Acquisition response type </summary>
        /// <returns> Response type </returns>
        /// <remarks> 
        /// Acquisition response type
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual int GetResponseType() {
            return (m_iResponseType);
        }

        //--------------------------------------------------------------------
        /// <summary> Acquisition response object type </summary>
        /// <returns> Response object type </returns>
        /// <remarks> 
        /// Acquisition response object type
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual int GetResponseObjectType() {
            return (m_iResponseObjectType);
        }

        //--------------------------------------------------------------------
        /// <summary> Acquisition response (integer) </summary>
        /// <returns> Response (integer) </returns>
        /// <remarks> 
        /// Acquisition response (integer)
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual int GetResponseInt() {
            return (m_iResponse);
        }

        //--------------------------------------------------------------------
        /// <summary> Acquisition response (byte) </summary>
        /// <returns> Response (byte) </returns>
        /// <remarks> 
        /// Acquisition response (byte)
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual byte GetResponseByte() {
            return (m_byResponse);
        }

        //--------------------------------------------------------------------
        /// <summary> Acquisition response(byte array) </summary>
        /// <returns> Response (byte array) </returns>
        /// <remarks> 
        /// Acquisition response (byte array)
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual byte[] GetResponseByteArray() {
            return (m_abyResponse);
        }

        //--------------------------------------------------------------------
        /// <summary> Acquisition response (string) </summary>
        /// <returns> Response (string) </returns>
        /// <remarks> 
        /// Acquisition response (string)
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual string GetResponseString() {
            return (m_strResponse);
        }

        //--------------------------------------------------------------------
        /// <summary> Acquisition reset counter </summary>
        /// <returns> Reset counter </returns>
        /// <remarks> 
        /// Acquisition reset counter
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual int GetResetCounter() {
            return (m_iResetCounter);
        }

        //--------------------------------------------------------------------
        /// <summary> Acquisition input error </summary>
        /// <returns> input error </returns>
        /// <remarks> 
        /// Acquisition input error
        /// </remarks>
        //--------------------------------------------------------------------
        public virtual int GetInputError() {
            return (m_iInputError);
        }
        //--------------------------------------------------------------------
        /// <summary> Construct </summary>
        /// <param name="iResponseType">Response type</param>
        /// <param name="iResponse">Response(integer value)</param>
        /// <remarks> 
        /// Construct
        /// </remarks>
        //--------------------------------------------------------------------
        public PrinterResponseEvent(int iResponseType, int iResponse) {
            // Object type tags which response field is filled: 0x40000000 int, 0x01000000 byte,
            // 0x02000000 byte array, int.MinValue string. Callers read the getter matching the
            // tag.
            m_iResponseObjectType = 0x40000000;
            m_iResponseType = iResponseType;
            m_iResponse = iResponse;
        }

        //--------------------------------------------------------------------
        /// <summary> Construct </summary>
        /// <param name="iResponseType">Response type</param>
        /// <param name="iResponse">Response(integer value)</param>
        /// <param name="iResetCounter">Reset counter</param>
        /// <remarks> 
        /// Construct
        /// </remarks>
        //--------------------------------------------------------------------
        public PrinterResponseEvent(int iResponseType, int iResponse, int iResetCounter) {
            // Same int tag as the two-argument form; the reset counter is extra data alongside the
            // int response.
            m_iResponseObjectType = 0x40000000;
            m_iResponseType = iResponseType;
            m_iResponse = iResponse;
            m_iResetCounter = iResetCounter;
        }

        //--------------------------------------------------------------------
        /// <summary> Construct </summary>
        /// <param name="iResponseType">Response type</param>
        /// <param name="byResponse">Response(byte value)</param>
        /// <remarks> 
        /// Construct
        /// </remarks>
        //--------------------------------------------------------------------
        public PrinterResponseEvent(int iResponseType, byte byResponse) {
            // The other response fields keep their defaults: zero, an empty array and an empty
            // string.
            m_iResponseObjectType = 0x01000000;
            m_iResponseType = iResponseType;
            m_byResponse = byResponse;
        }

        //--------------------------------------------------------------------
        /// <summary> Construct </summary>
        /// <param name="iResponseType">Response type</param>
        /// <param name="abyResponse">Response(byte array value)</param>
        /// <remarks> 
        /// Construct
        /// </remarks>
        //--------------------------------------------------------------------
        public PrinterResponseEvent(int iResponseType, byte[] abyResponse) {
            m_iResponseObjectType = 0x02000000;
            m_iResponseType = iResponseType;
            // The array is kept by reference, so later changes by the caller show through
            // GetResponseByteArray; a null argument replaces the empty default with null.
            m_abyResponse = abyResponse;
        }

        //--------------------------------------------------------------------
        /// <summary> Construct </summary>
        /// <param name="iResponseType">Response type</param>
        /// <param name="strResponse">Response(string value)</param>
        /// <remarks> 
        /// Construct
        /// </remarks>
        //--------------------------------------------------------------------
        public PrinterResponseEvent(int iResponseType, string strResponse) {
            m_iResponseObjectType = int.MinValue;
            m_iResponseType = iResponseType;
            // A null argument replaces the empty default with null.
            m_strResponse = strResponse;
        }

        //--------------------------------------------------------------------
        /// <summary> Construct </summary>
        /// <param name="iResponseType">Response type</param>
        /// <param name="abyResponse">Response(byte array value)</param>
        /// <param name="iInputError">input error for print</param>
        /// <remarks> 
        /// Construct
        /// </remarks>
        //--------------------------------------------------------------------
        public PrinterResponseEvent(int iResponseType, byte[] abyResponse, int iInputError) {
            // Same byte array tag as the two-argument form, so the tag alone does not tell whether
            // an input error was supplied.
            m_iResponseObjectType = 0x02000000;
            m_iResponseType = iResponseType;
            m_abyResponse = abyResponse;
            m_iInputError = iInputError;
        }
    }
}
