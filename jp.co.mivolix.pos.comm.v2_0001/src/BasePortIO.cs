/*
 * Declares the operations a device communication port exposes, from setup with a PortInitStruct
 * and teardown through opening, closing, reconnecting, resetting and clearing the port. Data moves
 * through the PortWrite and PortRead overloads, which take a caller's buffer with an offset or a
 * length, and optionally a timeout or a maximum output size. Each overload returns a byte count,
 * so a caller can compare it with the requested length to detect a partial transfer.
 * Device-specific requests go through PortIoControl with a CommonIOStruct, while separate queries
 * report power, port state, flow control and whether the port is open.
 */
namespace jp.co.mivolix.pos.comm.v2_0001
{
    using jp.co.mivolix.pos.comm.v3_0001;

    /// <summary>
    /// デバイスの通信制御
    /// </summary>
    public interface BasePortIO
    {
        //-------------------------------------------------------------------
        /// <param name="pii">
        ///  通信情報の構造体
        /// </param>
        void Init(PortInitStruct pii);

        //-------------------------------------------------------------------
        void Term();

        //-------------------------------------------------------------------
        void PortOpen();

        //-------------------------------------------------------------------
        void PortClose();

        //-------------------------------------------------------------------
        void PortReconnect();

        //-------------------------------------------------------------------
        void PortReset();

        //-------------------------------------------------------------------
        /// <returns>
        /// 出力したバイト数
        /// </returns>
        int PortWrite(byte[] abyData, int iOffset, int iOutputLength);

        //-------------------------------------------------------------------
        /// <returns>
        /// 出力したバイト数
        /// </returns>
        int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout);

        //-------------------------------------------------------------------
        /// <returns>
        /// 出力したバイト数
        /// </returns>
        int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iMaxOutputSize, int iTimeout);

        //-------------------------------------------------------------------
        /// <returns>
        /// 読み込んだバイト数
        /// </returns>
        int PortRead(byte[] abyDataBuffer, int iLength);

        //-------------------------------------------------------------------
        /// <returns>
        /// 読み込んだバイト数
        /// </returns>
        int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout);

        //-------------------------------------------------------------------
        void PortClear(int iClear);

        //-------------------------------------------------------------------
        void PortIoControl(CommonIOStruct cis);

        //-------------------------------------------------------------------
        int CheckPowerStatus();

        //-------------------------------------------------------------------
        int CheckPowerStatus(int iFlow);

        //-------------------------------------------------------------------
        int CheckPortStatus();

        //-------------------------------------------------------------------
        /// <summary>
        /// 他レイヤーのProperty_Flowと対応する番号に設定する
        /// </summary>
        void SetFlowType(int iFlow);

        /// <summary>
        /// Pairs with SetFlowType above and returns the flow value as an int. CheckPowerStatus also
        /// has an overload that takes a flow value as an int argument, alongside the one that takes
        /// none.
        /// </summary>
        int GetFlowType();

        //-------------------------------------------------------------------
        int GetCapPowerStatus();

        //-------------------------------------------------------------------
        int GetFlowControl();

        //-------------------------------------------------------------------
        bool IsPortOpen();

        //-------------------------------------------------------------------
        string GetPortName();

    }
}
