namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win {
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	/// <summary> <p>DisplayData structure class</p>
	/// <p>This class structured to property type for developer.</p>
	/// </summary>
	/// <remarks> <p>The structure of the object for the POS for .NET specification.</p>
	/// </remarks>
	/// <since> Common-V1.0.0
	/// </since>
	public class DisplayDataStruct : CommonStruct {

		/// <summary> <p>DisplayDataType property's data storage variable</p>
		/// </summary>
		/// <since> Common-V1.0.0
		/// </since>
		private int m_iDataType = 1;

		/// <since> Common-V1.0.0</since>
		public DisplayDataStruct() : base() {
		}

		/// <summary> <p>DataType property (Get)</p>
		/// </summary>
		/// <returns> <p>DataType property's value in Display.</p>
		/// </returns>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual int GetDataType() {
			// The data type starts at 1 until SetDataType is called.
			return m_iDataType;
		}

		/// <summary> <p>DataType property (Set)</p>
		/// </summary>
		/// <param name="iDataType"> <p>DataType property's value that received the Display class</p>
		/// </param>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual void SetDataType(int iDataType) {
			m_iDataType = iDataType;
		}
	}
}
