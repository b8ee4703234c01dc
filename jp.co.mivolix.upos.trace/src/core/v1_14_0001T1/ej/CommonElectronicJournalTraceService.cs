/*
 * Wraps an inner electronic journal service and records every property read or write, method call,
 * event and exception through a trace helper, while passing values and exceptions through to the
 * caller unchanged. Every member follows the same path: it takes a call index, logs the call with
 * its arguments, forwards the call to the inner service, logs the result, and on failure logs the
 * exception under the same index and rethrows it. The index comes from one static counter shared
 * by every instance. It advances only while the helper reports trace mode; otherwise it is 0. Open
 * reads the trace settings and starts tracing before it opens the inner service, and Close ends
 * tracing once the inner Close has succeeded. Events from the inner service pass through private
 * events, so the inner event is hooked only while this wrapper has at least one subscriber.
 */
using System;
using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.ej
{
	/// <summary>
	/// Abstract base for electronic journal tracing. Derived classes supply the inner service and
	/// the device name, and this class turns each ElectronicJournal member into a logged
	/// pass-through.
	/// </summary>
	public abstract class CommonElectronicJournalTraceService : ElectronicJournal {

		/// <summary>
		/// The wrapped service that does the real work. Every member here dereferences it, and
		/// nothing in this class assigns it, so it must be non-null before any member runs, Open
		/// included.
		/// </summary>
		protected ElectronicJournal m_objInnerService;

		/// <summary>
		/// Trace recorder created in the constructor. It receives paired start and end records
		/// (call and return, or fire and end event) tied together by the call index.
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper;
	
		/// <summary>
		/// Running call counter. Being static in a non-generic class, it is shared by every
		/// instance of every derived type, so indices are unique across all traced devices in the
		/// process.
		/// </summary>
		protected static long g_lCallIndex;

		/// <summary>
		/// Guards the shared counter. It is created in the static constructor, so it exists before
		/// any instance can call GetCallIndexCount.
		/// </summary>
		protected static Object g_objCountLock;

		/// <summary>
		/// Category name handed to the helper in Open. The constructor fixes it to the electronic
		/// journal category.
		/// </summary>
		protected string m_strDeviceCategory;

		/// <summary>
		/// Device name handed to the helper in Open. This class never assigns it, so whatever value
		/// it holds when Open runs is what the helper receives, null included.
		/// </summary>
		protected string m_strDeviceName;

		// Count Increment result return method
		static CommonElectronicJournalTraceService() {
			// Runs once per process, before any static member is used, so the lock object is ready
			// before any call can try to increment the counter.
			g_objCountLock = new Object();
		}
		/// <summary>
		/// Increments the shared counter under the lock and returns the new value, so two threads
		/// can never receive the same index. The first call returns 1.
		/// </summary>
		protected static long GetCallIndexCount(){
			lock( g_objCountLock ){
				// The increment and the read happen inside one lock, so the returned value is the
				// one this call produced even if other threads increment right after it.
				g_lCallIndex++ ;
				return g_lCallIndex;
			}
		}

		/// <summary>
		/// Construct
		/// </summary>
		public CommonElectronicJournalTraceService()
		{
			// A fresh helper is created per instance, so the trace state is per wrapper even
			// though the call counter is shared.
			m_objHelper		 = new CommonTraceServiceHelper();
			// Set before Open, which passes it to InitializeDeviceInformation.
			m_strDeviceCategory     = "ElectronicJournal";
		}	

		/// <summary>
		/// Destruct
		/// </summary>
		~CommonElectronicJournalTraceService()
		{
			// Clears the references to the inner service and helper when the wrapper is finalized.
			// It does not call Close or EndTrace.
			m_objInnerService	 = null;
			m_objHelper		 = null;
		}

		/// <summary>
		/// Returns the index that ties a call's start and end trace records together. While tracing
		/// is off it returns 0 without touching the counter. For example, three traced calls get 1,
		/// 2 and 3, untraced calls after that all get 0, and the next traced call gets 4.
		/// </summary>
		protected long GetCallIndex() {
			long lRet = 0;
			// Checking trace mode first keeps the lock and the increment off the path of untraced
			// calls.
			if (m_objHelper.IsTraceMode()){
				lRet = GetCallIndexCount();
			}
			return lRet;
		}

		 //************************************************************************************************
		//
		// Public Property
		// Check POS common
		//
		//************************************************************************************************

		/// <summary>
        /// CapCompareFirmwareVersion
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
				// The index is taken before the try block, so the catch can log the exception
				// under the same index as the call record.
				long lIndex = GetCallIndex();
                try
                {
					// The read is logged before the inner property is touched, so a read that
					// throws still leaves a call record followed by the exception record.
					m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");
                    bool retVal = m_objInnerService.CapCompareFirmwareVersion;
					// This getter hands the helper the bool's string form ("True" or "False")
					// instead of the boxed bool that most other bool getters pass.
					string strTmp = retVal.ToString();
					// The true flag tells the helper there is a return value to record. Void calls
					// and setters pass false with null.
					m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strTmp);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    // Logs the failure under the call's index before the exception leaves, so the
                    // trace pairs the call with its error.
                    m_objHelper.ThrowException(lIndex, excpt);
                    // The exception is passed on to the caller after logging, so tracing never
                    // hides a failure from the inner service.
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapPowerReporting
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    // Same pattern as the other getters: log the read, read the inner value, log
                    // the return, then return it.
                    m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");
                    PowerReporting retVal = m_objInnerService.CapPowerReporting;
                    // The PowerReporting enum is boxed and passed to the helper as the return
                    // value.
                    m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, retVal);
                    return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapStatisticsReporting
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");
                    // The value comes straight from the inner service and is returned unchanged
                    // after being logged.
                    bool retVal = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, retVal);
						return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapUpdateFirmware
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");
                    bool retVal = m_objInnerService.CapUpdateFirmware;
					// As with CapCompareFirmwareVersion, the bool is converted to a string before
					// the helper sees it.
					string strTmp = retVal.ToString();
					m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strTmp);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapUpdateStatistics
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");
                    // The inner capability value is read once and that same value is both logged
                    // and returned.
                    bool retVal = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, retVal);
                    return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CheckHealthText
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CheckHealthText");
                    // The health text returned by the inner service is logged as a string and
                    // returned as-is.
                    string retVal = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// Claimed
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Claimed");
                    // The claim state reported by the inner service is logged and returned without
                    // change.
                    bool retVal = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lIndex, "Claimed", true, retVal);
                    return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// DeviceDescription
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "DeviceDescription");
                    // The description string from the inner service is both the logged and the
                    // returned value.
                    string retVal = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// DeviceEnabled
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");
                    // Getter half of a read-write property, using the same pattern as the
                    // read-only getters.
                    bool retVal = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, retVal);
                    return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
                // Setters take their own index, so a get and a set are always separate entries in
                // the trace.
                long lIndex = GetCallIndex();
                try
                {
                    // The new value is logged before it is assigned, so a set that the inner
                    // service rejects still shows the attempted value ahead of the exception
                    // record.
                    m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);
                    // Forwards the assignment. Enabling or disabling is done by the inner service,
                    // not by this wrapper.
                    m_objInnerService.DeviceEnabled = value;
                    // Setters have no result, so the return record carries the false flag and a
                    // null value.
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// DeviceName
        /// </summary>
        public override string DeviceName
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "DeviceName");
                    // The inner device name is read here. It is separate from the m_strDeviceName
                    // field, which is only passed to the helper in Open.
                    string retVal = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(lIndex, "DeviceName", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// FreezeEvents
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FreezeEvents");
                    // The inner service's event-freeze state is read, logged and returned.
                    bool retVal = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, retVal);
                    return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    // Logs the requested freeze state before forwarding it to the inner service.
                    m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }
        
        /// <summary>
        /// PowerNotify
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerNotify");
                    // The PowerNotification enum from the inner service is logged and returned
                    // unchanged.
                    PowerNotification retVal = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, retVal);
                    return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    // The requested notification mode is recorded first, then applied to the inner
                    // service.
                    m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// PowerState
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerState");
                    // The inner service's current power state is read once, then logged and
                    // returned.
                    PowerState retVal = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lIndex, "PowerState", true, retVal);
                    return retVal;
                }
                catch (Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// ServiceObjectDescription
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");
                    // The service object description comes from the inner service, not from this
                    // wrapper.
                    string retVal = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// ServiceObjectVersion
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");
                    // The Version object is passed to the helper by reference, and the same
                    // instance is returned to the caller.
                    Version retVal = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// State
        /// </summary>
        public override ControlState State
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "State");
                    // The ControlState enum reported by the inner service is logged and returned.
                    ControlState retVal = m_objInnerService.State;
					m_objHelper.ReturnFunction(lIndex, "State", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

		//************************************************************************************************
		//
		// Public Events  Type 1
		// Check POS common
		//
		//************************************************************************************************

		private event DirectIOEventHandler TraceDirectIOEvent;

		/// <summary>
		/// DirectIOEvent
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent
		{
			add 
			{ 
				// Only the first subscriber hooks the inner event, so the inner service holds at
				// most one forwarding handler no matter how many clients subscribe here.
				if( TraceDirectIOEvent == null ){
					// Attaches the private forwarder. Events raised by the inner service then
					// reach this wrapper's handler before any subscriber.
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler( m_objInnerService_DirectIOEvent );
				}
				// The subscriber is added to the private event, not to the inner service, so every
				// delivery passes through the tracing handler.
				TraceDirectIOEvent += value;
			}
			remove 
			{ 
				// The subscriber is removed first, so the null check below sees the list as it is
				// after the removal.
				TraceDirectIOEvent -= value;
				// Once the last subscriber is gone, the forwarder is detached, so the inner
				// service no longer calls into this wrapper for this event.
				if( TraceDirectIOEvent == null ){
					// A new delegate built from the same target and method compares equal to the
					// one added earlier, so this removes the original forwarder.
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler( m_objInnerService_DirectIOEvent );
				}
			}
		}

		/// <summary>
		/// Forwards a DirectIO event from the inner service. It logs the firing, calls this
		/// wrapper's subscribers, then logs the end of the event, all under one index.
		/// </summary>
		private void m_objInnerService_DirectIOEvent(Object sender, DirectIOEventArgs e)
		{
			long lIndex = GetCallIndex();
			try
			{
				// The event arguments are logged before any subscriber runs, so anything a handler
				// changes in them shows up only in the end record.
				m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);
				// Checked again here because the last subscriber may have been removed after the
				// inner event was hooked.
				if (TraceDirectIOEvent != null)
				{
					// The original sender is passed through unchanged, so subscribers see the
					// inner service as the source.
					TraceDirectIOEvent(sender, e);
				}
				// Logged after all subscribers return, with the same argument object, so the trace
				// can show what the handlers left in it.
				m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);
			}
			catch( Exception excpt )
			{
				// An exception from a subscriber is logged under the event's index and rethrown
				// back to the inner service that raised the event.
				m_objHelper.ThrowException(lIndex, excpt);
				throw excpt;
			}
		}


		private event StatusUpdateEventHandler TraceStatusUpdateEvent;

		/// <summary>
		/// StatusUpdateEvent
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
		{
			add 
			{ 
				if( TraceStatusUpdateEvent == null ){
					// Same hook-on-first-subscriber scheme as DirectIOEvent, applied to status
					// updates.
					m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler( m_objInnerService_StatusUpdateEvent );
				}
				TraceStatusUpdateEvent += value;
			}
			remove 
			{ 
				TraceStatusUpdateEvent -= value;
				if( TraceStatusUpdateEvent == null ){
					// Unhooks the status forwarder from the inner service when the last subscriber
					// leaves.
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler( m_objInnerService_StatusUpdateEvent );
				}
			}
		}

		/// <summary>
		/// Forwards status updates from the inner service, bracketing the subscriber calls with
		/// fire and end trace records.
		/// </summary>
		private void m_objInnerService_StatusUpdateEvent(Object sender, StatusUpdateEventArgs e)
		{
			long lIndex = GetCallIndex();
			try
			{
				// Records the status update before subscribers see it.
				m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);
				if (TraceStatusUpdateEvent != null)
				{
					// Invokes every current status subscriber with the inner service as sender.
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(lIndex, "StatusUpdateEvent", e);
			}
			catch( Exception excpt )
			{
				m_objHelper.ThrowException(lIndex, excpt);
				throw excpt;
			}
		}


		//************************************************************************************************
		//
		// Public Methods
		// Check POS common
		//
		//************************************************************************************************

		 /// <summary>
        /// CheckHealth
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The health check level is boxed into a one-element argument array for the call
				// record.
				m_objHelper.CallMethod(lIndex, "CheckHealth", new object[]{level});
                // The inner service runs the check. The text it returns is logged below and then
                // passed back to the caller.
                string retVal = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// Claim
        /// </summary>
        public override void Claim(int timeout)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The timeout is logged as a boxed int. The wrapper applies no limits of its own
                // and leaves the value to the inner service.
                m_objHelper.CallMethod(lIndex, "Claim", new object[] { timeout });
                // Claiming is fully done by the inner service, and the wrapper adds no waiting or
                // state of its own.
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lIndex, "Claim", false, null);
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// Close
        /// </summary>
        public override void Close()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Calls with no arguments pass null, not an empty array, as their argument list.
				m_objHelper.CallMethod(lIndex, "Close", null);
                m_objInnerService.Close();
				m_objHelper.ReturnFunction(lIndex, "Close", false, null);
				// Tracing stops only after the inner Close and its return record succeed. If Close
				// throws, the catch logs the failure and tracing stays active.
				m_objHelper.EndTrace();
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// Forwards a firmware comparison and logs its completion with CallEndMethod instead of
        /// ReturnFunction.
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The file name is logged as given, before the inner service looks at it.
                m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", new object[] { firmwareFileName });
                CompareFirmwareResult retVal = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // The completion record carries both the file name and the result in one array,
                // unlike the other methods, which log only the return value.
                m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", new object[] { firmwareFileName, retVal });
                return retVal;
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// DirectIO
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, Object obj)
        {
			long lIndex = GetCallIndex();
            try
            {
				// All three DirectIO arguments are logged, including obj, which is passed to the
				// inner service as the same reference.
				m_objHelper.CallMethod(lIndex, "DirectIO", new object[]{command, data, obj});
                DirectIOData retVal = m_objInnerService.DirectIO(command, data, obj);
				// The DirectIOData result is logged as one object and returned unchanged.
				m_objHelper.ReturnFunction(lIndex, "DirectIO", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// Open
        /// </summary>
        public override void Open()
        {
            // Trace file path read from the service's configuration. Each of the three trace
            // settings is checked for null below.
            string etFile = GetConfigurationProperty("mivolix.trace.file");
            // Maximum trace size as text, in units that the code below multiplies by 1024.
            string etMaxSizeStr = GetConfigurationProperty("mivolix.trace.max.size");
            // Trace on or off switch as text, parsed with bool.Parse, which accepts only "true" or
            // "false" in any letter case, with surrounding spaces allowed.
            string etTracing = GetConfigurationProperty("mivolix.tracing");
            int etMaxSize = 0;
            bool etTrace = false;

            // Tracing can be enabled only when all three settings are present. If any one is
            // missing, etTrace stays false and etMaxSize stays 0.
            if (etFile != null && etMaxSizeStr != null && etTracing != null)
            {
                try
                {
                    // Converts the configured size to the value passed to StartTrace. For example,
                    // "512" becomes 512 * 1024 = 524288. int.Parse throws on non-numeric text or
                    // values outside the int range, which falls into the catch below.
                    etMaxSize = (int.Parse(etMaxSizeStr)) * 1024;
                    // Parsed after the size, so a valid size followed by an invalid switch leaves
                    // etMaxSize set while tracing stays off. For example, "100" and "yes" give
                    // 102400 and false.
                    etTrace = bool.Parse(etTracing) ;
                }
                catch
                {
                    // Any parse failure turns tracing off instead of failing Open. The service
                    // still opens, just without a trace.
                    etTrace = false;
                }
            }

            string strLogicalName = null;

            // Logical name from the configuration, passed to the helper without the null check
            // applied to the trace settings.
            strLogicalName = GetConfigurationProperty("LogicalName");
            // Device information is given to the helper before StartTrace, so the trace starts
            // with category, name and logical name already known.
            m_objHelper.InitializeDeviceInformation(
                m_strDeviceCategory,
                m_strDeviceName,
                strLogicalName);
            
            // Starts or declines tracing based on the parsed settings. This is the point at which
            // the helper's trace mode is set for the calls that follow.
            m_objHelper.StartTrace(etTrace, etFile, etMaxSize);

			// The index is taken after StartTrace, so whether Open itself gets a nonzero index
			// depends on the trace mode just set.
			long lIndex = GetCallIndex();
            try
            {
				m_objHelper.CallMethod(lIndex, "Open", null);
				// The inner service opens only after tracing is set up, so its own Open is
				// captured in the trace.
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(lIndex, "Open", false, null);
			}
			catch(Exception excpt)
            {
                // The failure is logged while the trace is still running.
                m_objHelper.ThrowException(lIndex, excpt);
				// A failed Open ends the trace it just started, so no trace stays open for a
				// device that never opened.
				m_objHelper.EndTrace();
				throw excpt;
            }
        }

        /// <summary>
        /// Release
        /// </summary>
        public override void Release()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Release passes no arguments and is logged with a null argument list.
				m_objHelper.CallMethod(lIndex, "Release", null);
                // The inner service gives up the claim. The wrapper keeps no claim state of its
                // own.
                m_objInnerService.Release();
				m_objHelper.ReturnFunction(lIndex, "Release", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ResetStatistic
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The statistic name is logged as the single argument.
				m_objHelper.CallMethod(lIndex, "ResetStatistic", new object[]{statistic});
                m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ResetStatistics
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The explicit array wraps the string array as one element, so the helper receives
				// a one-item list whose item is the whole array of names.
				m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[]{statistics});
                m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ResetStatistics
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The StatisticCategories enum is logged as a single boxed argument.
                m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ResetStatistics
        /// </summary>
        public override void ResetStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                // The no-argument overload logs a null argument list before resetting everything
                // on the inner service.
                m_objHelper.CallMethod(lIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveStatistic
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The requested statistic name is logged, then passed to the inner service.
				m_objHelper.CallMethod(lIndex, "RetrieveStatistic", new object[]{statistic});
                // The inner service builds the statistics text. This wrapper logs it and passes it
                // back unchanged.
                string retVal = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveStatistics
        /// </summary>
        public override string RetrieveStatistics(string[] statistics)
        {
			long lIndex = GetCallIndex();
            try
            {
				// As with ResetStatistics, the name array is logged as one element of the argument
				// list.
				m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[]{statistics});
                string retVal = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveStatistics
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The category enum is boxed into the argument list.
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[] { statistics });
                string retVal = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, retVal);
                return retVal;
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveStatistics
        /// </summary>
        public override string RetrieveStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                // No arguments are recorded for the overload that retrieves every statistic.
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);
                string retVal = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, retVal);
                return retVal;
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// UpdateFirmware
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
            // Forwards a firmware update and logs its completion with the file name, as
            // CompareFirmwareVersion does.
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateFirmware", new object[] { firmwareFileName });
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // The completion record repeats the file name because the call returns no value.
                m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", new object[] { firmwareFileName });
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// UpdateStatistics
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The category and the new value are logged together. The value keeps whatever
                // type the caller passed.
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[] { statistics, value });
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// UpdateStatistics
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The Statistic array is logged as a single element, the same way as the name
                // arrays above.
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// UpdateStatistic
        /// </summary>
        public override void UpdateStatistic(string name, Object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Logs the statistic name and the new value before the inner service applies them.
                m_objHelper.CallMethod(lIndex, "UpdateStatistic", new object[] { name, value });
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);
            }
            catch (Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

		//************************************************************************************************
		//
		// Public Property
		//
		//************************************************************************************************

		/// <summary>
		/// AsyncMode
		/// </summary>
		public override bool AsyncMode
		{
			get
			{
				// Same index-log-forward-log pattern as the common properties, here for the
				// asynchronous output flag.
				long lIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lIndex, "AsyncMode");
					bool retVal = m_objInnerService.AsyncMode;
					m_objHelper.ReturnFunction(lIndex, "AsyncMode", true, retVal);
					return retVal;
				}
				catch(Exception excpt)
				{
					m_objHelper.ThrowException(lIndex, excpt);
					throw excpt;
				}
			}
			set
			{
				long lIndex = GetCallIndex();
				try
				{
					// The requested mode is logged before the inner service accepts or rejects it.
					m_objHelper.CallSetProperty(lIndex, "AsyncMode", value);
					m_objInnerService.AsyncMode = value;
					m_objHelper.ReturnFunction(lIndex, "AsyncMode", false, null);
				}
				catch(Exception excpt)
				{
					m_objHelper.ThrowException(lIndex, excpt);
					throw excpt;
				}
			}
		}

		/// <summary>
		/// AutoDisable
		/// </summary>
		public override bool AutoDisable
		{
			get
			{
				// Reads the inner service's auto-disable flag through the usual traced path.
				long lIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lIndex, "AutoDisable");
					bool retVal = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction(lIndex, "AutoDisable", true, retVal);
					return retVal;
				}
				catch(Exception excpt)
				{
					m_objHelper.ThrowException(lIndex, excpt);
					throw excpt;
				}
			}
			set
			{
				long lIndex = GetCallIndex();
				try
				{
					// Logs the new auto-disable setting, then forwards it.
					m_objHelper.CallSetProperty(lIndex, "AutoDisable", value);
					m_objInnerService.AutoDisable = value;
					m_objHelper.ReturnFunction(lIndex, "AutoDisable", false, null);
				}
				catch(Exception excpt)
				{
					m_objHelper.ThrowException(lIndex, excpt);
					throw excpt;
				}
			}
		}

		/// <summary>
        /// CapAddMarker
        /// </summary>
        public override bool CapAddMarker
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapAddMarker");
                    // The marker capability is read from the inner service, and the boxed bool is
                    // what gets logged.
                    bool retVal = m_objInnerService.CapAddMarker;
					m_objHelper.ReturnFunction(lIndex, "CapAddMarker", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapErasableMedium
        /// </summary>
        public override bool CapErasableMedium
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapErasableMedium");
                    // Each capability read is a separate traced call with its own index, even
                    // though capabilities are only read, never set.
                    bool retVal = m_objInnerService.CapErasableMedium;
					m_objHelper.ReturnFunction(lIndex, "CapErasableMedium", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapInitializeMedium
        /// </summary>
        public override bool CapInitializeMedium
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapInitializeMedium");
                    // The inner service's answer on medium initialization is logged and returned
                    // as-is.
                    bool retVal = m_objInnerService.CapInitializeMedium;
					m_objHelper.ReturnFunction(lIndex, "CapInitializeMedium", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapMediumIsAvailable
        /// </summary>
        public override bool CapMediumIsAvailable
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapMediumIsAvailable");
                    // The capability flag from the inner service is passed through unchanged.
                    bool retVal = m_objInnerService.CapMediumIsAvailable;
					m_objHelper.ReturnFunction(lIndex, "CapMediumIsAvailable", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapPrintContent
        /// </summary>
        public override bool CapPrintContent
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapPrintContent");
                    // The inner service's print-content capability is read, logged and returned.
                    bool retVal = m_objInnerService.CapPrintContent;
					m_objHelper.ReturnFunction(lIndex, "CapPrintContent", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapPrintContentFile
        /// </summary>
        public override bool CapPrintContentFile
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapPrintContentFile");
                    // Read from the inner service each time, with nothing cached here.
                    bool retVal = m_objInnerService.CapPrintContentFile;
					m_objHelper.ReturnFunction(lIndex, "CapPrintContentFile", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapRetrieveCurrentMarker
        /// </summary>
        public override bool CapRetrieveCurrentMarker
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapRetrieveCurrentMarker");
                    // The marker retrieval capability is read and logged through the usual getter
                    // path.
                    bool retVal = m_objInnerService.CapRetrieveCurrentMarker;
					m_objHelper.ReturnFunction(lIndex, "CapRetrieveCurrentMarker", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapRetrieveMarker
        /// </summary>
        public override bool CapRetrieveMarker
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarker");
                    // The inner capability is logged and returned without change.
                    bool retVal = m_objInnerService.CapRetrieveMarker;
					m_objHelper.ReturnFunction(lIndex, "CapRetrieveMarker", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapRetrieveMarkerByDateTime
        /// </summary>
        public override bool CapRetrieveMarkerByDateTime
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarkerByDateTime");
                    // The date-time marker capability comes straight from the inner service.
                    bool retVal = m_objInnerService.CapRetrieveMarkerByDateTime;
					m_objHelper.ReturnFunction(lIndex, "CapRetrieveMarkerByDateTime", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapRetrieveMarkersDateTime
        /// </summary>
        public override bool CapRetrieveMarkersDateTime
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarkersDateTime");
                    // The value is logged before it is returned.
                    bool retVal = m_objInnerService.CapRetrieveMarkersDateTime;
					m_objHelper.ReturnFunction(lIndex, "CapRetrieveMarkersDateTime", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapStation
        /// </summary>
        public override ElectronicJournalStations CapStation
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapStation");
                    // The stations capability is an ElectronicJournalStations enum and is logged
                    // as a boxed value.
                    ElectronicJournalStations retVal = m_objInnerService.CapStation;
					m_objHelper.ReturnFunction(lIndex, "CapStation", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapStorageEnabled
        /// </summary>
        public override bool CapStorageEnabled
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapStorageEnabled");
                    // The inner service's answer on storage enabling is logged and returned.
                    bool retVal = m_objInnerService.CapStorageEnabled;
					m_objHelper.ReturnFunction(lIndex, "CapStorageEnabled", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapSuspendPrintContent
        /// </summary>
        public override bool CapSuspendPrintContent
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapSuspendPrintContent");
                    // Read from the inner service, then logged and returned.
                    bool retVal = m_objInnerService.CapSuspendPrintContent;
					m_objHelper.ReturnFunction(lIndex, "CapSuspendPrintContent", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapSuspendQueryContent
        /// </summary>
        public override bool CapSuspendQueryContent
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapSuspendQueryContent");
                    // The query suspend capability is passed through with a trace record.
                    bool retVal = m_objInnerService.CapSuspendQueryContent;
					m_objHelper.ReturnFunction(lIndex, "CapSuspendQueryContent", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// CapWatermark
        /// </summary>
        public override bool CapWatermark
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "CapWatermark");
                    // The watermark capability is read once, then logged and returned.
                    bool retVal = m_objInnerService.CapWatermark;
					m_objHelper.ReturnFunction(lIndex, "CapWatermark", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// DataCount
        /// </summary>
        public override int DataCount
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "DataCount");
                    // The count is read from the inner service at the moment of the call, so two
                    // reads can differ if events arrive in between.
                    int retVal = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction(lIndex, "DataCount", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// DataEventEnabled
        /// </summary>
        public override bool DataEventEnabled
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "DataEventEnabled");
                    // The data event flag is read from the inner service and logged.
                    bool retVal = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
				long lIndex = GetCallIndex();
                try
                {
					// The new flag is logged first. Enabling data events is handled by the inner
					// service, and its DataEvent arrives through the forwarder below.
					m_objHelper.CallSetProperty(lIndex, "DataEventEnabled", value);
                    m_objInnerService.DataEventEnabled = value;
					m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", false, null);
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

         /// <summary>
        /// FlagWhenIdle
        /// </summary>
        public override bool FlagWhenIdle
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "FlagWhenIdle");
                    // The idle flag is read from the inner service and logged.
                    bool retVal = m_objInnerService.FlagWhenIdle;
					m_objHelper.ReturnFunction(lIndex, "FlagWhenIdle", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
				long lIndex = GetCallIndex();
                try
                {
					// Logs the requested idle flag before the inner service applies it.
					m_objHelper.CallSetProperty(lIndex, "FlagWhenIdle", value);
                    m_objInnerService.FlagWhenIdle = value;
					m_objHelper.ReturnFunction(lIndex, "FlagWhenIdle", false, null);
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// MediumFreeSpace
        /// </summary>
        public override decimal MediumFreeSpace
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "MediumFreeSpace");
                    // The free space is a decimal and is boxed for the helper without conversion.
                    decimal retVal = m_objInnerService.MediumFreeSpace;
					m_objHelper.ReturnFunction(lIndex, "MediumFreeSpace", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// MediumId
        /// </summary>
        public override string MediumId
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "MediumId");
                    // The medium identifier from the inner service is logged and returned as-is.
                    string retVal = m_objInnerService.MediumId;
					m_objHelper.ReturnFunction(lIndex, "MediumId", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// MediumIsAvailable
        /// </summary>
        public override bool MediumIsAvailable
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "MediumIsAvailable");
                    // The availability reported by the inner service at this moment is logged and
                    // returned.
                    bool retVal = m_objInnerService.MediumIsAvailable;
					m_objHelper.ReturnFunction(lIndex, "MediumIsAvailable", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// MediumSize
        /// </summary>
        public override decimal MediumSize
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "MediumSize");
                    // The medium size is logged as a boxed decimal.
                    decimal retVal = m_objInnerService.MediumSize;
					m_objHelper.ReturnFunction(lIndex, "MediumSize", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// OutputId
        /// </summary>
        public override int OutputId
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "OutputId");
                    // The output id is read and logged as a boxed int. The OutputCompleteEvent
                    // forwarder below logs its completion event arguments.
                    int retVal = m_objInnerService.OutputId;
					m_objHelper.ReturnFunction(lIndex, "OutputId", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// Station
        /// </summary>
        public override ElectronicJournalStations Station
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "Station");
                    // The current station selection is an enum and is logged as a boxed value.
                    ElectronicJournalStations retVal = m_objInnerService.Station;
					m_objHelper.ReturnFunction(lIndex, "Station", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
				long lIndex = GetCallIndex();
                try
                {
					// The requested station is logged before the inner service validates and
					// applies it.
					m_objHelper.CallSetProperty(lIndex, "Station", value);
                    m_objInnerService.Station = value;
					m_objHelper.ReturnFunction(lIndex, "Station", false, null);
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// StorageEnabled
        /// </summary>
        public override bool StorageEnabled
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "StorageEnabled");
                    // The storage flag is read from the inner service on each call.
                    bool retVal = m_objInnerService.StorageEnabled;
					m_objHelper.ReturnFunction(lIndex, "StorageEnabled", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
				long lIndex = GetCallIndex();
                try
                {
					// Logs the requested storage flag, then forwards it.
					m_objHelper.CallSetProperty(lIndex, "StorageEnabled", value);
                    m_objInnerService.StorageEnabled = value;
					m_objHelper.ReturnFunction(lIndex, "StorageEnabled", false, null);
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// Suspended
        /// </summary>
        public override bool Suspended
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "Suspended");
                    // The suspended state is read from the inner service and logged.
                    bool retVal = m_objInnerService.Suspended;
					m_objHelper.ReturnFunction(lIndex, "Suspended", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

        /// <summary>
        /// Watermark
        /// </summary>
        public override bool Watermark
        {
            get
            {
				long lIndex = GetCallIndex();
                try
                {
					m_objHelper.CallGetProperty(lIndex, "Watermark");
                    // The watermark flag is read and logged through the usual getter path.
                    bool retVal = m_objInnerService.Watermark;
					m_objHelper.ReturnFunction(lIndex, "Watermark", true, retVal);
                    return retVal;
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
            set
            {
				long lIndex = GetCallIndex();
                try
                {
					// Logs the requested watermark setting before forwarding it.
					m_objHelper.CallSetProperty(lIndex, "Watermark", value);
                    m_objInnerService.Watermark = value;
					m_objHelper.ReturnFunction(lIndex, "Watermark", false, null);
                }
                catch(Exception excpt)
                {
                    m_objHelper.ThrowException(lIndex, excpt);
                    throw excpt;
                }
            }
        }

		//************************************************************************************************
		//
		// Public Events
		//
		//************************************************************************************************


        private event DataEventHandler TraceDataEvent;

         /// <summary>
        /// DataEvent
        /// </summary>
        public override event DataEventHandler DataEvent
        {
            add 
			{ 
				// Hooks the inner DataEvent only for the first subscriber, matching the other
				// forwarded events.
				if( TraceDataEvent == null ){
					m_objInnerService.DataEvent += new DataEventHandler( m_objInnerService_DataEvent );
				}
				TraceDataEvent += value;
			}
			remove 
			{ 
				TraceDataEvent -= value;
				if( TraceDataEvent == null ){
					// Detaches the data forwarder once no subscriber is left, so inner data events
					// no longer reach this wrapper.
					m_objInnerService.DataEvent -= new DataEventHandler( m_objInnerService_DataEvent );
				}
			}
        }

		/// <summary>
		/// Forwards data events. The fire and end records share one index, so the trace shows how
		/// long the subscribers took.
		/// </summary>
		private void m_objInnerService_DataEvent(Object sender, DataEventArgs e)
		{
			long lIndex = GetCallIndex();
			try
			{
				// The data event arguments are logged before delivery.
				m_objHelper.FireEvent(lIndex, "DataEvent", e);
				if (TraceDataEvent != null)
				{
					// Subscribers run on whatever thread the inner service raises the event on,
					// because the wrapper calls them directly.
					TraceDataEvent(sender, e);
				}
				m_objHelper.EndEvent(lIndex, "DataEvent", e);
			}
			catch( Exception excpt )
			{
				m_objHelper.ThrowException(lIndex, excpt);
				throw excpt;
			}
		}



        private event DeviceErrorEventHandler TraceErrorEvent;

         /// <summary>
        /// ErrorEvent
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            add 
			{ 
				if( TraceErrorEvent == null ){
					// Error events use the same single-forwarder subscription scheme.
					m_objInnerService.ErrorEvent += new DeviceErrorEventHandler( m_objInnerService_ErrorEvent );
				}
				TraceErrorEvent += value;
			}
			remove 
			{ 
				TraceErrorEvent -= value;
				if( TraceErrorEvent == null ){
					// The last unsubscribe detaches the error forwarder from the inner service.
					m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler( m_objInnerService_ErrorEvent );
				}
			}
        }

		/// <summary>
		/// Forwards error events between fire and end records. Any change a subscriber makes to the
		/// error arguments is visible both in the end record and to the inner service that raised
		/// the event.
		/// </summary>
		private void m_objInnerService_ErrorEvent(Object sender, DeviceErrorEventArgs e)
		{
			long lIndex = GetCallIndex();
			try
			{
				// The error arguments are logged before subscribers run, so the trace keeps what
				// the inner service sent.
				m_objHelper.FireEvent(lIndex, "ErrorEvent", e);
				if (TraceErrorEvent != null)
				{
					TraceErrorEvent(sender, e);
				}
				// Logged after all subscribers return, with the same argument object they
				// received.
				m_objHelper.EndEvent(lIndex, "ErrorEvent", e);
			}
			catch( Exception excpt )
			{
				m_objHelper.ThrowException(lIndex, excpt);
				throw excpt;
			}
		}

		private event OutputCompleteEventHandler TraceOutputCompleteEvent;

        /// <summary>
        /// OutputCompleteEvent
        /// </summary>
        public override event OutputCompleteEventHandler OutputCompleteEvent
        {
            add 
			{ 
				if( TraceOutputCompleteEvent == null ){
					// Output completion events are hooked on the first subscriber, as the other
					// events are.
					m_objInnerService.OutputCompleteEvent += new OutputCompleteEventHandler( m_objInnerService_OutputCompleteEvent );
				}
				TraceOutputCompleteEvent += value;
			}
			remove 
			{ 
				TraceOutputCompleteEvent -= value;
				if( TraceOutputCompleteEvent == null ){
					m_objInnerService.OutputCompleteEvent -= new OutputCompleteEventHandler( m_objInnerService_OutputCompleteEvent );
				}
			}
        }

		/// <summary>
		/// Forwards output completion events with fire and end records under one index.
		/// </summary>
		private void m_objInnerService_OutputCompleteEvent(Object sender, OutputCompleteEventArgs e)
		{
			long lIndex = GetCallIndex();
			try
			{
				m_objHelper.FireEvent(lIndex, "OutputCompleteEvent", e);
				if (TraceOutputCompleteEvent != null)
				{
					// Subscribers receive the inner service as sender and the original arguments.
					TraceOutputCompleteEvent(sender, e);
				}
				m_objHelper.EndEvent(lIndex, "OutputCompleteEvent", e);
			}
			catch( Exception excpt )
			{
				m_objHelper.ThrowException(lIndex, excpt);
				throw excpt;
			}
		}


		//************************************************************************************************
		//
		// Public Methods
		//
		//************************************************************************************************

		/// <summary>
        /// AddMarker
        /// </summary>
        public override void AddMarker(string marker)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The marker text is logged before the inner service adds it to the journal.
				m_objHelper.CallMethod(lIndex, "AddMarker", new object[]{marker});
                m_objInnerService.AddMarker(marker);
				m_objHelper.ReturnFunction(lIndex, "AddMarker", false, null);
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// CancelPrintContent
        /// </summary>
        public override void CancelPrintContent()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Cancelling passes no arguments, so a null list is logged.
				m_objHelper.CallMethod(lIndex, "CancelPrintContent", null);
                m_objInnerService.CancelPrintContent();
				m_objHelper.ReturnFunction(lIndex, "CancelPrintContent", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// CancelQueryContent
        /// </summary>
        public override void CancelQueryContent()
        {
			long lIndex = GetCallIndex();
            try
            {
				// The cancel request is logged, then forwarded to the inner service.
				m_objHelper.CallMethod(lIndex, "CancelQueryContent", null);
                m_objInnerService.CancelQueryContent();
				m_objHelper.ReturnFunction(lIndex, "CancelQueryContent", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ClearInput
        /// </summary>
        public override void ClearInput()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Clearing input is forwarded with a null argument list recorded.
				m_objHelper.CallMethod(lIndex, "ClearInput", null);
                m_objInnerService.ClearInput();
				m_objHelper.ReturnFunction(lIndex, "ClearInput", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ClearOutput
        /// </summary>
        public override void ClearOutput()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Clearing output is logged and forwarded with no arguments.
				m_objHelper.CallMethod(lIndex, "ClearOutput", null);
                m_objInnerService.ClearOutput();
				m_objHelper.ReturnFunction(lIndex, "ClearOutput", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// EraseMedium
        /// </summary>
        public override void EraseMedium()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Erasing is done entirely by the inner service. The wrapper only records the call
				// and its outcome.
				m_objHelper.CallMethod(lIndex, "EraseMedium", null);
                m_objInnerService.EraseMedium();
				m_objHelper.ReturnFunction(lIndex, "EraseMedium", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// InitializeMedium
        /// </summary>
        public override void InitializeMedium(string mediumId)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The medium id string is logged as the single argument.
				m_objHelper.CallMethod(lIndex, "InitializeMedium", new object[]{mediumId});
                m_objInnerService.InitializeMedium(mediumId);
				m_objHelper.ReturnFunction(lIndex, "InitializeMedium", false, null);
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// PrintContent
        /// </summary>
        public override void PrintContent(string fromMarker, string toMarker)
        {
			long lIndex = GetCallIndex();
            try
            {
				// Both marker bounds are logged in call order, from marker first and to marker
				// second.
				m_objHelper.CallMethod(lIndex, "PrintContent", new object[]{fromMarker, toMarker});
                m_objInnerService.PrintContent(fromMarker, toMarker);
				m_objHelper.ReturnFunction(lIndex, "PrintContent", false, null);
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// PrintContentFile
        /// </summary>
        public override void PrintContentFile(string fileName)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The file name is logged before the inner service prints it.
				m_objHelper.CallMethod(lIndex, "PrintContentFile", new object[]{fileName});
                m_objInnerService.PrintContentFile(fileName);
				m_objHelper.ReturnFunction(lIndex, "PrintContentFile", false, null);
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// QueryContent
        /// </summary>
        public override void QueryContent(string fileName, string fromMarker, string toMarker)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The file name and both markers are logged in the same order they are passed on.
				m_objHelper.CallMethod(lIndex, "QueryContent", new object[]{fileName, fromMarker, toMarker});
                m_objInnerService.QueryContent(fileName, fromMarker, toMarker);
				m_objHelper.ReturnFunction(lIndex, "QueryContent", false, null);
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ResumePrintContent
        /// </summary>
        public override void ResumePrintContent()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Resume requests carry no arguments and are logged with null.
				m_objHelper.CallMethod(lIndex, "ResumePrintContent", null);
                m_objInnerService.ResumePrintContent();
				m_objHelper.ReturnFunction(lIndex, "ResumePrintContent", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// ResumeQueryContent
        /// </summary>
        public override void ResumeQueryContent()
        {
			long lIndex = GetCallIndex();
            try
            {
				// The resume request is logged, then forwarded.
				m_objHelper.CallMethod(lIndex, "ResumeQueryContent", null);
                m_objInnerService.ResumeQueryContent();
				m_objHelper.ReturnFunction(lIndex, "ResumeQueryContent", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveCurrentMarker
        /// </summary>
        public override string RetrieveCurrentMarker(MarkerType markerType)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The marker type enum is logged as a boxed argument.
				m_objHelper.CallMethod(lIndex, "RetrieveCurrentMarker", new object[]{markerType});
                string retVal = m_objInnerService.RetrieveCurrentMarker(markerType);
				// The marker string returned by the inner service is logged and returned
				// unchanged.
				m_objHelper.ReturnFunction(lIndex, "RetrieveCurrentMarker", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveMarker
        /// </summary>
        public override string RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The marker type and both numbers are logged in the order the inner service
				// receives them.
				m_objHelper.CallMethod(lIndex, "RetrieveMarker", new object[]{markerType, sessionNumber, documentNumber});
                string retVal = m_objInnerService.RetrieveMarker(markerType, sessionNumber, documentNumber);
				m_objHelper.ReturnFunction(lIndex, "RetrieveMarker", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveMarkerByDateTime
        /// </summary>
        public override string RetrieveMarkerByDateTime(MarkerType markerType, string dateTime, string markerNumber)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The date-time and marker number are logged as strings exactly as the caller gave
				// them.
				m_objHelper.CallMethod(lIndex, "RetrieveMarkerByDateTime", new object[]{markerType, dateTime, markerNumber});
                string retVal = m_objInnerService.RetrieveMarkerByDateTime(markerType, dateTime, markerNumber);
				m_objHelper.ReturnFunction(lIndex, "RetrieveMarkerByDateTime", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// RetrieveMarkersDateTime
        /// </summary>
        public override string RetrieveMarkersDateTime(string marker)
        {
			long lIndex = GetCallIndex();
            try
            {
				// The marker is logged, and the inner service's answer is logged below before
				// being returned.
				m_objHelper.CallMethod(lIndex, "RetrieveMarkersDateTime", new object[]{marker});
                string retVal = m_objInnerService.RetrieveMarkersDateTime(marker);
				m_objHelper.ReturnFunction(lIndex, "RetrieveMarkersDateTime", true, retVal);
                return retVal;
            }
            catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// SuspendPrintContent
        /// </summary>
        public override void SuspendPrintContent()
        {
			long lIndex = GetCallIndex();
            try
            {
				// The suspend request is logged and forwarded with no arguments.
				m_objHelper.CallMethod(lIndex, "SuspendPrintContent", null);
                m_objInnerService.SuspendPrintContent();
				m_objHelper.ReturnFunction(lIndex, "SuspendPrintContent", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }
        }

        /// <summary>
        /// SuspendQueryContent
        /// </summary>
        public override void SuspendQueryContent()
        {
			long lIndex = GetCallIndex();
            try
            {
				// Like every other member, this is one traced pass-through. The inner call sits
				// between the call record and the return record.
				m_objHelper.CallMethod(lIndex, "SuspendQueryContent", null);
                m_objInnerService.SuspendQueryContent();
				m_objHelper.ReturnFunction(lIndex, "SuspendQueryContent", false, null);
			}
			catch(Exception excpt)
            {
                m_objHelper.ThrowException(lIndex, excpt);
                throw excpt;
            }   
        }
	}	
}
