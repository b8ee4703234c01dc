/*
 * Holds the communication settings used for firmware rewriting: communication type, port name,
 * baud rate, parity, byte size and stop bit, each behind a plain getter and setter. No setter
 * checks its value, and the numeric fields stay at 0 until set.
 */
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

// ***********************************************
// *        FirmPortInfoStruct                   *
// *  FW書き換えで使用する通信情報データ保持構造体       *
// ***********************************************
namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
    public class FirmPortInfoStruct : CommonStruct
    {
        //通信タイプ
        private int m_iCommunicationType;

        // 通信名
        private string m_strPortName = "";

        // ボーレート
        private int m_iBaudRate;

        // パリティ
        private int m_iParity;

        // データサイズ
        private int m_iByteSize;

        // ストップビット
        private int m_iStopBit;

        public int GetCommunicationType()
        {
            return m_iCommunicationType;
        }

        public void SetCommunicationType(int value)
        {
            // The type code is stored as given; this class does not define what its values mean.
            this.m_iCommunicationType = value;
        }

        /// <summary>
        /// Returns the empty string until set, and returns null only if null was passed to
        /// SetPortName.
        /// </summary>
        public string GetPortName()
        {
            return m_strPortName;
        }

        public void SetPortName(string value)
        {
            this.m_strPortName = value;
        }

        public int GetBaudRate()
        {
            return m_iBaudRate;
        }

        public void SetBaudRate(int value)
        {
            // Any int is stored, including zero or negative values; nothing here checks the rate.
            this.m_iBaudRate = value;
        }

        public int GetParity()
        {
            return m_iParity;
        }

        public void SetParity(int value)
        {
            this.m_iParity = value;
        }

        public int GetByteSize()
        {
            return m_iByteSize;
        }

        public void SetByteSize(int value)
        {
            this.m_iByteSize = value;
        }

        public int GetStopBit()
        {
            return m_iStopBit;
        }

        public void SetStopBit(int value)
        {
            this.m_iStopBit = value;
        }
    }
}
