/*
 * Relays the Data, Error, DirectIO and StatusUpdate events of the wrapped inner service to this
 * object's own subscribers and writes a trace record around each delivery. Each public event
 * attaches a private forwarder to the inner service when its first handler arrives and detaches it
 * when its last handler leaves, so one forwarder per event sits on the inner service however many
 * handlers subscribe here. A forwarder takes a call index, logs FireEvent, invokes the private
 * multicast field with the inner service's own sender, then logs EndEvent. A handler or logging
 * exception is recorded with ThrowException and rethrown to whoever raised the event. The private
 * Trace events change the same fields under a lock without touching the inner subscription.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.msr
{
    public abstract partial class CommonMsrTraceService : Msr
    {
        #region DataEventイベントのデリゲート
        /// <summary>
        /// Data イベントハンドラです。<BR></BR>
        /// </summary>
        public override event DataEventHandler DataEvent
        {
            add
            {
                // The null test comes before the += so the forwarder is attached only on the step
                // from no handlers to one; m_objInnerService must already be assigned or this line
                // throws.
                if (m_evtDataEvent == null)
                {
                    m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }
                m_evtDataEvent += value;
            }
            remove
            {
                // Removing first and testing afterwards detaches the forwarder on the step from
                // one handler to none; removing a handler that was never added leaves the field as
                // it was.
                m_evtDataEvent -= value;
                if (m_evtDataEvent == null)
                {
                    // A new delegate instance still removes the forwarder, because delegates with
                    // the same target and method compare equal.
                    m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }

        /// <summary>
        /// Data イベントデリゲートです。<BR></BR>
        /// </summary>
        private event DataEventHandler m_evtDataEvent;

        /// <summary>
        /// Data イベントデリゲートから呼ばれます。<BR></BR>
        /// </summary>
        private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
        {
            // The index is 0 when tracing is off; otherwise one index ties this delivery's
            // FireEvent, EndEvent and any ThrowException record together.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DataEvent", e);

                // Guards against invoking the field after every handler has unsubscribed.
                if (m_evtDataEvent != null)
                    m_evtDataEvent(sender, e);

                // Reached only when every handler returned without throwing.
                m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
            }
            catch (Exception ex)
            {
                // The failure is recorded before it propagates back into the inner service's
                // event-raising code.
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Data イベントのイベント追加／削除サブルーチンです。
        /// </summary>
        private event DataEventHandler TraceDataEvent
        {
            add
            {
                // Adds straight to the field under a lock on this instance, skipping the
                // inner-service attach done by the public accessor.
                lock (this)
                {
                    m_evtDataEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_evtDataEvent -= value;
                }
            }
        }
        #endregion


        #region ErrorEventイベントのデリゲート
        /// <summary>
        /// Error イベントハンドラです。<BR></BR>
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                // Same attach-on-first rule as DataEvent, applied to the inner service's
                // ErrorEvent.
                if (m_evtErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                m_evtErrorEvent += value;
            }
            remove
            {
                // Detaches from the inner ErrorEvent once the last handler is gone.
                m_evtErrorEvent -= value;
                if (m_evtErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        /// <summary>
        /// Error イベントデリゲートです。<BR></BR>
        /// </summary>
        private event DeviceErrorEventHandler m_evtErrorEvent;

        /// <summary>
        /// Error イベントデリゲートから呼ばれます。<BR></BR>
        /// </summary>
        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            // Error delivery is traced with the same FireEvent, handlers, EndEvent sequence as
            // DataEvent, under the name ErrorEvent.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);

                if (m_evtErrorEvent != null)
                    m_evtErrorEvent(sender, e);

                m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Error イベントのイベント追加／削除サブルーチンです。
        /// </summary>
        private event DeviceErrorEventHandler TraceErrorEvent
        {
            add
            {
                lock (this)
                {
                    // Like TraceDataEvent, this changes only the field and leaves the inner
                    // subscription alone.
                    m_evtErrorEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_evtErrorEvent -= value;
                }
            }
        }
        #endregion


        #region DirectIOEventイベントのデリゲート
        /// <summary>
        /// DirectIOイベントハンドラです。<BR></BR>
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // DirectIOEvent follows the same attach-on-first, detach-on-last rule.
                if (m_evtDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                m_evtDirectIOEvent += value;
            }
            remove
            {
                m_evtDirectIOEvent -= value;
                if (m_evtDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// DirectIOイベントデリゲートです。<BR></BR>
        /// </summary>
        private event DirectIOEventHandler m_evtDirectIOEvent;

        /// <summary>
        /// DirectIOイベントデリゲートから呼ばれます。<BR></BR>
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            // DirectIO notifications are traced with the same sequence as DataEvent.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);

                if (m_evtDirectIOEvent != null)
                    m_evtDirectIOEvent(sender, e);

                m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// DirectIOイベントのイベント追加／削除サブルーチンです。
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent
        {
            add
            {
                lock (this)
                {
                    m_evtDirectIOEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_evtDirectIOEvent -= value;
                }
            }
        }
        #endregion


        #region StatusUpdateEventイベントのデリゲート
        /// <summary>
        /// StatusUpdateイベントハンドラです。<BR></BR>
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                // StatusUpdateEvent follows the same attach-on-first, detach-on-last rule.
                if (m_evtStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                m_evtStatusUpdateEvent += value;
            }
            remove
            {
                m_evtStatusUpdateEvent -= value;
                if (m_evtStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        /// <summary>
        /// StatusUpdateイベントデリゲートです。<BR></BR>
        /// </summary>
        private event StatusUpdateEventHandler m_evtStatusUpdateEvent;

        /// <summary>
        /// StatusUpdateイベントデリゲートから呼ばれます。<BR></BR>
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            // Status updates are traced with the same sequence as DataEvent, under the name
            // StatusUpdateEvent.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);

                if (m_evtStatusUpdateEvent != null)
                    m_evtStatusUpdateEvent(sender, e);

                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// StatusUpdateイベントのイベント追加／削除サブルーチンです。
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent
        {
            add
            {
                lock (this)
                {
                    m_evtStatusUpdateEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_evtStatusUpdateEvent -= value;
                }
            }
        }
        #endregion
    }
}
