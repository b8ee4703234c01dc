// Stand-in for POS for .NET (Microsoft.PointOfService.BasicServiceObjects), not the real product: the state
// rules and the event queue every *Basic class shares (Open, Claim, DeviceEnabled, VerifyState, QueueEvent).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Microsoft.PointOfService.BasicServiceObjects
{
    internal sealed class BasicServiceCore
    {
        // Exclusive claims held in this process: device key -> the instance holding it.
        private static readonly Dictionary<string, BasicServiceCore> s_claims = new Dictionary<string, BasicServiceCore>();
        private static readonly object s_claimLock = new object();

        private readonly PosCommon m_owner;
        private readonly Action<EventArgs> m_deliver;
        private readonly bool m_exclusive;
        private readonly LinkedList<EventArgs> m_queue = new LinkedList<EventArgs>();
        private readonly object m_lock = new object();
        // The current dispatch thread; a thread that is no longer this one stops.
        private Thread m_thread;
        private string m_claimKey;
        private bool m_dataEventEnabled;
        private bool m_autoDisable;

        internal readonly CommonProperties Properties = new CommonProperties();

        internal DataEventHandler DataHandlers;
        internal DeviceErrorEventHandler ErrorHandlers;
        internal DirectIOEventHandler DirectIOHandlers;
        internal OutputCompleteEventHandler OutputCompleteHandlers;
        internal StatusUpdateEventHandler StatusUpdateHandlers;

        internal BasicServiceCore(PosCommon owner, Action<EventArgs> deliver, bool exclusive)
        {
            m_owner = owner;
            m_deliver = deliver;
            m_exclusive = exclusive;
        }

        internal void Open()
        {
            lock (m_lock)
            {
                if (Properties.State != ControlState.Closed)
                {
                    throw new PosControlException("The device is already open.", ErrorCode.Illegal);
                }
                Properties.State = ControlState.Idle;
                m_thread = new Thread(DispatchLoop);
                m_thread.IsBackground = true;
                m_thread.Name = "PosEventDispatch";
                m_thread.Start();
            }
        }

        // The dispatch thread is told to stop, not waited for: an application handler running on it may
        // be waiting for the caller of Close.
        internal void Close()
        {
            lock (m_lock)
            {
                VerifyOpen();
                Properties.DeviceEnabled = false;
                ReleaseClaim();
                m_queue.Clear();
                m_dataEventEnabled = false;
                Properties.FreezeEvents = false;
                Properties.State = ControlState.Closed;
                m_thread = null;
                Monitor.PulseAll(m_lock);
            }
        }

        internal bool ExternallyClaimed
        {
            get
            {
                lock (s_claimLock)
                {
                    BasicServiceCore holder;
                    return s_claims.TryGetValue(ClaimKey(), out holder) && holder != this;
                }
            }
        }

        internal void Claim(int timeout)
        {
            VerifyOpen();
            if (timeout < -1)
            {
                throw new PosControlException("An invalid timeout was specified.", ErrorCode.Illegal);
            }
            if (Properties.Claimed)
            {
                return;
            }
            string key = ClaimKey();
            DateTime deadline = DateTime.Now.AddMilliseconds(timeout < 0 ? 0 : timeout);
            lock (s_claimLock)
            {
                BasicServiceCore holder;
                while (s_claims.TryGetValue(key, out holder) && holder != this)
                {
                    if (timeout == -1)
                    {
                        Monitor.Wait(s_claimLock);
                        continue;
                    }
                    int remaining = (int)(deadline - DateTime.Now).TotalMilliseconds;
                    if (remaining <= 0)
                    {
                        throw new PosControlException("The device is claimed by another instance.", ErrorCode.Timeout);
                    }
                    Monitor.Wait(s_claimLock, remaining);
                }
                s_claims[key] = this;
                m_claimKey = key;
                Properties.Claimed = true;
            }
        }

        internal void Release()
        {
            VerifyOpen();
            if (!Properties.Claimed)
            {
                throw new PosControlException("The device is not claimed.", ErrorCode.Illegal);
            }
            if (m_exclusive)
            {
                Properties.DeviceEnabled = false;
            }
            ReleaseClaim();
        }

        private void ReleaseClaim()
        {
            lock (s_claimLock)
            {
                if (m_claimKey != null)
                {
                    s_claims.Remove(m_claimKey);
                }
                m_claimKey = null;
                Properties.Claimed = false;
                Monitor.PulseAll(s_claimLock);
            }
        }

        // One device for the claim: the same service object class on the same device path.
        private string ClaimKey()
        {
            return m_claimKey ?? (m_owner.GetType().FullName + "|" + m_owner.DevicePath);
        }

        internal void SetDeviceEnabled(bool value)
        {
            VerifyOpen();
            if (m_exclusive && !Properties.Claimed)
            {
                ThrowNotClaimed();
            }
            lock (m_lock)
            {
                Properties.DeviceEnabled = value;
                Monitor.PulseAll(m_lock);
            }
        }

        internal void SetFreezeEvents(bool value)
        {
            VerifyOpen();
            lock (m_lock)
            {
                Properties.FreezeEvents = value;
                Monitor.PulseAll(m_lock);
            }
        }

        internal void SetPowerNotify(PowerNotification value)
        {
            VerifyOpen();
            if (Properties.DeviceEnabled || (value == PowerNotification.Enabled && Properties.CapPowerReporting == PowerReporting.None))
            {
                throw new PosControlException("PowerNotify cannot be set now.", ErrorCode.Illegal);
            }
            Properties.PowerNotify = value;
        }

        internal bool DataEventEnabled
        {
            get { return m_dataEventEnabled; }
            set
            {
                VerifyOpen();
                lock (m_lock)
                {
                    m_dataEventEnabled = value;
                    Monitor.PulseAll(m_lock);
                }
            }
        }

        internal bool AutoDisable
        {
            get { return m_autoDisable; }
            set
            {
                VerifyOpen();
                m_autoDisable = value;
            }
        }

        internal int DataCount
        {
            get
            {
                lock (m_lock)
                {
                    int count = 0;
                    foreach (EventArgs e in m_queue)
                    {
                        if (e is DataEventArgs)
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }
        }

        internal void VerifyState(bool mustBeClaimed, bool mustBeEnabled)
        {
            VerifyOpen();
            if (mustBeClaimed && !Properties.Claimed)
            {
                ThrowNotClaimed();
            }
            if (mustBeEnabled && !Properties.DeviceEnabled)
            {
                throw new PosControlException("The device is not enabled.", ErrorCode.Disabled);
            }
        }

        private void VerifyOpen()
        {
            if (Properties.State == ControlState.Closed)
            {
                throw new PosControlException("The device is closed.", ErrorCode.Closed);
            }
        }

        private void ThrowNotClaimed()
        {
            if (ExternallyClaimed)
            {
                throw new PosControlException("The device is claimed by another instance.", ErrorCode.Claimed);
            }
            throw new PosControlException("The device is not claimed.", ErrorCode.NotClaimed);
        }

        internal void QueueEvent(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            lock (m_lock)
            {
                m_queue.AddLast(e);
                if (e is DataEventArgs && m_autoDisable)
                {
                    Properties.DeviceEnabled = false;
                }
                Monitor.PulseAll(m_lock);
            }
        }

        internal void ClearInput()
        {
            RemoveQueued(e => e is DataEventArgs || IsInputError(e));
        }

        internal void ClearOutput()
        {
            RemoveQueued(e => e is OutputCompleteEventArgs || (e is DeviceErrorEventArgs && !IsInputError(e)));
        }

        private void RemoveQueued(Predicate<EventArgs> match)
        {
            lock (m_lock)
            {
                LinkedListNode<EventArgs> node = m_queue.First;
                while (node != null)
                {
                    LinkedListNode<EventArgs> next = node.Next;
                    if (match(node.Value))
                    {
                        m_queue.Remove(node);
                    }
                    node = next;
                }
            }
        }

        private static bool IsInputError(EventArgs e)
        {
            DeviceErrorEventArgs error = e as DeviceErrorEventArgs;
            return error != null && (error.ErrorLocus == ErrorLocus.Input || error.ErrorLocus == ErrorLocus.InputData);
        }

        // Data events and input errors wait for DataEventEnabled; nothing is delivered while FreezeEvents.
        private EventArgs TakeDeliverable()
        {
            if (Properties.FreezeEvents)
            {
                return null;
            }
            for (LinkedListNode<EventArgs> node = m_queue.First; node != null; node = node.Next)
            {
                EventArgs e = node.Value;
                if ((e is DataEventArgs || IsInputError(e)) && !m_dataEventEnabled)
                {
                    continue;
                }
                m_queue.Remove(node);
                if (e is DataEventArgs)
                {
                    m_dataEventEnabled = false;
                }
                return e;
            }
            return null;
        }

        private void DispatchLoop()
        {
            while (true)
            {
                EventArgs e = null;
                lock (m_lock)
                {
                    while (m_thread == Thread.CurrentThread)
                    {
                        e = TakeDeliverable();
                        if (e != null)
                        {
                            break;
                        }
                        Monitor.Wait(m_lock);
                    }
                    if (m_thread != Thread.CurrentThread)
                    {
                        return;
                    }
                }
                try
                {
                    m_deliver(e);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Event handler failed: " + ex);
                }
                DeviceErrorEventArgs error = e as DeviceErrorEventArgs;
                if (error != null && error.ErrorResponse == ErrorResponse.Clear && IsInputError(error))
                {
                    ClearInput();
                }
            }
        }
    }
}
