/*
 * Wraps another ElectronicJournal service object and forwards each property, method and event it
 * overrides to that object, reporting every crossing to a CommonTraceServiceHelper. Each member
 * takes a call index from a counter shared by all instances, reports the call and its arguments,
 * delegates to m_objInnerService, reports the result, and on an exception reports it under the
 * same index and rethrows it. Open reads the trace settings from configuration, hands device
 * identity to the helper and starts tracing before forwarding. Close ends tracing once the inner
 * close has succeeded. Events are relayed through private events, so the inner service holds this
 * object's handler only while the wrapper itself has listeners.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.ej
{
    /// <summary>
    /// Abstract base for the traced ElectronicJournal wrapper. A subclass supplies the wrapped
    /// service through m_objInnerService and may set m_strDeviceName. Every override here follows
    /// one sequence: index, report the call, forward it, report the result, and report and rethrow
    /// on failure.
    /// </summary>
    public abstract class CommonElectronicJournalTraceService : ElectronicJournal
    {
        /// <summary>
        /// Service object that every member forwards to. Nothing in this class assigns it, so a
        /// subclass has to set it before any member runs. While it is null, each forwarding member
        /// throws NullReferenceException, which the catch blocks report to the helper and rethrow.
        /// </summary>
        protected ElectronicJournal m_objInnerService;
        /// <summary>
        /// Receives every trace report from this object. It is created in the constructor, so it
        /// exists even for members called before Open; Open only configures and starts it.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// Category handed to the helper in Open. The constructor fixes it to the ElectronicJournal
        /// device class for every subclass.
        /// </summary>
        protected string m_strDeviceCategory;
        /// <summary>
        /// Device name handed to the helper in Open. This class never assigns it, so unless a
        /// subclass does, Open passes null.
        /// </summary>
        protected string m_strDeviceName;

        // Call Index
        protected static long g_lCallIndex;

        /// <summary>
        /// Lock that guards g_lCallIndex. Both fields are static, so every instance of this class
        /// and of its subclasses draws from one sequence. If device A takes 1 and device B then
        /// takes 2, A's next traced call gets 3.
        /// </summary>
        protected static object g_objCountLock;
        //排他用オブジェクトの初期化
        static CommonElectronicJournalTraceService() 
       { 
              // The runtime runs a static constructor once, before the first instance is created
              // or any static member is used. That guarantees the lock is never null when
              // GetCallIndexCount enters it.
              g_objCountLock = new object(); 
       }

        /// <summary>
        /// Advances the shared counter and returns the new value. Starting from the default 0, the
        /// first call returns 1, the next returns 2, and so on. The increment and the read happen
        /// under one lock, so two threads calling at the same moment always get different numbers.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            //排他処理
            lock (g_objCountLock)
            {
                // The read has to stay inside the lock. Reading after the lock is released could
                // return a value that another thread had already advanced, and two calls would
                // then share an index.
                g_lCallIndex++;
                return g_lCallIndex;
            }
        } //GetCallIndexCount()

        //Constructor

        public CommonElectronicJournalTraceService()
        {
            // Creating the helper here, rather than in Open, means property reads made before Open
            // still have a non-null helper to ask about trace mode.
            m_objHelper = new CommonTraceServiceHelper();
            // Only the category is fixed by this class. The device name field is left for
            // subclasses.
            m_strDeviceCategory = "ElectronicJournal";
        }

        //Destructor

        ~CommonElectronicJournalTraceService()
        {
            // The finalizer only drops the two references. It does not call EndTrace, so tracing
            // is ended only by a successful Close or by a failed Open.
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Produces the index that a member passes to each of its helper calls, tying the entry,
        /// the result and any exception together. When the helper is not in trace mode, it returns
        /// 0 and leaves the shared counter alone, so numbers are used up only while tracing.
        /// Example: with tracing on, three calls get 1, 2 and 3; calls made while it is off all get
        /// 0, and the next traced call continues with 4.
        /// </summary>
        protected  long GetCallIndex()
        {
            // 0 marks a call made while tracing is off. A traced call never gets 0, because the
            // counter is incremented before it is read.
            long lCallIndex = 0;

            if(m_objHelper.IsTraceMode())
                lCallIndex = GetCallIndexCount();

            return lCallIndex;
        }

        #region PosCommon
        /// <summary>
        /// Property getters below share one pattern: take an index, report the read by property
        /// name, read the inner value, report it with ReturnFunction, then return it. If the inner
        /// read or a helper call throws, the catch reports the exception under the same index and
        /// rethrows the same object. The caller therefore sees the inner exception type unchanged.
        /// </summary>
        public override bool CapCompareFirmwareVersion 
        {
            get 
            {
                  // Taken before the try, so the catch block can report a failure under the same
                  // index as the call entry.
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            // Reported before the inner read. If the read throws, the trace holds
                            // an entry for this call followed by the exception under the same
                            // index.
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapCompareFirmwareVersion");

                            // This value comes from the inner service on every read. The wrapper
                            // caches nothing, so repeated reads can differ if the inner service
                            // changes.
                            bool bboolIn = m_objInnerService.CapCompareFirmwareVersion;

                            // This getter hands the helper the text form of the bool ("True" or
                            // "False"), while the caller still gets the bool itself. Most other
                            // boolean getters here pass the bool boxed instead.
                            string strboolIn = bboolIn.ToString();

                            // The true flag says a return value comes with this report. Setters
                            // and void methods pass false with null instead.
                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapCompareFirmwareVersion",
                                                       true,
                                                       strboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          // The exception is reported before it is rethrown, so it appears in the
                          // trace even if the caller later catches and ignores it.
                          m_objHelper.ThrowException(lCallIndex, e);
                          // The same exception object goes back to the caller, so its type and
                          // message are those raised by the inner service or the helper.
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Returns the inner PowerReporting enum. The helper receives it boxed as an object, not
        /// converted to text.
        /// </summary>
        public override Microsoft.PointOfService.PowerReporting CapPowerReporting 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapPowerReporting");

                            Microsoft.PointOfService.PowerReporting objvalue = m_objInnerService.CapPowerReporting;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapPowerReporting",
                                                       true,
                                                       objvalue);
                
                          return objvalue;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Unlike CapCompareFirmwareVersion, this passes the bool to the helper boxed rather than
        /// as a string.
        /// </summary>
        public override bool CapStatisticsReporting 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapStatisticsReporting");

                            bool bboolIn = m_objInnerService.CapStatisticsReporting;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapStatisticsReporting",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Another getter that gives the helper the string form of the bool. The helper therefore
        /// receives string values from this getter and bool values from neighbouring ones for the
        /// same kind of property.
        /// </summary>
        public override bool CapUpdateFirmware 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapUpdateFirmware");

                            bool bboolIn = m_objInnerService.CapUpdateFirmware;

                            // bool.ToString yields "True" or "False" with a capital letter. That
                            // text, not the bool, is what ReturnFunction gets here.
                            string strboolIn = bboolIn.ToString();

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapUpdateFirmware",
                                                       true,
                                                       strboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The bool is passed to the helper as is. The returned value and the reported value are
        /// the same object.
        /// </summary>
        public override bool CapUpdateStatistics 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapUpdateStatistics");

                            bool bboolIn = m_objInnerService.CapUpdateStatistics;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapUpdateStatistics",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The text is reported and returned exactly as received. A null from the inner service
        /// passes through to both the helper and the caller with no substitution.
        /// </summary>
        public override string CheckHealthText 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CheckHealthText");

                            string strIn = m_objInnerService.CheckHealthText;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CheckHealthText",
                                                       true,
                                                       strIn);
                
                          return strIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The wrapper keeps no claim state of its own. The answer is whatever Claim and Release
        /// last left in the inner service.
        /// </summary>
        public override bool Claimed 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "Claimed");

                            bool bboolIn = m_objInnerService.Claimed;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "Claimed",
                                                       true,
                                                       bboolIn);
                            return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The description comes from the wrapped device, not from the wrapper.
        /// </summary>
        public override string DeviceDescription 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "DeviceDescription");

                            string strIn = m_objInnerService.DeviceDescription;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "DeviceDescription",
                                                       true,
                                                       strIn);
                
                          return strIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Both read and write go straight through. No copy of the flag is kept here, so every get
        /// asks the inner service.
        /// </summary>
        public override bool DeviceEnabled 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "DeviceEnabled");

                            bool bboolIn = m_objInnerService.DeviceEnabled;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "DeviceEnabled",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // Setter pattern: CallSetProperty reports the new value before it is applied, then
            // ReturnFunction closes the call with false and null because a setter returns nothing.
            // If the inner setter rejects the value, the trace shows the attempted value followed
            // by the exception.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "DeviceEnabled",
                                                        value);

                            // The value reaches the inner service only after the report. If
                            // CallSetProperty itself throws, the value is never applied and the
                            // caller gets the helper's exception.
                            m_objInnerService.DeviceEnabled = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "DeviceEnabled",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Returns the inner service's DeviceName. The m_strDeviceName field given to the helper in
        /// Open is not consulted here.
        /// </summary>
        public override string DeviceName 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "DeviceName");

                            string strIn = m_objInnerService.DeviceName;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "DeviceName",
                                                       true,
                                                       strIn);
                
                          return strIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Reads the inner service's frozen flag. The relay handlers further down do no freezing of
        /// their own.
        /// </summary>
        public override bool FreezeEvents 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "FreezeEvents");

                            bool bboolIn = m_objInnerService.FreezeEvents;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "FreezeEvents",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // Freezing is left to the inner service. The relay handlers trace whatever it raises,
            // whenever it raises it.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "FreezeEvents",
                                                        value);

                            m_objInnerService.FreezeEvents = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "FreezeEvents",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// PowerNotification enum from the inner service, boxed for the helper.
        /// </summary>
        public override Microsoft.PointOfService.PowerNotification PowerNotify 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();
                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "PowerNotify");

                            Microsoft.PointOfService.PowerNotification bnoteIn = m_objInnerService.PowerNotify;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "PowerNotify",
                                                       true,
                                                       bnoteIn);
                
                          return bnoteIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // The requested notification mode is reported before it is applied. A rejection by the
            // inner service therefore leaves the attempted mode in the trace.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "PowerNotify",
                                                        value);

                            m_objInnerService.PowerNotify = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "PowerNotify",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Read-only. The PowerState enum is reported boxed and returned unchanged.
        /// </summary>
        public override Microsoft.PointOfService.PowerState PowerState 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "PowerState");

                            Microsoft.PointOfService.PowerState bstateIn = m_objInnerService.PowerState;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "PowerState",
                                                       true,
                                                       bstateIn);
                
                          return bstateIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Describes the inner service object, since the value is read straight from it.
        /// </summary>
        public override string ServiceObjectDescription 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "ServiceObjectDescription");

                            string strIn = m_objInnerService.ServiceObjectDescription;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "ServiceObjectDescription",
                                                       true,
                                                       strIn);
                
                          return strIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The Version reference from the inner service is both reported and returned. A null
        /// version passes through as is.
        /// </summary>
        public override System.Version ServiceObjectVersion 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "ServiceObjectVersion");

                            System.Version objVersion = m_objInnerService.ServiceObjectVersion;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "ServiceObjectVersion",
                                                       true,
                                                       objVersion);
                
                          return objVersion;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// ControlState reflects the inner service's lifecycle. The wrapper does not track Open or
        /// Close itself.
        /// </summary>
        public override Microsoft.PointOfService.ControlState State 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "State");

                            Microsoft.PointOfService.ControlState stateIn = m_objInnerService.State;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "State",
                                                       true,
                                                       stateIn);
                
                          return stateIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Relay pattern used for every event. Application handlers are kept on a private event,
        /// and this object's relay method is attached to the inner service only while that private
        /// event has subscribers. The first add attaches the relay and later adds only join the
        /// private list. The remove that empties the list detaches the relay, so one relay serves
        /// all listeners.
        /// </summary>
        public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // Checked before the new handler is added, so the relay is attached on the first
                // subscription only.
                if(TraceDirectIOEvent == null)
                    m_objInnerService.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler(m_objInnerService_DirectIOEvent);

                // The application handler joins the private list only. The inner service never
                // holds it directly, which is what lets every raise pass through the tracing
                // relay.
                TraceDirectIOEvent += value;
            }
            remove 
            {
                // Removed first, so the null check below sees the list as it is after this
                // removal.
                TraceDirectIOEvent -= value;

                // Detaching with a freshly built delegate works because two delegates compare
                // equal when they point at the same target object and method.
                if(TraceDirectIOEvent == null)
                    m_objInnerService.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(m_objInnerService_DirectIOEvent);
            }
        }
        /// <summary>
        /// Holds the application's DirectIO handlers. It is invoked only from the relay method
        /// below.
        /// </summary>
        private event Microsoft.PointOfService.DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// Runs when the inner service raises DirectIOEvent. It reports the event, calls the
        /// application handlers with the original sender and arguments, then reports the end, all
        /// under one index. Calls that handlers make back into this object take later indices, so
        /// they appear between this event's start and end entries.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, Microsoft.PointOfService.DirectIOEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // Reported before any application handler runs, so the event entry comes first
                // even if a handler throws.
                m_objHelper.FireEvent(lCallIndex,
                                        "DirectIOEvent",
                                        e);

            // Checked again because the list can become empty between attaching the relay and
            // delivery, for example when another thread removes the last handler.
            if(TraceDirectIOEvent != null)
                TraceDirectIOEvent(sender, e);

            // EndEvent receives the same argument object the handlers received, so any field a
            // handler changed is visible there. This line is not reached if a handler throws.
            m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch( Exception e2 )
            {
                // A handler's exception is reported and then propagates back to the inner service
                // that raised the event.
                m_objHelper.ThrowException(lCallIndex, e2);
                throw e2;
            }
        }
        /// <summary>
        /// Same relay scheme as DirectIOEvent. Its own private event and relay method let each
        /// event type be attached and detached independently.
        /// </summary>
        public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                // Attaches the status relay on the first listener only.
                if(TraceStatusUpdateEvent == null)
                    m_objInnerService.StatusUpdateEvent += new Microsoft.PointOfService.StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);

                TraceStatusUpdateEvent += value;
            }
            remove 
            {
                // The list is shrunk before the emptiness test, so removing the last listener
                // detaches the relay in the same call.
                TraceStatusUpdateEvent -= value;

                if(TraceStatusUpdateEvent == null)
                    m_objInnerService.StatusUpdateEvent -= new Microsoft.PointOfService.StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
            }
        }
        private event Microsoft.PointOfService.StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// Status updates from the inner service pass through here. Handlers receive the sender
        /// that the inner service supplied, not this wrapper.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, Microsoft.PointOfService.StatusUpdateEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex,
                                        "StatusUpdateEvent",
                                        e);

            // Skipped when no listeners remain, but the start and end of the event are still
            // reported.
            if(TraceStatusUpdateEvent != null)
                TraceStatusUpdateEvent(sender, e);

            m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch( Exception e2 )
            {
                m_objHelper.ThrowException(lCallIndex, e2);
                throw e2;
            }
        }
        /// <summary>
        /// Method pattern: the arguments are packed into an object array and reported with
        /// CallMethod, then the inner method is called. Its result, if any, is reported with
        /// ReturnFunction and returned. Here the HealthCheckLevel enum is boxed into a one-element
        /// array and the health text comes back as a string.
        /// </summary>
        public override String CheckHealth(Microsoft.PointOfService.HealthCheckLevel level)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // Reported before the check runs, so a check that throws still leaves an entry
                // naming the level requested.
                m_objHelper.CallMethod(lCallIndex,
                                      "CheckHealth",
                                      new object[] {level});

                // The inner service performs the check. The wrapper adds only the reports around
                // it.
                string strRet = m_objInnerService.CheckHealth(level);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "CheckHealth",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The timeout goes to the inner Claim unchanged. How negative or zero values are treated
        /// is up to the inner service.
        /// </summary>
        public override void Claim(int timeout)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // The timeout is boxed into the argument array so the helper sees the value as
                // requested, even if the claim then fails.
                m_objHelper.CallMethod(lCallIndex,
                                      "Claim",
                                      new object[] {timeout});

                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "Claim",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Closes the inner service, then ends tracing. EndTrace runs only after both the inner
        /// Close and its result report succeed. If Close throws, the exception is reported and
        /// tracing stays started.
        /// </summary>
        public override void Close()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // Null stands for an empty argument list; the no-argument methods here report that
                // way.
                m_objHelper.CallMethod(lCallIndex,
                                      "Close",
                                      null);

                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "Close",
                                           false,
                                           null);

                // This must come after ReturnFunction, so the close result is recorded before the
                // trace ends.
                m_objHelper.EndTrace();
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Finishes with CallEndMethod instead of ReturnFunction. The file name and the
        /// CompareFirmwareResult go together in one array, argument first and result second.
        /// </summary>
        public override Microsoft.PointOfService.CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "CompareFirmwareVersion",
                                      new object[] {firmwareFileName});

                Microsoft.PointOfService.CompareFirmwareResult resultCompareFirmware = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // The result travels inside the array rather than through a return-value flag, so
                // the helper receives both the input and the outcome in one report.
                m_objHelper.CallEndMethod(lCallIndex,
                                           "CompareFirmwareVersion",
                                           new object[] {firmwareFileName, resultCompareFirmware});
                return resultCompareFirmware;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Command, data and obj are boxed into the argument array in that order. The DirectIOData
        /// returned by the inner service is reported and handed back as is.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, Object obj)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "DirectIO",
                                      new object[] {command, data, obj});

                // The inner service interprets the command. The wrapper neither checks nor alters
                // the three values.
                Microsoft.PointOfService.DirectIOData objectRet = m_objInnerService.DirectIO(command, data, obj);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "DirectIO",
                                           true,
                                           objectRet);
                return objectRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Sets up tracing and then forwards Open. Trace settings come from three configuration
        /// properties and take effect only if all three are present and parse; otherwise tracing
        /// stays disabled. The helper receives device identity and then StartTrace before the index
        /// for Open is taken. A failed inner Open ends the trace again before the exception reaches
        /// the caller.
        /// </summary>
        public override void Open()
        {
            // Location of the trace output. It is passed to StartTrace even when tracing ends up
            // disabled, and it may be null there.
            string strXmlFileName = GetConfigurationProperty("mivolix.trace.file");
            // Maximum trace size, read as a count of kilobytes and converted to bytes below.
            string strXmlFileSize = GetConfigurationProperty("mivolix.trace.max.size");
            // Enable flag as text, parsed with bool.Parse below.
            string strFlag        = GetConfigurationProperty("mivolix.tracing");
            // Defaults used when a property is missing: size 0 and tracing off.
            int    iFileSize = 0;
            bool   fEnable = false;
            
            // All three properties must be present. If any is null, parsing is skipped and
            // StartTrace gets false and 0.
            if(strXmlFileName != null && strXmlFileSize != null && strFlag != null)
            {
                // Parsing is wrapped so that malformed settings disable tracing instead of making
                // Open fail.
                try{
                    // Kilobytes to bytes: a setting of "512" gives 512 * 1024 = 524288. int.Parse
                    // throws on text such as "1MB", which lands in the catch below.
                    iFileSize = int.Parse(strXmlFileSize) * 1024; // byte
                    // bool.Parse accepts "true" or "false" in any letter case, ignoring
                    // surrounding spaces. Other text, such as "1" or "yes", throws and lands in
                    // the catch.
                    fEnable = bool.Parse(strFlag);
                }
                catch{
                    // Only the flag is reset. If the size parsed but the flag did not, iFileSize
                    // keeps its value: size "10" with flag "yes" leaves 10240 with tracing off.
                    fEnable = false;
                }
            }
            
            string strLogicalName = null;

            // LogicalName from configuration identifies this device to the helper. It may be null
            // and is passed on as is.
            strLogicalName = GetConfigurationProperty("LogicalName");

            // Device identity goes to the helper before StartTrace. m_strDeviceName is whatever a
            // subclass set, or null.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName,strLogicalName);
            // Called even when fEnable is false, so the helper always receives the outcome of
            // reading the configuration.
            m_objHelper.StartTrace(fEnable, strXmlFileName, iFileSize);

            // Taken only after StartTrace, so whether Open gets a real index or 0 depends on the
            // helper's state once the settings are applied.
            long lCallIndex = GetCallIndex();
            
            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                        "Open",
                                        null);
                // The inner service is opened only after tracing is set up, so its Open call is
                // itself reported.
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "Open",
                                           false,
                                           null);
            }
            catch(Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                // On a failed open, the exception is reported first and the trace is ended
                // afterwards, so the failure is the last entry. The caller then gets the original
                // exception.
                m_objHelper.EndTrace();
                throw e;
            }
        }
        /// <summary>
        /// Releases the inner service's claim. Claimed then reports whatever the inner service
        /// holds afterwards.
        /// </summary>
        public override void Release()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "Release",
                                      null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "Release",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The single statistic name is boxed into the argument array. A null name is passed
        /// through to the inner service.
        /// </summary>
        public override void ResetStatistic(String statistic)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ResetStatistic",
                                      new object[] {statistic});

                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ResetStatistic",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The string array becomes one element of the argument array, so the helper receives it
        /// nested rather than spread into separate arguments.
        /// </summary>
        public override void ResetStatistics(String[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ResetStatistics",
                                      new object[] {statistics});

                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ResetStatistics",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// This overload takes StatisticCategories but is reported under the same name as the other
        /// ResetStatistics overloads. Only the argument type tells them apart in the trace.
        /// </summary>
        public override void ResetStatistics(Microsoft.PointOfService.StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ResetStatistics",
                                      new object[] {statistics});

                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ResetStatistics",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The no-argument overload reports null for its arguments, matching Close and Release.
        /// </summary>
        public override void ResetStatistics()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ResetStatistics",
                                      null);

                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ResetStatistics",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The name is reported before the lookup, and the inner service's text answer is reported
        /// and returned unchanged.
        /// </summary>
        public override String RetrieveStatistic(String statistic)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveStatistic",
                                      new object[] {statistic});

                string strRet = m_objInnerService.RetrieveStatistic(statistic);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveStatistic",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// As in ResetStatistics, the requested names arrive nested as a single array element. The
        /// inner service's combined text is returned as is.
        /// </summary>
        public override String RetrieveStatistics(String[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveStatistics",
                                      new object[] {statistics});

                string strRet = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveStatistics",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The category enum is boxed for the report. The returned string comes directly from the
        /// inner service.
        /// </summary>
        public override String RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveStatistics",
                                      new object[] {statistics});

                string strRet = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveStatistics",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// No arguments are reported, and the full statistics text from the inner service is
        /// reported and returned.
        /// </summary>
        public override String RetrieveStatistics()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveStatistics",
                                      null);

                String strRet = m_objInnerService.RetrieveStatistics();

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveStatistics",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Like CompareFirmwareVersion, this finishes with CallEndMethod, here carrying only the
        /// file name since there is no result.
        /// </summary>
        public override void UpdateFirmware(String firmwareFileName)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "UpdateFirmware",
                                      new object[] {firmwareFileName});

                // The update runs in the inner service. If it throws, CallEndMethod is skipped and
                // only the exception follows the call entry.
                m_objInnerService.UpdateFirmware(firmwareFileName);
                m_objHelper.CallEndMethod(lCallIndex,
                                           "UpdateFirmware",
                                           new object[] {firmwareFileName});
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The category and the value are boxed into the array in parameter order. The value is
        /// reported as the object the caller passed.
        /// </summary>
        public override void UpdateStatistics(Microsoft.PointOfService.StatisticCategories statistics,
                                              Object value)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "UpdateStatistics",
                                      new object[] {statistics, value});

                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "UpdateStatistics",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The Statistic array is nested as one element, as with the string-array overloads.
        /// </summary>
        public override void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "UpdateStatistics",
                                      new object[] {statistics});

                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "UpdateStatistics",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Name first, then value, in the reported array. The inner service decides what an unknown
        /// name does.
        /// </summary>
        public override void UpdateStatistic(String name,
                                             Object value)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "UpdateStatistic",
                                      new object[] {name, value});

                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "UpdateStatistic",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
        }
        #endregion

        #region ElectronicJournal
        /// <summary>
        /// Forwarded, not interpreted. The wrapper traces every member the same way, whatever this
        /// flag says.
        /// </summary>
        public override bool AsyncMode 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "AsyncMode");

                            bool bboolIn = m_objInnerService.AsyncMode;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "AsyncMode",
                                                       true,
                                                       bboolIn);
                return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // The new mode is reported before it reaches the inner service. A value the inner
            // service refuses therefore shows up in the trace ahead of the exception.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "AsyncMode",
                                                        value);

                            m_objInnerService.AsyncMode = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "AsyncMode",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Auto-disable behaviour belongs to the inner service. The getter only reports its current
        /// setting.
        /// </summary>
        public override bool AutoDisable 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "AutoDisable");

                            bool bboolIn = m_objInnerService.AutoDisable;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "AutoDisable",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // Reported and then applied. The wrapper's DeviceEnabled getter will later show any
            // change the inner service makes because of this flag.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "AutoDisable",
                                                        value);

                            m_objInnerService.AutoDisable = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "AutoDisable",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The Cap properties that follow are read-only. Each reports one inner capability as a
        /// boxed bool under its own name.
        /// </summary>
        public override bool CapAddMarker 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapAddMarker");

                            // Read at the moment of the call. Nothing here assumes the capability
                            // stays fixed between reads.
                            bool bboolIn = m_objInnerService.CapAddMarker;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapAddMarker",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Erasable-medium capability, reported boxed. EraseMedium below forwards regardless of
        /// this value.
        /// </summary>
        public override bool CapErasableMedium 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapErasableMedium");

                            bool bboolIn = m_objInnerService.CapErasableMedium;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapErasableMedium",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// InitializeMedium below forwards even when this reports false. Any refusal comes from the
        /// inner service.
        /// </summary>
        public override bool CapInitializeMedium 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapInitializeMedium");

                            bool bboolIn = m_objInnerService.CapInitializeMedium;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapInitializeMedium",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Capability flag only. MediumIsAvailable further down reports the actual availability.
        /// </summary>
        public override bool CapMediumIsAvailable 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapMediumIsAvailable");

                            bool bboolIn = m_objInnerService.CapMediumIsAvailable;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapMediumIsAvailable",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// PrintContent below is forwarded whatever this reports.
        /// </summary>
        public override bool CapPrintContent 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapPrintContent");

                            bool bboolIn = m_objInnerService.CapPrintContent;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapPrintContent",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Reported boxed, like the other capability flags in this region.
        /// </summary>
        public override bool CapPrintContentFile 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapPrintContentFile");

                            bool bboolIn = m_objInnerService.CapPrintContentFile;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapPrintContentFile",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Pairs with RetrieveCurrentMarker below, which forwards without checking this flag.
        /// </summary>
        public override bool CapRetrieveCurrentMarker 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapRetrieveCurrentMarker");

                            bool bboolIn = m_objInnerService.CapRetrieveCurrentMarker;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapRetrieveCurrentMarker",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Pairs with RetrieveMarker below, which forwards without checking this flag.
        /// </summary>
        public override bool CapRetrieveMarker 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapRetrieveMarker");

                            bool bboolIn = m_objInnerService.CapRetrieveMarker;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapRetrieveMarker",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Pairs with RetrieveMarkerByDateTime below.
        /// </summary>
        public override bool CapRetrieveMarkerByDateTime 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapRetrieveMarkerByDateTime");

                            bool bboolIn = m_objInnerService.CapRetrieveMarkerByDateTime;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapRetrieveMarkerByDateTime",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Pairs with RetrieveMarkersDateTime below.
        /// </summary>
        public override bool CapRetrieveMarkersDateTime 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapRetrieveMarkersDateTime");

                            bool bboolIn = m_objInnerService.CapRetrieveMarkersDateTime;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapRetrieveMarkersDateTime",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// ElectronicJournalStations enum, boxed for the helper and returned unchanged.
        /// </summary>
        public override Microsoft.PointOfService.ElectronicJournalStations CapStation 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapStation");

                            Microsoft.PointOfService.ElectronicJournalStations actionIn = m_objInnerService.CapStation;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapStation",
                                                       true,
                                                       actionIn);
                
                          return actionIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Capability flag only. The StorageEnabled property further down holds the setting.
        /// </summary>
        public override bool CapStorageEnabled 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapStorageEnabled");

                            bool bboolIn = m_objInnerService.CapStorageEnabled;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapStorageEnabled",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Pairs with SuspendPrintContent and ResumePrintContent, which forward without checking
        /// it.
        /// </summary>
        public override bool CapSuspendPrintContent 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapSuspendPrintContent");

                            bool bboolIn = m_objInnerService.CapSuspendPrintContent;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapSuspendPrintContent",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Pairs with SuspendQueryContent and ResumeQueryContent.
        /// </summary>
        public override bool CapSuspendQueryContent 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapSuspendQueryContent");

                            bool bboolIn = m_objInnerService.CapSuspendQueryContent;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapSuspendQueryContent",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Capability flag. The Watermark property further down holds the setting.
        /// </summary>
        public override bool CapWatermark 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "CapWatermark");

                            bool bboolIn = m_objInnerService.CapWatermark;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "CapWatermark",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The int count is boxed for the report. Two reads in a row can differ if the inner
        /// service changes its count in between.
        /// </summary>
        public override int DataCount 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "DataCount");

                            int iintIn = m_objInnerService.DataCount;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "DataCount",
                                                       true,
                                                       iintIn);
                
                          return iintIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Delivery of data events is decided by the inner service. The DataEvent relay only traces
        /// what arrives.
        /// </summary>
        public override bool DataEventEnabled 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "DataEventEnabled");

                            bool bboolIn = m_objInnerService.DataEventEnabled;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "DataEventEnabled",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // The new setting is reported before it reaches the inner service, which then decides
            // when to raise DataEvent.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "DataEventEnabled",
                                                        value);

                            m_objInnerService.DataEventEnabled = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "DataEventEnabled",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Reported as a boxed bool, like the other flags.
        /// </summary>
        public override bool FlagWhenIdle 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "FlagWhenIdle");

                            bool bboolIn = m_objInnerService.FlagWhenIdle;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "FlagWhenIdle",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // Setting is forwarded. Any event the inner service raises in response comes back
            // through the relays below.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "FlagWhenIdle",
                                                        value);

                            m_objInnerService.FlagWhenIdle = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "FlagWhenIdle",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Decimal values are boxed and reported without conversion. The caller gets the same
        /// decimal.
        /// </summary>
        public override decimal MediumFreeSpace 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "MediumFreeSpace");

                            decimal decimalvalue = m_objInnerService.MediumFreeSpace;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "MediumFreeSpace",
                                                       true,
                                                       decimalvalue);
                
                          return decimalvalue;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The medium identifier is passed through as text. Null is reported and returned
        /// unchanged.
        /// </summary>
        public override string MediumId 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "MediumId");

                            string bstridIn = m_objInnerService.MediumId;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "MediumId",
                                                       true,
                                                       bstridIn);
                
                          return bstridIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Actual availability as the inner service reports it, read fresh on each call.
        /// </summary>
        public override bool MediumIsAvailable 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "MediumIsAvailable");

                            bool bboolIn = m_objInnerService.MediumIsAvailable;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "MediumIsAvailable",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Decimal size, boxed for the report and returned as read.
        /// </summary>
        public override decimal MediumSize 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "MediumSize");

                            decimal decimalvalue = m_objInnerService.MediumSize;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "MediumSize",
                                                       true,
                                                       decimalvalue);
                
                          return decimalvalue;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// The int id comes from the inner service. Matching it against OutputCompleteEvent
        /// arguments is left to the caller.
        /// </summary>
        public override int OutputId 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "OutputId");

                            int iidIn = m_objInnerService.OutputId;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "OutputId",
                                                       true,
                                                       iidIn);
                
                          return iidIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Both directions forward the ElectronicJournalStations enum. No check against CapStation
        /// is made here.
        /// </summary>
        public override Microsoft.PointOfService.ElectronicJournalStations Station 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "Station");

                            Microsoft.PointOfService.ElectronicJournalStations actionIn = m_objInnerService.Station;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "Station",
                                                       true,
                                                       actionIn);
                
                          return actionIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // The station is reported before assignment. A value the inner service rejects appears
            // in the trace ahead of its exception.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "Station",
                                                        value);

                            m_objInnerService.Station = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "Station",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Read and write both reach the inner service directly.
        /// </summary>
        public override bool StorageEnabled 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "StorageEnabled");

                            bool bboolIn = m_objInnerService.StorageEnabled;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "StorageEnabled",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // Reported and then applied, like the other setters.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "StorageEnabled",
                                                        value);

                            m_objInnerService.StorageEnabled = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "StorageEnabled",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Read-only. The suspend and resume methods below change it in the inner service, not
        /// here.
        /// </summary>
        public override bool Suspended 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "Suspended");

                            bool bboolIn = m_objInnerService.Suspended;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "Suspended",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Read and write both forward. No local copy is kept.
        /// </summary>
        public override bool Watermark 
        {
            get 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallGetProperty(lCallIndex,
                                                        "Watermark");

                            bool bboolIn = m_objInnerService.Watermark;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "Watermark",
                                                       true,
                                                       bboolIn);
                
                          return bboolIn;
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
            // The setting is forwarded after it is reported.
            set 
            {
                  long lCallIndex = GetCallIndex();

                  try
                  {
                            m_objHelper.CallSetProperty(lCallIndex,
                                                        "Watermark",
                                                        value);

                            m_objInnerService.Watermark = value;

                            m_objHelper.ReturnFunction(lCallIndex,
                                                       "Watermark",
                                                       false,
                                                       null);
                  }
                  catch( Exception e )
                  {
                          m_objHelper.ThrowException(lCallIndex, e);
                          throw e;
                  }
            }
        }
        /// <summary>
        /// Same relay scheme as DirectIOEvent, applied to data events from the inner service.
        /// </summary>
        public override event Microsoft.PointOfService.DataEventHandler DataEvent
        {
            add
            {
                // Attaches the data relay on the first listener only.
                if(TraceDataEvent == null)
                    m_objInnerService.DataEvent += new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);

                TraceDataEvent += value;
            }
            remove 
            {
                // The list is shrunk before the emptiness test, so removing the last listener
                // detaches the relay in the same call.
                TraceDataEvent -= value;

                if(TraceDataEvent == null)
                    m_objInnerService.DataEvent -= new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
            }
        }
        private event Microsoft.PointOfService.DataEventHandler TraceDataEvent;
        /// <summary>
        /// Reports the data event, passes it to the application handlers, then reports its end
        /// under one index. Any change a handler makes to the argument object is visible to
        /// EndEvent, since the same reference is passed.
        /// </summary>
        private void m_objInnerService_DataEvent(object sender, Microsoft.PointOfService.DataEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex,
                                        "DataEvent",
                                        e);

            if(TraceDataEvent != null)
                TraceDataEvent(sender, e);

            m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
            }
            catch( Exception e2 )
            {
                m_objHelper.ThrowException(lCallIndex, e2);
                throw e2;
            }
        }
        /// <summary>
        /// Same relay scheme for error events. EndEvent receives the DeviceErrorEventArgs after the
        /// handlers have run, so whatever a handler set on it is what the helper sees at the end.
        /// </summary>
        public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                // Attaches the error relay on the first listener only.
                if(TraceErrorEvent == null)
                    m_objInnerService.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);

                TraceErrorEvent += value;
            }
            remove 
            {
                // The list is shrunk before the emptiness test, so removing the last listener
                // detaches the relay in the same call.
                TraceErrorEvent -= value;

                if(TraceErrorEvent == null)
                    m_objInnerService.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
            }
        }
        private event Microsoft.PointOfService.DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// If an error handler throws, that exception is reported and rethrown to the inner
        /// service, and EndEvent is skipped.
        /// </summary>
        private void m_objInnerService_ErrorEvent(object sender, Microsoft.PointOfService.DeviceErrorEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex,
                                        "ErrorEvent",
                                        e);

            if(TraceErrorEvent != null)
                TraceErrorEvent(sender, e);

            m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
            }
            catch( Exception e2 )
            {
                m_objHelper.ThrowException(lCallIndex, e2);
                throw e2;
            }
        }
        /// <summary>
        /// Same relay scheme for output-complete events.
        /// </summary>
        public override event Microsoft.PointOfService.OutputCompleteEventHandler OutputCompleteEvent
        {
            add
            {
                // Attaches the output-complete relay on the first listener only.
                if(TraceOutputCompleteEvent == null)
                    m_objInnerService.OutputCompleteEvent += new Microsoft.PointOfService.OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);

                TraceOutputCompleteEvent += value;
            }
            remove 
            {
                // The list is shrunk before the emptiness test, so removing the last listener
                // detaches the relay in the same call.
                TraceOutputCompleteEvent -= value;

                if(TraceOutputCompleteEvent == null)
                    m_objInnerService.OutputCompleteEvent -= new Microsoft.PointOfService.OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
            }
        }
        private event Microsoft.PointOfService.OutputCompleteEventHandler TraceOutputCompleteEvent;
        /// <summary>
        /// Reports each output completion, runs the handlers, then reports its end. Handlers
        /// receive the inner service's sender and arguments unchanged.
        /// </summary>
        private void m_objInnerService_OutputCompleteEvent(object sender, Microsoft.PointOfService.OutputCompleteEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex,
                                        "OutputCompleteEvent",
                                        e);

            if(TraceOutputCompleteEvent != null)
                TraceOutputCompleteEvent(sender, e);

            m_objHelper.EndEvent(lCallIndex, "OutputCompleteEvent", e);
            }
            catch( Exception e2 )
            {
                m_objHelper.ThrowException(lCallIndex, e2);
                throw e2;
            }
        }
        /// <summary>
        /// The marker text is boxed into the argument array and forwarded. The wrapper does not
        /// validate it.
        /// </summary>
        public override void AddMarker(String marker)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "AddMarker",
                                      new object[] {marker});

                m_objInnerService.AddMarker(marker);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "AddMarker",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Cancels in the inner service. A no-argument call is reported with null arguments.
        /// </summary>
        public override void CancelPrintContent()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "CancelPrintContent",
                                      null);

                m_objInnerService.CancelPrintContent();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "CancelPrintContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Same shape as CancelPrintContent, for query content.
        /// </summary>
        public override void CancelQueryContent()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "CancelQueryContent",
                                      null);

                m_objInnerService.CancelQueryContent();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "CancelQueryContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Input clearing happens in the inner service. The wrapper has no buffers of its own to
        /// clear.
        /// </summary>
        public override void ClearInput()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ClearInput",
                                      null);

                m_objInnerService.ClearInput();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ClearInput",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Output clearing happens in the inner service. Pending events it drops never reach the
        /// relays.
        /// </summary>
        public override void ClearOutput()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ClearOutput",
                                      null);

                m_objInnerService.ClearOutput();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ClearOutput",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Forwarded without checking CapErasableMedium. A refusal arrives as an exception, which
        /// is reported and rethrown.
        /// </summary>
        public override void EraseMedium()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "EraseMedium",
                                      null);

                m_objInnerService.EraseMedium();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "EraseMedium",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The new medium identifier is reported before the inner call, so a failed initialization
        /// still shows which identifier was requested.
        /// </summary>
        public override void InitializeMedium(String mediumId)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "InitializeMedium",
                                      new object[] {mediumId});

                m_objInnerService.InitializeMedium(mediumId);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "InitializeMedium",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The two markers are reported in parameter order, from then to. Either may be null and is
        /// forwarded as is.
        /// </summary>
        public override void PrintContent(String fromMarker, String toMarker)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "PrintContent",
                                      new object[] {fromMarker, toMarker});

                m_objInnerService.PrintContent(fromMarker, toMarker);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "PrintContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The file name is reported and forwarded. The wrapper does not check that the file
        /// exists.
        /// </summary>
        public override void PrintContentFile(String fileName)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "PrintContentFile",
                                      new object[] {fileName});

                m_objInnerService.PrintContentFile(fileName);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "PrintContentFile",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// File name, from marker and to marker are reported in that order, matching the inner
        /// call.
        /// </summary>
        public override void QueryContent(String fileName, String fromMarker, String toMarker)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "QueryContent",
                                      new object[] {fileName, fromMarker, toMarker});

                m_objInnerService.QueryContent(fileName, fromMarker, toMarker);
                m_objHelper.ReturnFunction(lCallIndex,
                                           "QueryContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Resumes in the inner service. Suspended then reflects the new state there.
        /// </summary>
        public override void ResumePrintContent()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ResumePrintContent",
                                      null);

                m_objInnerService.ResumePrintContent();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ResumePrintContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Same shape as ResumePrintContent, for query content.
        /// </summary>
        public override void ResumeQueryContent()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "ResumeQueryContent",
                                      null);

                m_objInnerService.ResumeQueryContent();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "ResumeQueryContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The MarkerType enum is boxed for the report. The marker text from the inner service is
        /// reported and returned.
        /// </summary>
        public override String RetrieveCurrentMarker(Microsoft.PointOfService.MarkerType markerType)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveCurrentMarker",
                                      new object[] {markerType});

                string strRet = m_objInnerService.RetrieveCurrentMarker(markerType);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveCurrentMarker",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Type, session number and document number are boxed in parameter order. The marker string
        /// returned by the inner service goes back unchanged.
        /// </summary>
        public override String RetrieveMarker(Microsoft.PointOfService.MarkerType markerType, 
                                              int sessionNumber, 
                                              int documentNumber )
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveMarker",
                                      new object[] {markerType, sessionNumber, documentNumber});

                string strRet = m_objInnerService.RetrieveMarker(markerType, 
                                                                  sessionNumber,
                                                                  documentNumber);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveMarker",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The dateTime text is reported and forwarded as given. Nothing here parses or checks its
        /// format.
        /// </summary>
        public override String RetrieveMarkerByDateTime(Microsoft.PointOfService.MarkerType markerType, String dateTime, String markerNumber)
       {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveMarkerByDateTime",
                                      new object[] {markerType, dateTime, markerNumber});

                string strRet = m_objInnerService.RetrieveMarkerByDateTime(markerType,
                                                                             dateTime,
                                                                             markerNumber);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveMarkerByDateTime",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// The marker is reported as the argument, and the date-time text the inner service returns
        /// is reported and returned.
        /// </summary>
        public override String RetrieveMarkersDateTime(String marker)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "RetrieveMarkersDateTime",
                                      new object[] {marker});

                string strRet = m_objInnerService.RetrieveMarkersDateTime(marker);

                m_objHelper.ReturnFunction(lCallIndex,
                                           "RetrieveMarkersDateTime",
                                           true,
                                           strRet);
                return strRet;
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Suspends in the inner service. The Suspended getter shows the effect.
        /// </summary>
        public override void SuspendPrintContent()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "SuspendPrintContent",
                                      null);

                m_objInnerService.SuspendPrintContent();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "SuspendPrintContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
}
        /// <summary>
        /// Same shape as SuspendPrintContent, for query content. Any exception is reported under
        /// this call's index before being rethrown.
        /// </summary>
        public override void SuspendQueryContent()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex,
                                      "SuspendQueryContent",
                                      null);

                m_objInnerService.SuspendQueryContent();
                m_objHelper.ReturnFunction(lCallIndex,
                                           "SuspendQueryContent",
                                           false,
                                           null);
            }
            catch( Exception e )
            {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
            }
        }
        #endregion
    }
}
