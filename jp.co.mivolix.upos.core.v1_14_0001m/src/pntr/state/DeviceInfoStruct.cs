using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// デバイス情報保持クラス
	/// </summary>
	/// <since>1.2.0</since>
	public class DeviceInfoStruct : CommonStruct
	{
		/// <summary>
		/// 物理デバイス名取得
		/// </summary>
		/// <returns>物理デバイス名</returns>
		/// <since>1.2.0</since>
		public virtual string GetPhysicalDeviceName()
		{
			// Never null: the field starts as "" and the setter turns null into "", so callers
			// need no null check.
			return(m_strPhysicalDeviceName);
		}

		/// <summary>
		/// 物理デバイス名設定
		/// </summary>
		/// <param name="strPhysicalDeviceName">物理デバイス名</param>
		/// <since>1.2.0</since>
		public virtual void SetPhysicalDeviceName(string strPhysicalDeviceName)
		{
			// A null name is stored as "" so the getter keeps returning a non-null string.
			if(strPhysicalDeviceName == null)
			{
				m_strPhysicalDeviceName = "";
				return;
			}
			m_strPhysicalDeviceName = strPhysicalDeviceName;
		}

		/// <summary>
		/// ポート名取得
		/// </summary>
		/// <returns>ポート名</returns>
		/// <since>1.2.0</since>
		public virtual string GetPortName()
		{
			return(m_strPortName);
		}

		/// <summary>
		/// ポート名設定
		/// </summary>
		/// <param name="strPortName">ポート名</param>
		/// <since>1.2.0</since>
		public virtual void SetPortName(string strPortName)
		{
			if(strPortName == null)
			{
				m_strPortName = "";
				return;
			}
			m_strPortName = strPortName;
		}

		/// <summary>
		/// ポートの種類取得
		/// </summary>
		/// <returns>ポートの種類</returns>
		/// <since>1.2.0</since>
		public virtual int GetPortType()
		{
			// Stays -1 until SetPortType is called; the value is stored without a range check.
			return(m_iPortType);
		}

		/// <summary>
		/// ポートの種類設定
		/// </summary>
		/// <param name="iPortType">ポートの種類</param>
		/// <since>1.2.0</since>
		public virtual void SetPortType(int iPortType)
		{
			m_iPortType = iPortType;
		}

		/// <summary>物理デバイス名</summary>
		private string				m_strPhysicalDeviceName = "";
		/// <summary>ポート名</summary>
		private string				m_strPortName = "";
		/// <summary>ポートの種類</summary>
		private int					m_iPortType = -1;
	}
}
