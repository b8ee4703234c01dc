/*
 * Holds the port settings for a firmware operation as plain get/set pairs, with no validation.
 * NativeFirmwareCompare and NativeFirmwareUpdate read every value and cast the ints to uint for
 * the native struct, so a negative setting arrives there as a large unsigned number.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    public class FirmPortInfoStruct : CommonStruct
    {
        public int GetCommunicationType()
        {
            return m_iCommunicationType;
        }

        public void SetCommunicationType(int value)
        {
            m_iCommunicationType = value;
        }

        public string GetPortName()
        {
            return m_strPortName;
        }

        public void SetPortName(string value)
        {
            m_strPortName = value;
        }

        public int GetBaudRate()
        {
            return m_iBaudRate;
        }

        public void SetBaudRate(int value)
        {
            m_iBaudRate = value;
        }

        public int GetParity()
        {
            return m_iParity;
        }

        public void SetParity(int value)
        {
            m_iParity = value;
        }

        public int GetByteSize()
        {
            return m_iByteSize;
        }

        public void SetByteSize(int value)
        {
            m_iByteSize = value;
        }

        public int GetStopBit()
        {
            return m_iStopBit;
        }

        public void SetStopBit(int value)
        {
            m_iStopBit = value;
        }

        /// <summary>
        /// Defaults are zero and an empty port name, and these are passed on unchanged if never
        /// set.
        /// </summary>
        private int m_iCommunicationType = 0;
        private string m_strPortName = "";
        private int m_iBaudRate = 0;
        private int m_iParity = 0;
        private int m_iByteSize = 0;
        private int m_iStopBit = 0;
    }
}
