////////////////////////////////////////////////////////////////////////////////
//
// NetIOStruct.cs
//
////////////////////////////////////////////////////////////////////////////////


namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// Carries the data of one device control request. The caller sets the bytes to send as output
	/// data, NetIO.PortIoControlImpl builds the command from them, and stores the device's raw
	/// reply as input data for the caller to read. Arrays are kept by reference, not copied.
	/// </summary>
	public class NetIOStruct : CommonIOStruct
	{
        // Out-Data
        protected byte[] m_abyOutput = null;

        // In-Data
        protected byte[] m_abyInput = null;

		public NetIOStruct() : base()
		{}

        // Out-Data
        public virtual byte[] GetOutputData()
        {
            return m_abyOutput;
        }
        public virtual void SetOutputData(byte[] abyData)
        {
            m_abyOutput = abyData;
        }

        // In-Data
        public virtual byte[] GetInputData()
        {
            return m_abyInput;
        }
        public virtual void SetInputData(byte[] abyData)
        {
            m_abyInput = abyData;
        }
    }
}
