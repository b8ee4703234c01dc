namespace jp.co.mivolix.pos.comm.v2_0002
{
	using jp.co.mivolix.pos.comm.v3_0001;

	/// <summary>
	/// Structure to communication port io do.
	/// </summary>
	public class NetIOStruct : CommonIOStruct
	{
		/// <summary>
		/// output data
		/// </summary>
		protected byte[] m_abyOutput = null;
		/// <summary>
		/// input data
		/// </summary>
		protected byte[] m_abyInput = null;

		/// <summary>
		/// constructor
		/// </summary>
		public NetIOStruct()
		{
		}
		
		/// <summary>
		/// Get output data
		/// </summary>
		public virtual byte[] GetOutputData()
		{
			return m_abyOutput;
		}
		/// <summary>
		/// Set output data
		/// </summary>
		/// <param name="abyData">Output data</param>
		public virtual void SetOutputData(byte[] abyData)
		{
			// The array is stored by reference, not copied.
			m_abyOutput = abyData;
		}
		/// <summary>
		/// Get input data
		/// </summary>
		public virtual byte[] GetInputData()
		{
			return m_abyInput;
		}
		/// <summary>
		/// Set input data
		/// </summary>
		/// <param name="abyData">Input data</param>
		public virtual void SetInputData(byte[] abyData)
		{
			m_abyInput = abyData;
		}

	}
}
