/*
 * Carries the data for one PortHandlerIO.PortIoControl call. The caller sets the send data, the
 * send byte count and an optional receive buffer. PortHandlerIO reads them with GetSendData,
 * GetSendByte and GetRecvBuffer, runs the native I/O control, then stores results with SetRecvData
 * and SetRecvByte. The receive buffer and the received data share one field, so GetRecvData
 * returns the array given to SetRecvBuffer, filled in place. GetRecvByte tells how many of its
 * bytes are valid.
 */
using System;

namespace jp.co.mivolix.pos.comm.v4_0001
{
    /// <summary>
    /// PortHandler用 IOCtl
    /// </summary>
    /// <remarks>
    /// 呼出しポートと Ioctl データ構造の組み合わせ:<br />
    /// 　PortHandlerIO：PortHandlerIOStruct
    /// </remarks>
    public class PortHandlerIOStruct : CommonIOStruct
    {
        private byte[] m_SendData = null;
        private int m_SendByte = 0;
        /// <summary>
        /// Receive buffer before the call and received data after it; when null, PortIoControl
        /// passes a receive length of 0.
        /// </summary>
        private byte[] m_RecvData = null;
        private int m_RecvByte = 0;

        public PortHandlerIOStruct()
        {
        }

        #region PortHandlerIO Interface

        /// <summary>
        /// ポートの送信バッファへ送るデータを格納した配列を登録する。
        /// </summary>
        /// <param name="Data">ポートの送信バッファへ送るデータが格納されたバイト型配列</param>
        /// <param name="Byte">送信するデータのバイト数</param>
        public void SetSendData(byte[] Data, int Byte)
        {
            m_SendData = Data;
            // The byte count is stored as given and is not checked against Data's length; it is
            // passed to the native call as the send length.
            m_SendByte = Byte;
        }

        /// <summary>
        /// ポートの受信バッファへ送るデータを格納するバイト型配列を登録する。
        /// </summary>
        /// <param name="buffer">ポートの受信バッファへ送る 1 バイト以上のデータが格納されるバイト型配列</param>
        public void SetRecvBuffer(byte[] buffer)
        {
            m_RecvData = buffer;
        }

        /// <summary>
        /// Ioctl(送信コマンド)で機器から受信したデータが格納されたバイト型配列を返却する。
        /// </summary>
        /// <returns>Ioctl(送信コマンド)で機器から受信したデータが格納されたバイト型配列</returns>
        public byte[] GetRecvData()
        {
            return m_RecvData;
        }

        /// <summary>
        /// Ioctl(送信コマンド)で機器から受信したデータのサイズを返却する。
        /// </summary>
        /// <returns>Ioctl(送信コマンド)で機器から受信したデータのサイズ</returns>
        public int GetRecvByte()
        {
            return m_RecvByte;
        }
        #endregion

        #region Friend Method

        public byte[] GetSendData()
        {
            return m_SendData;
        }

        public int GetSendByte()
        {
            return m_SendByte;
        }

        public byte[] GetRecvBuffer()
        {
            return m_RecvData;
        }
        public void SetRecvData(byte[] Data)
        {
            m_RecvData = Data;
        }
        public void SetRecvByte(int Byte)
        {
            m_RecvByte = Byte;
        }
        #endregion
    }
}
