/*
 * Holds one firmware port's settings as a plain data carrier: each getter returns exactly what its
 * matching setter last stored, with no validation or conversion.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
    public class FirmPortInfoStruct : CommonStruct
    {
        /// <summary>
        /// Starts as an empty string, so GetPortName before any SetPortName returns "" rather than
        /// null.
        /// </summary>
        private string m_strPortName = "";

        /// <summary>
        /// This and the other integer fields default to zero until set.
        /// </summary>
        private int m_iCommunicationType;

        private int m_iBaudRate;

        private int m_iParity;

        private int m_iByteSize;

        private int m_iStopBit;

        public int GetCommunicationType() => this.m_iCommunicationType;

        public void SetCommunicationType(int value)
        {
            this.m_iCommunicationType = value;
        }

        public string GetPortName() => this.m_strPortName;

        /// <summary>
        /// Stores the value as given, so passing null replaces the empty-string default.
        /// </summary>
        public void SetPortName(string value)
        {
            this.m_strPortName = value;
        }

        public int GetBaudRate() => this.m_iBaudRate;

        public void SetBaudRate(int value)
        {
            this.m_iBaudRate = value;
        }

        public int GetParity() => this.m_iParity;

        public void SetParity(int value)
        {
            this.m_iParity = value;
        }

        public int GetByteSize() => this.m_iByteSize;

        public void SetByteSize(int value)
        {
            this.m_iByteSize = value;
        }

        public int GetStopBit() => this.m_iStopBit;

        public void SetStopBit(int value)
        {
            this.m_iStopBit = value;
        }
    }
}
