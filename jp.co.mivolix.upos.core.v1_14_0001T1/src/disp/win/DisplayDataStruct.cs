namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;

	/// <summary> Management display data structure class for Windows
	///  </summary>
	public class DisplayDataStruct:CommonStruct
	{
		/// <summary>Display data type</summary>
		private int m_iDataType = 1;

		/// <summary>Return the display data type.</summary>
		public virtual int GetDataType()
		{
			// This returns 1 until SetDataType has been called.
			return m_iDataType;
		}

		/// <summary>Set the display data type.</summary>
		public virtual void SetDataType(int iDataType)
		{
			// Any int is accepted. There is no range check against the known data types.
			m_iDataType = iDataType;
		}
	}
}
