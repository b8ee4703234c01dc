namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	using System;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

	/// <summary>
	/// Information of the printer class name.
	/// </summary>
	/// <since>1.3.0093</since>
	public class DeviceInfoStruct : CommonStruct
	{
		/// <summary>
		/// Physical device name
		/// </summary>
		private String m_strPhysicalDeviceName = "";

		/// <summary>
		/// Port name
		/// </summary>
		private String m_strPortName = "";

		/// <summary>
		/// Port Type
		/// </summary>
		private int m_iPortType = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <since>1.3.0093</since>
		public DeviceInfoStruct()
		{
		}

		/// <summary>
		/// Physical device name get
		/// </summary>
		/// <returns>Physical device name</returns>
		/// <since>1.3.0093</since>
		public virtual String GetPhysicalDeviceName()
		{
			return m_strPhysicalDeviceName;
		}

		/// <summary>
		/// Physical device name set
		/// </summary>
		/// <param name="strPhysicalDeviceName">Physical device name</param>
		/// <since>1.3.0093</since>
		public virtual void SetPhysicalDeviceName(String strPhysicalDeviceName)
		{
			if(strPhysicalDeviceName == null)
			{
				// A null name is stored as "", so the getter never returns null.
				m_strPhysicalDeviceName = "";
				return;
			}
			m_strPhysicalDeviceName = strPhysicalDeviceName;
		}

		/// <summary>
		/// Port name get
		/// </summary>
		/// <returns>Port name</returns>
		/// <since>1.3.0093</since>
		public virtual String GetPortName()
		{
			return m_strPortName;
		}

		/// <summary>
		/// Port name set
		/// </summary>
		/// <param name="strPortName">Port name</param>
		/// <since>1.3.0093</since>
		public virtual void SetPortName(String strPortName)
		{
			if(strPortName == null)
			{
				// A null port name is stored as "", so GetPortName never returns null.
				m_strPortName = "";
				return;
			}
			m_strPortName = strPortName;
		}

		/// <summary>
		/// Port type get
		/// </summary>
		/// <returns>Port type</returns>
		/// <since>1.3.0093</since>
		public virtual int GetPortType()
		{
			return m_iPortType;
		}

		/// <summary>
		/// Port type set
		/// </summary>
		/// <param name="iPortType">Port type</param>
		/// <since>1.3.0093</since>
		public virtual void SetPortType(int iPortType)
		{
			// No range check is done here. -1 stays as the default until a value is set.
			m_iPortType = iPortType;
		}
	}
}
