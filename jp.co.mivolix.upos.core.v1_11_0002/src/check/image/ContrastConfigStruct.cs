/*
 * Stores a contrast setting as two mutable integers, a type and a ratio, through virtual getters
 * and setters.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	public class ContrastConfigStruct:jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		private int m_iType;
		/// <summary>
		/// Ratio starts at 50 until SetRatio runs, and neither setter checks its range.
		/// </summary>
		private int m_iRatio = 50;
		
		public virtual int GetType()
		{
			return m_iType;
		}
		public virtual void  SetType(int value)
		{
			m_iType = value;
		}
		public virtual int GetRatio()
		{
			return m_iRatio;
		}
		public virtual void  SetRatio(int value)
		{
			m_iRatio = value;
		}
	}
}
