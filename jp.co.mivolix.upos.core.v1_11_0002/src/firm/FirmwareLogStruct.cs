// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/firm/FirmwareLogStruct.cs: core v1_11_0002 names this type and holds no copy of it.
using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm 
{
    /// <summary>
    /// Log settings for a firmware run. The strings default to empty rather than null.
    /// </summary>
    public class FirmwareLogStruct : CommonStruct 
    {
        public string GetDeviceName() 
        {
            return m_strDeviceName;
        }

        public void SetDeviceName(string value) 
        {
            m_strDeviceName = value;
        }

        public string GetDeviceCategory() 
        {
            return m_strDeviceCategory;
        }

        public void SetDeviceCategory(string value) 
        {
            m_strDeviceCategory = value;
        }

        public string GetLogFileName() 
        {
            return m_strLogFileName;
        }

        public void SetLogFileName(string value) 
        {
            m_strLogFileName = value;
        }

        /// <summary>
        /// Defaults to new Version(), which is 0.0, until it is set.
        /// </summary>
        public Version GetServiceVersion() 
        {
            return m_verServiceVersion;
        }

        public void SetServiceVersion(Version value) 
        {
            m_verServiceVersion = value;
        }

        /// <summary>
        /// Defaults to 0. Its meaning is decided by the logger that reads it.
        /// </summary>
        public int GetLogFileSize() 
        {
            return m_iLogFileSize;
        }

        public void SetLogFileSize(int value) 
        {
            m_iLogFileSize = value;
        }

        private string m_strDeviceName = "";
        private string m_strDeviceCategory = "";
        private string m_strLogFileName = "";
        private Version m_verServiceVersion = new Version();
        private int m_iLogFileSize = 0;
    }
}
