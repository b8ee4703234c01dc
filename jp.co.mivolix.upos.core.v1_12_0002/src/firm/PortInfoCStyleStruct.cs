using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	/// <summary>
	/// Structure to pass the device settings to the DLL
	/// </summary>
	/// <remarks>
	/// Structure to pass the device settings to the DLL.
	/// </remarks>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct PortInfoCStyleStruct
	{
		/// <summary>Port Type(For marker use Server:1/Client:2)</summary>
		public uint uiType;
		/// <summary>port name.</summary>
		public IntPtr pPortName;
		/// <summary>Baud rate.</summary>
		public uint uiBaudRate;
		/// <summary>parity.</summary>
		public uint uiParity;
		/// <summary>data bit length.</summary>
		public uint uiByteSize;
		/// <summary>Number of stop bits.</summary>
		public uint uiStopBit;
	}
}
