// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the Micr device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class Micr : PosCommon
    {
        protected Micr()
        {
        }

        public abstract string AccountNumber { get; }
        public abstract string Amount { get; }
        public abstract bool AutoDisable { get; set; }
        public abstract string BankNumber { get; }
        public abstract bool CapValidationDevice { get; }
        public abstract CheckType CheckType { get; }
        public abstract CheckCountryCode CountryCode { get; }
        public abstract int DataCount { get; }
        public abstract bool DataEventEnabled { get; set; }
        public abstract string Epc { get; }
        public abstract string RawData { get; }
        public abstract string SerialNumber { get; }
        public abstract string TransitNumber { get; }
        public abstract void BeginInsertion(int timeout);
        public abstract void BeginRemoval(int timeout);
        public abstract void ClearInput();
        public abstract void ClearInputProperties();
        public abstract void EndInsertion();
        public abstract void EndRemoval();
        public abstract event DataEventHandler DataEvent;
        public abstract event DeviceErrorEventHandler ErrorEvent;
    }
}
