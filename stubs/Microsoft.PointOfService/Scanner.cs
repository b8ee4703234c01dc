// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the Scanner device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class Scanner : PosCommon
    {
        protected Scanner()
        {
        }

        public abstract bool AutoDisable { get; set; }
        public abstract int DataCount { get; }
        public abstract bool DataEventEnabled { get; set; }
        public abstract bool DecodeData { get; set; }
        public abstract byte[] ScanData { get; }
        public abstract byte[] ScanDataLabel { get; }
        public abstract BarCodeSymbology ScanDataType { get; }
        public abstract void ClearInput();
        public abstract void ClearInputProperties();
        public abstract event DataEventHandler DataEvent;
        public abstract event DeviceErrorEventHandler ErrorEvent;
    }
}
