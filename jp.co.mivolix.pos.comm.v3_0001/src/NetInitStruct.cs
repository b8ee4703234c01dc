// comm v3_0001's copy of the comm v4_0001 (047) NetInitStruct (in LogPortIO.cs there), which NetIO takes.
using System;

namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>
    /// Settings for network-connected devices, kept in addition to the base port settings.
    /// </summary>
    public class NetInitStruct : PortInitStruct
    {
        protected int m_iTcpPort = 9100;
        protected int m_iUdpPort = 3289;
        protected int m_iUdpTransmitTimeout = 1000;
        protected int m_iUdpReceiveTimeout = 1000;
        protected int m_iUdpRetryCount = 3;
        protected int m_iUdpRetryIntervalTime = 50;
        protected int m_iOfflineCount = 2;

        public NetInitStruct() : base()
        {

        }

        public virtual int GetTcpPort()
        {
            return m_iTcpPort;
        }

        public virtual void SetTcpPort(int iPort)
        {
            m_iTcpPort = iPort;
        }

        public virtual int GetUdpPort()
        {
            return m_iUdpPort;
        }

        public virtual void SetUdpPort(int iPort)
        {
            m_iUdpPort = iPort;
        }

        public virtual int GetUdpTransmitTimeout()
        {
            return m_iUdpTransmitTimeout;
        }

        public virtual void SetUdpTransmitTimeout(int iTimeout)
        {
            m_iUdpTransmitTimeout = iTimeout;
        }

        public virtual int GetUdpReceiveTimeout()
        {
            return m_iUdpReceiveTimeout;
        }

        public virtual void SetUdpReceiveTimeout(int iTimeout)
        {
            m_iUdpReceiveTimeout = iTimeout;
        }

        public virtual int GetUdpRetryCount()
        {
            return m_iUdpRetryCount;
        }

        public virtual void SetUdpRetryCount(int iRetryCount)
        {
            m_iUdpRetryCount = iRetryCount;
        }

        public virtual int GetUdpRetryIntervalTime()
        {
            return m_iUdpRetryIntervalTime;
        }

        public virtual void SetUdpRetryIntervalTime(int iRetryIntervalTime)
        {
            m_iUdpRetryIntervalTime = iRetryIntervalTime;
        }

        public virtual int GetOfflineCount()
        {
            return m_iOfflineCount;
        }

        public virtual void SetOfflineCount(int iOfflineCount)
        {
            m_iOfflineCount = iOfflineCount;
        }

        /// <summary>
        /// Two settings objects are equal only if every network field matches and the base settings
        /// are equal too.
        /// </summary>
        public override bool Equals(object objEquals)
        {
            if (!(objEquals is NetInitStruct))
            {
                return false;
            }

            NetInitStruct nisTemp2 = (NetInitStruct)objEquals;
            // Compares the other object's protected fields directly, which is allowed because it
            // is the same type.
            if ((m_iTcpPort != nisTemp2.m_iTcpPort) ||
                (m_iUdpPort != nisTemp2.m_iUdpPort) ||
                (m_iUdpTransmitTimeout != nisTemp2.m_iUdpTransmitTimeout) ||
                (m_iUdpReceiveTimeout != nisTemp2.m_iUdpReceiveTimeout) ||
                (m_iUdpRetryCount != nisTemp2.m_iUdpRetryCount) ||
                (m_iUdpRetryIntervalTime != nisTemp2.m_iUdpRetryIntervalTime) ||
                (m_iOfflineCount != nisTemp2.m_iOfflineCount))
            {
                return false;
            }
            // Passes the same object on so the base class compares its own fields. GetHashCode is
            // not overridden here.
            return base.Equals(objEquals);
        }
    }
}
