// Stand-in for POS for .NET (Microsoft.PointOfService.BasicServiceObjects), not the real product: the
// ElectronicValueRW service object base, keeping the UPOS state rules and event queue in BasicServiceCore.
using System;

namespace Microsoft.PointOfService.BasicServiceObjects
{
    public abstract class ElectronicValueRWBasic : ElectronicValueRW
    {
        private readonly BasicServiceCore m_core;

        protected ElectronicValueRWBasic()
        {
            m_core = new BasicServiceCore(this, Deliver, true);
        }

        protected CommonProperties CommonProperties
        {
            get { return m_core.Properties; }
        }

        // True while another instance in this process holds the claim on the same device.
        protected bool ExternallyClaimed
        {
            get { return m_core.ExternallyClaimed; }
        }

        // Throws Closed, then Claimed/NotClaimed (mustBeClaimed), then Disabled (mustBeEnabled).
        protected void VerifyState(bool mustBeClaimed, bool mustBeEnabled)
        {
            m_core.VerifyState(mustBeClaimed, mustBeEnabled);
        }

        // Queues an event for delivery to the application on the dispatch thread.
        protected void QueueEvent(EventArgs e)
        {
            m_core.QueueEvent(e);
        }

        public override bool CapCompareFirmwareVersion
        {
            get { return CommonProperties.CapCompareFirmwareVersion; }
        }

        public override PowerReporting CapPowerReporting
        {
            get { return CommonProperties.CapPowerReporting; }
        }

        public override bool CapStatisticsReporting
        {
            get { return CommonProperties.CapStatisticsReporting; }
        }

        public override bool CapUpdateFirmware
        {
            get { return CommonProperties.CapUpdateFirmware; }
        }

        public override bool CapUpdateStatistics
        {
            get { return CommonProperties.CapUpdateStatistics; }
        }

        public override string CheckHealthText
        {
            get { return CommonProperties.CheckHealthText; }
        }

        public override bool Claimed
        {
            get { return CommonProperties.Claimed; }
        }

        public override string DeviceDescription
        {
            get { return CommonProperties.DeviceDescription; }
        }

        public override string DeviceName
        {
            get { return CommonProperties.DeviceName; }
        }

        public override PowerState PowerState
        {
            get { return CommonProperties.PowerState; }
        }

        public override string ServiceObjectDescription
        {
            get { return CommonProperties.ServiceObjectDescription; }
        }

        public override Version ServiceObjectVersion
        {
            get { return CommonProperties.ServiceObjectVersion; }
        }

        public override ControlState State
        {
            get { return CommonProperties.State; }
        }

        public override bool DeviceEnabled
        {
            get { return CommonProperties.DeviceEnabled; }
            set { m_core.SetDeviceEnabled(value); }
        }

        public override bool FreezeEvents
        {
            get { return CommonProperties.FreezeEvents; }
            set { m_core.SetFreezeEvents(value); }
        }

        public override PowerNotification PowerNotify
        {
            get { return CommonProperties.PowerNotify; }
            set { m_core.SetPowerNotify(value); }
        }

        public override void Open()
        {
            m_core.Open();
        }

        public override void Close()
        {
            m_core.Close();
        }

        public override void Claim(int timeout)
        {
            m_core.Claim(timeout);
        }

        public override void Release()
        {
            m_core.Release();
        }

        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        // Checks state and capability only; a service object that compares firmware overrides it and
        // stores a CompareFirmwareResult value in result.
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            VerifyState(true, true);
            if (!CapCompareFirmwareVersion)
            {
                throw new PosControlException("The device does not support CompareFirmwareVersion.", ErrorCode.Illegal);
            }
        }

        public override void UpdateFirmware(string firmwareFileName)
        {
            VerifyState(true, true);
            throw new PosControlException("The service object does not support UpdateFirmware.", ErrorCode.Illegal);
        }

        public override event DirectIOEventHandler DirectIOEvent
        {
            add { m_core.DirectIOHandlers += value; }
            remove { m_core.DirectIOHandlers -= value; }
        }

        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add { m_core.StatusUpdateHandlers += value; }
            remove { m_core.StatusUpdateHandlers -= value; }
        }

        // Called on the dispatch thread just before the event reaches the application.
        protected virtual void PreFireEvent(DataEventArgs e)
        {
        }

        protected virtual void PreFireEvent(DeviceErrorEventArgs e)
        {
        }

        protected virtual void PreFireEvent(DirectIOEventArgs e)
        {
        }

        protected virtual void PreFireEvent(OutputCompleteEventArgs e)
        {
        }

        protected virtual void PreFireEvent(StatusUpdateEventArgs e)
        {
        }

        private void Deliver(EventArgs e)
        {
            if (e is DataEventArgs)
            {
                PreFireEvent((DataEventArgs)e);
                DataEventHandler handlers = m_core.DataHandlers;
                if (handlers != null)
                {
                    handlers(this, (DataEventArgs)e);
                }
            }
            else if (e is DeviceErrorEventArgs)
            {
                PreFireEvent((DeviceErrorEventArgs)e);
                DeviceErrorEventHandler handlers = m_core.ErrorHandlers;
                if (handlers != null)
                {
                    handlers(this, (DeviceErrorEventArgs)e);
                }
            }
            else if (e is DirectIOEventArgs)
            {
                PreFireEvent((DirectIOEventArgs)e);
                DirectIOEventHandler handlers = m_core.DirectIOHandlers;
                if (handlers != null)
                {
                    handlers(this, (DirectIOEventArgs)e);
                }
            }
            else if (e is OutputCompleteEventArgs)
            {
                PreFireEvent((OutputCompleteEventArgs)e);
                OutputCompleteEventHandler handlers = m_core.OutputCompleteHandlers;
                if (handlers != null)
                {
                    handlers(this, (OutputCompleteEventArgs)e);
                }
            }
            else if (e is StatusUpdateEventArgs)
            {
                PreFireEvent((StatusUpdateEventArgs)e);
                StatusUpdateEventHandler handlers = m_core.StatusUpdateHandlers;
                if (handlers != null)
                {
                    handlers(this, (StatusUpdateEventArgs)e);
                }
            }
        }
    }
}
