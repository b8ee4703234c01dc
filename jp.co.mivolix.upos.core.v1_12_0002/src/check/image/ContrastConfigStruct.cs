using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	/// <summary>
	/// Scanner contrast settings; the ratio defaults to 50 when not set.
	/// </summary>
	public class ContrastConfigStruct : CommonStruct
	{
		private int m_iType;
		private int m_iRatio = 50;
		
		// constractor
		public ContrastConfigStruct() : base()
		{
		}
		// Get Compression type
		public virtual int GetType()
		{
			return m_iType;
		}
		// Set Compression type
		public virtual void  SetType(int value)
		{
			m_iType = value;
		}
		// get contrast value
		public virtual int GetRatio()
		{
			return m_iRatio;
		}
		// Set contrast value
		public virtual void  SetRatio(int value)
		{
			m_iRatio = value;
		}

	}
}
