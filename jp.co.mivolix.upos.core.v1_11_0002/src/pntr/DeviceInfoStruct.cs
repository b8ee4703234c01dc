using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Device information structure class
	/// </summary>
	public class DeviceInfoStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{

		/// <summary>
		/// Physical device name
		/// </summary>
		private System.String m_strPhysicalDeviceName = "";

		/// <summary>
		/// Port name 
		/// </summary>
        private System.String m_strPortName = "";

        /// <summary>
        /// Port type
        /// </summary>
        private int m_iPortType = -1;

		/// <summary>
		/// Get physical device name
		/// </summary>
		/// <returns>Physical device name</returns>
		public virtual System.String GetPhysicalDeviceName()
		{
			return m_strPhysicalDeviceName;
		}
		
		/// <summary>
		/// Set physical device name
		/// </summary>
		/// <param name="strPhysicalDeviceName">Physical device name</param>
		public virtual void SetPhysicalDeviceName(System.String strPhysicalDeviceName)
		{
			// Null is stored as an empty string, so the getter never returns null.
			if (strPhysicalDeviceName == null)
			{
                m_strPhysicalDeviceName = "";
                return;
			}

			m_strPhysicalDeviceName = strPhysicalDeviceName;
		}

		/// <summary>
		/// Get port name
		/// </summary>
		/// <returns>Port name</returns>
		public virtual System.String GetPortName()
		{
			return m_strPortName;
		}
		
		/// <summary>
		/// Set port name
		/// </summary>
		/// <param name="strPortName">Port name</param>
		public virtual void SetPortName(System.String strPortName)
		{
			// As with the device name, null becomes an empty string.
			if (strPortName == null)
			{
				m_strPortName = "";
            }
            else
            {
                m_strPortName = strPortName;
            }
		}

        /// <summary>
        /// Get port type
        /// </summary>
        /// <returns>Set port type</returns>
        public virtual int GetPortType()
        {
            return m_iPortType;
        }

        /// <summary>
        /// Set port type
        /// </summary>
        /// <param name="iPortType">Set port type</param>
        public virtual void SetPortType(int iPortType)
        {
            // Takes the value as given without checking its range; -1 is the initial value.
            m_iPortType = iPortType;
        }
    }

}
