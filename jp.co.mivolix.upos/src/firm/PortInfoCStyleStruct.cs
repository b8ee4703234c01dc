/*
 * Port settings with sequential layout, keeping field order for native interop.
 */
namespace jp.co.mivolix.upos.firm
{
    using System;
    using System.Runtime.InteropServices;

    [Serializable()]
    [StructLayout(LayoutKind.Sequential)]
    public struct PortInfoCStyleStruct
    {
        public uint uiType;
        /// <summary>
        /// A native pointer to the port name, not a managed string.
        /// </summary>
        public IntPtr pPortName;
        public uint uiBaudRate;
        public uint uiParity;
        public uint uiByteSize;
        public uint uiStopBit;
    }
}
