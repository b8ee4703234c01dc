// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the CashDrawer device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class CashDrawer : PosCommon
    {
        protected CashDrawer()
        {
        }

        public abstract bool CapStatus { get; }
        public abstract bool CapStatusMultiDrawerDetect { get; }
        public abstract bool DrawerOpened { get; }
        public abstract void OpenDrawer();
        public abstract void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay);
    }
}
