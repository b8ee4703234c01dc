// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the Msr device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class Msr : PosCommon
    {
        protected Msr()
        {
        }

        // Track writing (UPOS 1.12) is left to service objects that support it; by default none is writable.
        public virtual MsrTracks CapWritableTracks
        {
            get { return MsrTracks.None; }
        }

        public virtual int EncodingMaxLength
        {
            get { return 0; }
        }

        public virtual MsrTracks TracksToWrite
        {
            get { return MsrTracks.None; }
            set { throw new PosControlException("The service object does not support writing tracks.", ErrorCode.Illegal); }
        }

        public virtual string RetrieveCardProperty(string name)
        {
            throw new PosControlException("The service object does not support RetrieveCardProperty.", ErrorCode.Illegal);
        }

        public virtual byte[] RetrieveDeviceAuthenticationData()
        {
            throw new PosControlException("The service object does not support RetrieveDeviceAuthenticationData.", ErrorCode.Illegal);
        }

        public virtual void WriteTracks(byte[] track1Data, byte[] track2Data, byte[] track3Data, byte[] track4Data, int timeout)
        {
            throw new PosControlException("The service object does not support WriteTracks.", ErrorCode.Illegal);
        }

        public abstract string AccountNumber { get; }
        public abstract bool AutoDisable { get; set; }
        public abstract bool CapIso { get; }
        public abstract bool CapJisOne { get; }
        public abstract bool CapJisTwo { get; }
        public abstract bool CapTransmitSentinels { get; }
        public abstract int DataCount { get; }
        public abstract bool DataEventEnabled { get; set; }
        public abstract bool DecodeData { get; set; }
        public abstract MsrErrorReporting ErrorReportingType { get; set; }
        public abstract string ExpirationDate { get; }
        public abstract string FirstName { get; }
        public abstract string MiddleInitial { get; }
        public abstract bool ParseDecodeData { get; set; }
        public abstract string ServiceCode { get; }
        public abstract string Suffix { get; }
        public abstract string Surname { get; }
        public abstract string Title { get; }
        public abstract byte[] Track1Data { get; }
        public abstract byte[] Track1DiscretionaryData { get; }
        public abstract byte[] Track2Data { get; }
        public abstract byte[] Track2DiscretionaryData { get; }
        public abstract byte[] Track3Data { get; }
        public abstract byte[] Track4Data { get; }
        public abstract MsrTracks TracksToRead { get; set; }
        public abstract bool TransmitSentinels { get; set; }
        public abstract void ClearInput();
        public abstract void ClearInputProperties();
        public abstract event DataEventHandler DataEvent;
        public abstract event DeviceErrorEventHandler ErrorEvent;
    }
}
