using System;

namespace jp.co.mivolix.pos.comm
{
    /// <summary>
    /// The structure class of the PortHandler I/O device control information.
    /// </summary>
    public class PortHandlerIOStruct : CommonIOStruct
    {
        /// <summary>
        /// The variable for the send data.
        /// </summary>
        private byte[] m_SendData = null;


        /// <summary>
        /// The variable for the out data bytes.
        /// </summary>
        private int    m_SendByte = 0;


        /// <summary>
        /// The variable for the receive data.
        /// </summary>
        private byte[] m_RecvData = null;


        /// <summary>
        /// The variable for the receive data bytes.
        /// </summary>
        private int    m_RecvByte = 0;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public PortHandlerIOStruct()
        {
        }

        /// <summary>
        /// Send data setting method
        /// </summary>
        ///
        /// <param name="Data">Send data</param>
        /// <param name="Byte">Send data length</param>
        public void SetSendData(byte[] Data , int Byte)
        {
            // Stores the array reference, not a copy, so later changes by the caller reach the
            // next IOCtl. Byte is kept apart from Data.Length and is passed on as the send size.
            m_SendData = Data;
            m_SendByte = Byte;
        }
        
        /// <summary>
        /// Receive data buffer setting method
        /// </summary>
        ///
        /// <param name="buffer">Received data buffer</param>
        public void SetRecvBuffer(byte[] buffer)
        {
            // This is the same field that GetRecvData returns. It holds the buffer before the call
            // and the result after it.
            m_RecvData = buffer;
        }
        
        /// <summary>
        /// Receive data acquisition method
        /// </summary>
        ///
        /// <returns>Received data</returns>
        public byte[] GetRecvData()
        {
            return m_RecvData;
        }
        
        /// <summary>
        /// Received number of bytes acquisition method.
        /// </summary>
        ///
        /// <returns>Received byte length</returns>
        public int GetRecvByte()
        {
            return m_RecvByte;
        }

        //*****************************************************************************
        // Other
        //*****************************************************************************
        /// <summary>
        /// Send data acquisition method
        /// </summary>
        ///
        /// <returns>Send data</returns>
        public byte[] GetSendData()
        {
            return m_SendData;
        }
        
        /// <summary>
        /// Send data length acquisition method
        /// </summary>
        ///
        /// <returns>Send data length</returns>
        public int GetSendByte()
        {
            return m_SendByte;
        }
        
        /// <summary>
        /// Receive data buffer acquisition method
        /// </summary>
        ///
        /// <returns>Receive data buffer</returns>
        public byte[] GetRecvBuffer()
        {
            return m_RecvData;
        }
        
        /// <summary>
        /// Receive data setting method
        /// </summary>
        ///
        /// <param name="Data">Received data</param>
        public void SetRecvData(byte[] Data)
        {
            // Replaces the buffer reference. PortIoControl writes back the buffer it passed, so
            // after the call it is still the same array.
            m_RecvData = Data;
        }
        
        /// <summary>
        /// Received number of bytes setting method
        /// </summary>
        ///
        /// <param name="Byte">Received number of bytes</param>
        public void SetRecvByte(int Byte)
        {
            // The count of valid bytes. The buffer may be longer.
            m_RecvByte = Byte;
        }
    }
}
