/*
 * Holds a display data type code that starts at 1 until SetDataType replaces it; the virtual
 * accessors let subclasses override both.
 */
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	public class DisplayDataStruct : CommonStruct
	{
		private int m_iDataType = 1;

		public virtual int GetDataType()
		{
			return (m_iDataType);
		}

		public virtual void SetDataType(int iDataType)
		{
			m_iDataType = iDataType;
		}
	}
}
