// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the Keylock device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class Keylock : PosCommon
    {
        protected Keylock()
        {
        }

        public abstract KeylockType CapKeylockType { get; }
        public abstract byte[] ElectronicKeyValue { get; }
        public abstract int KeyPosition { get; }
        public abstract int PositionCount { get; }
        public abstract void WaitForKeylockChange(int keyPosition, int timeout);
    }
}
