// Written from its one caller (014 keylock/DMKX060Service, which sets up its serial port with these names); no
// file holds them. Their values are comm v3_0001's constants (054 CommControlConst).
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm
{
	/// <summary>Port types of a PortInitStruct.</summary>
	public enum CommPortInitType
	{
		/// <summary>Serial port.</summary>
		PORT_SERI = CommControlConst.PORT_SERIAL,
	}

	/// <summary>Stop bits of a serial port.</summary>
	public enum CommSerialStopBitType
	{
		/// <summary>One stop bit.</summary>
		STOP_BIT_ONE = CommControlConst.SERIAL_STOP_1BIT,
	}

	/// <summary>Parity of a serial port.</summary>
	public enum CommSerialParityType
	{
		/// <summary>No parity.</summary>
		PARITY_NONE = CommControlConst.SERIAL_PARITY_NONE,
	}
}
