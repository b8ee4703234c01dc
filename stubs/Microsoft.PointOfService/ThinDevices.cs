// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the device classes the project needs only as
// bases of their *Basic classes (part 053 shims), with the device members the shims override.
using System;
using System.Collections.Generic;

namespace Microsoft.PointOfService
{
    public abstract class Belt : PosCommon
    {
        protected Belt()
        {
        }
    }

    public abstract class BillAcceptor : PosCommon
    {
        protected BillAcceptor()
        {
        }

        public abstract void AdjustCashCounts(IEnumerable<CashCount> cashCounts);

        public abstract CashCounts ReadCashCounts();
    }

    public abstract class Cat : PosCommon
    {
        protected Cat()
        {
        }
    }

    public abstract class CoinAcceptor : PosCommon
    {
        protected CoinAcceptor()
        {
        }

        public abstract void AdjustCashCounts(IEnumerable<CashCount> cashCounts);

        public abstract CashCounts ReadCashCounts();
    }

    public abstract class CoinDispenser : PosCommon
    {
        protected CoinDispenser()
        {
        }

        public abstract void AdjustCashCounts(IEnumerable<CashCount> cashCounts);

        public abstract CashCounts ReadCashCounts();
    }

    public abstract class ElectronicValueRW : PosCommon
    {
        protected ElectronicValueRW()
        {
        }

        public abstract EVRWResult ActivateService(int data, object obj);

        public abstract EVRWResult UpdateKey(int data, object obj);
    }

    public abstract class FiscalPrinter : PosCommon
    {
        protected FiscalPrinter()
        {
        }
    }

    public abstract class Gate : PosCommon
    {
        protected Gate()
        {
        }
    }

    public abstract class HardTotals : PosCommon
    {
        protected HardTotals()
        {
        }

        public abstract int Create(string fileName, int size, bool errorDetection);

        public abstract TotalsFileInfo Find(string fileName);

        public abstract string FindByIndex(int index);

        public abstract byte[] Read(int handle, int offset, int count);
    }

    public abstract class ImageScanner : PosCommon
    {
        protected ImageScanner()
        {
        }
    }

    public abstract class ItemDispenser : PosCommon
    {
        protected ItemDispenser()
        {
        }

        public abstract void DispenseItem(int numItem, int slotNumber);

        public abstract int ReadItemCount(int slotNumber);
    }

    public abstract class Lights : PosCommon
    {
        protected Lights()
        {
        }
    }

    public abstract class PinPad : PosCommon
    {
        protected PinPad()
        {
        }

        public abstract string ComputeMac(string inMsg);

        public abstract void VerifyMac(string message);
    }

    public abstract class PointCardRW : PosCommon
    {
        protected PointCardRW()
        {
        }
    }

    public abstract class PosKeyboard : PosCommon
    {
        protected PosKeyboard()
        {
        }
    }

    public abstract class PosPower : PosCommon
    {
        protected PosPower()
        {
        }
    }

    public abstract class RFIDScanner : PosCommon
    {
        protected RFIDScanner()
        {
        }
    }

    public abstract class ToneIndicator : PosCommon
    {
        protected ToneIndicator()
        {
        }
    }
}
