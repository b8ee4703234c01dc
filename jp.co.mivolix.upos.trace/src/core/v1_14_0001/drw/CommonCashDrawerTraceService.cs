/*
 * Wraps another cash drawer service object so that every property read, property write, method
 * call and event passing through it is recorded by a shared trace helper. Each member follows the
 * same sequence: take a call index, log the entry, forward to the inner service, log the return,
 * and on any exception log it and rethrow. A derived class supplies the inner service and the
 * device name from its constructor. Open reads the trace settings from configuration and starts
 * the trace, and Close ends it. One static counter, guarded by a lock, numbers the traced calls of
 * every instance of every derived class.
 */
using System;
using System.Collections.Generic;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.drw
{
    /// <summary>
    /// This class provides a sample of a Service Object.
    /// 
    /// This class was built based upon the methodology outlined in Appendix E of the UnifiedPOS 1.9 specification
    /// Additionally the Service Object loading & instantiation, using the ServiceObject attribute, was also based
    /// upon the methodology provided in the UnifiedPOS 1.9 specification.
    /// 
    /// </summary>
    public abstract class CommonCashDrawerTraceService : CashDrawer
    {
        /// <summary>
        /// Call Index
        /// </summary>
        protected static long g_lCallIndex = 0;

        /// <summary>
        /// Call Index Lock
        /// </summary>
        protected static object g_objCountLock = null;

        /// <summary>Inner service object.</summary>
        protected CashDrawer m_objInnerService;

        /// <summary>Object for trace.</summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>Device category name.</summary>
        protected string m_strDeviceCategory;

        /// <summary>Device name.</summary>
        protected string m_strDeviceName;

        /// <summary>
        /// Static Constructor
        /// </summary>
        static CommonCashDrawerTraceService()
        {
            // Runs once, before any static member of this class is used, so GetCallIndexCount
            // always has a non-null object to lock on. Because the lock and the counter are static
            // fields of this base class, all derived services share one numbering sequence.
            g_objCountLock = new object();
        }

        /// <summary>
        /// Create Shared Call Index Count
        /// </summary>
        /// <returns>count</returns>
        protected static long GetCallIndexCount()
        {
            // The increment and the read happen under the same lock, so two threads never get the
            // same number. For example, if the counter is at 41 and two calls arrive together, one
            // receives 42 and the other 43, in whichever order they win the lock.
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                // The value is read inside the lock. Reading g_lCallIndex after leaving the lock
                // could return a number that another thread had already advanced.
                return g_lCallIndex;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// This should not fail under normal circumstance.  
        /// Since the user has little control over the success of this method, one of two things should occur:
        /// A) Ignore any exception and just allow the object to continue as if no trace service is available.
        /// B) Record the exception and retry again later at a time when the user has greater control over the process.
        /// </remarks>
        public CommonCashDrawerTraceService()
        {
            // The base constructor runs before the derived constructor body, so the helper already
            // exists when a derived class calls CreateServiceInstance on it to build the inner
            // service.
            m_objHelper = new CommonTraceServiceHelper();

            // The category is fixed here, but the device name stays null until the derived
            // constructor sets it. Open later passes both values to InitializeDeviceInformation.
            m_strDeviceCategory = "CashDrawer";
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CommonCashDrawerTraceService()
        {
            // The finalizer only drops the two references. It neither closes the inner service nor
            // ends the trace, so Close is the only place in this class that calls EndTrace on
            // success.
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Get the call index.
        /// </summary>
        /// <returns>call index</returns>
        protected long GetCallIndex()
        {
            // Zero is the index for every call made while the helper is not in trace mode, so the
            // shared counter advances only for traced calls. For example, with the counter at 5
            // and tracing off, ten calls all get 0 and the counter stays at 5.
            long lCallIndex = 0;

            if (m_objHelper.IsTraceMode())
            {
                lCallIndex = GetCallIndexCount();
            }

            return (lCallIndex);
        }

        #region Abstract method CapStatus implementation

        /// <summary>
        /// Get CapStatus.
        /// </summary>
        public override bool CapStatus
        {
            get
            {
                // Every getter in this class uses this shape. It takes an index, logs the property
                // read, reads the inner service's value, logs that value with the flag set to
                // true, and then returns the value unchanged.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatus");

                    // If no inner service was assigned, this read throws a NullReferenceException.
                    // The catch below logs it and rethrows it like any other failure.
                    bool returnValue = m_objInnerService.CapStatus;

                    m_objHelper.ReturnFunction(lCallIndex, "CapStatus", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    // The failure is logged under the same index as the entry record, which pairs
                    // the two in the trace. The rethrow means the wrapper never swallows an error
                    // from the inner service or from the helper.
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Get CapStatusMultiDrawerDetect.
        /// </summary>
        public override bool CapStatusMultiDrawerDetect
        {
            get
            {
                // The same pattern as CapStatus. Only the property name and the forwarded member
                // differ, and both must stay in step if this block is copied.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatusMultiDrawerDetect");

                    bool returnValue = m_objInnerService.CapStatusMultiDrawerDetect;

                    m_objHelper.ReturnFunction(lCallIndex, "CapStatusMultiDrawerDetect", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        #endregion

        #region Abstract method DrawerOpened implementation

        /// <summary>
        /// Get DrawerOpened.
        /// </summary>
        public override bool DrawerOpened
        {
            get
            {
                // The drawer state is read from the inner service on every access. The wrapper
                // caches nothing, so two reads can return different values.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DrawerOpened");

                    bool returnValue = m_objInnerService.DrawerOpened;

                    m_objHelper.ReturnFunction(lCallIndex, "DrawerOpened", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        #endregion

        #region Abstract method CapPowerReporting implementation
        /// <summary>
        /// Get the power reporting capabilities of the Service Object
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                // The PowerReporting enum value is passed to ReturnFunction as an object, so it is
                // boxed for logging. The caller still receives the typed value.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");

                    PowerReporting returnValue = m_objInnerService.CapPowerReporting;

                    m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method CapStatisticReporting implementation
        /// <summary>
        /// Get CapStatisticsReporting.
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                // The property name logged here must match the overridden member,
                // CapStatisticsReporting. The surrounding region label spells it differently.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");

                    bool returnValue = m_objInnerService.CapStatisticsReporting;

                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method CapUpdateStatistics implementation
        /// <summary>
        /// Get CapUpdateStatistics.
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                // A plain pass-through of the inner service's capability flag, traced as a
                // property read.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");

                    bool returnValue = m_objInnerService.CapUpdateStatistics;

                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method CheckHealthText implementation
        /// <summary>
        /// Get CheckHealthText.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                // A null or empty text from the inner service is logged and returned as it is. The
                // wrapper does no substitution.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");

                    string returnValue = m_objInnerService.CheckHealthText;

                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method Claimed implementation
        /// <summary>
        /// Get Claimed.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                // Only the claimed state is read here. Claim and Release further down are what
                // change it on the inner service.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");

                    bool returnValue = m_objInnerService.Claimed;

                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method DeviceDescription implementation
        /// <summary>
        /// Get the device description from Service Object.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                // The description comes from the inner service, so callers see the wrapped
                // device's text, not any text describing this wrapper.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");

                    string returnValue = m_objInnerService.DeviceDescription;

                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method DeviceEnabled implementation

        /// <summary>
        /// Get or Set the Enable value of Service Object.
        /// </summary>
        public override bool DeviceEnabled
        {
            /// <summary>
            /// Get the Enable value.
            /// </summary>
            get
            {
                // The getter half of DeviceEnabled, traced with the same pattern as the read-only
                // properties.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");

                    bool returnValue = m_objInnerService.DeviceEnabled;

                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }

            /// <summary>
            /// Set the Enable value.
            /// </summary>
            set
            {
                // Setters log the new value with CallSetProperty before assigning it. They finish
                // with the flag false and a null value because a setter returns nothing.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);

                    // If the inner setter throws, the trace holds the attempted value followed by
                    // the exception, with no return record.
                    m_objInnerService.DeviceEnabled = value;

                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method DeviceName implementation
        /// <summary>
        /// Get the device Name from Service Object.
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");

                    string returnValue = m_objInnerService.DeviceName;

                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method FreezeEvents implementation

        /// <summary>
        /// Get or Set the FreezeEvents.
        /// </summary>
        public override bool FreezeEvents
        {
            /// <summary>
            /// Get the FreezeEvents.
            /// </summary>
            get
            {
                // The FreezeEvents getter reports the inner service's setting, not any state held
                // by this wrapper.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");

                    bool returnValue = m_objInnerService.FreezeEvents;

                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }

            /// <summary>
            /// Set the FreezeEvents.
            /// </summary>
            set
            {
                // The freeze setting is applied only to the inner service. The events this wrapper
                // relays come from the inner service's events, so freezing there governs what
                // reaches the subscribers here.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);

                    m_objInnerService.FreezeEvents = value;

                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method PowerNotify implementation

        /// <summary>
        /// Get or set power notification.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            /// <summary>
            /// Get the power notification.
            /// </summary>
            get
            {
                // The PowerNotify getter, traced as an ordinary property read.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");

                    PowerNotification returnValue = m_objInnerService.PowerNotify;

                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }

            /// <summary>
            /// Set the power notification.
            /// </summary>
            set
            {
                // The requested PowerNotification value is logged before it is forwarded. A
                // rejected value therefore appears in the trace just before its exception.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);

                    m_objInnerService.PowerNotify = value;

                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method PowerState implementation
        /// <summary>
        /// Get status related to recent change in overall power condition.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                // The PowerState value is forwarded as the inner service reports it, with the enum
                // boxed for the trace entry.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerState");

                    PowerState returnValue = m_objInnerService.PowerState;

                    m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method ServiceObjectDescription implementation
        /// <summary>
        /// Get device's service object description.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                // This returns the inner service object's description, not the one declared for
                // this wrapper type.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");

                    string returnValue = m_objInnerService.ServiceObjectDescription;

                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method ServiceObjectVersion implementation
        /// <summary>
        /// Get device's service object version.
        /// </summary>
        public override System.Version ServiceObjectVersion
        {
            get
            {
                // The Version reference from the inner service is logged and returned. No new
                // Version object is created here.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");

                    System.Version returnValue = m_objInnerService.ServiceObjectVersion;

                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method State implementation
        /// <summary>
        /// Get the current state of the device's object.
        /// </summary>
        public override ControlState State
        {
            get
            {
                // The control state is read fresh from the inner service on every access.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");

                    ControlState returnValue = m_objInnerService.State;

                    m_objHelper.ReturnFunction(lCallIndex, "State", true, returnValue);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method WaitForDrawerClose implementation
        /// <summary>
        /// wait for closing drawer.
        /// </summary>
        /// <param name="beepTimeout">beep timeout</param>
        /// <param name="beepFrequency">beep frequency</param>
        /// <param name="beepDuration">beep duration</param>
        /// <param name="beepDelay">beep delay</param>
        public override void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay)
        {
            // The four beep arguments are logged in the same order in which they are forwarded.
            // The entry record is written before the inner call, so a call that never returns
            // leaves only that entry, with no return record.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "WaitForDrawerClose", beepTimeout, beepFrequency, beepDuration, beepDelay);

                m_objInnerService.WaitForDrawerClose(beepTimeout, beepFrequency, beepDuration, beepDelay);

                m_objHelper.ReturnFunction(lCallIndex, "WaitForDrawerClose", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method OpenDrawer implementation
        /// <summary>
        /// Open drawer.
        /// </summary>
        public override void OpenDrawer()
        {
            // Passing null as the argument list to CallMethod marks a call that takes no
            // arguments. The same convention is used for the other parameterless methods.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "OpenDrawer", null);

                m_objInnerService.OpenDrawer();

                m_objHelper.ReturnFunction(lCallIndex, "OpenDrawer", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method UpdateStatistics_1 implementation
        /// <summary>
        /// Update a statistics.
        /// </summary>
        /// <param name="statistics">Pre-defined statistics category.</param>
        /// <param name="value">New value of the statistics.</param>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            // The category and the value are logged as two separate arguments, then passed to the
            // inner overload with the same signature.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);

                m_objInnerService.UpdateStatistics(statistics, value);

                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method UpdateStatistics_2 implementation
        /// <summary>
        /// Update the statistics.
        /// </summary>
        /// <param name="statistics">list of statistics to update.</param>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // The array is wrapped in a one-element object array so that the trace records it
                // as a single argument. If CallMethod takes a params object array, a Statistic
                // array passed directly would be treated as the argument list itself.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });

                m_objInnerService.UpdateStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method UpdateStatistic implementation
        /// <summary>
        /// Update a statistics.
        /// </summary>
        /// <param name="name">Name of statistics.</param>
        /// <param name="value">Statistics value.</param>
        public override void UpdateStatistic(string name, object value)
        {
            // The statistic name and the value are both logged before forwarding, so a null name
            // is recorded as null before the inner service rejects or accepts it.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);

                m_objInnerService.UpdateStatistic(name, value);

                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method RetrieveStatistic implementation
        /// <summary>
        /// Retrieve statistic.
        /// </summary>
        /// <param name="statistic">statistic.</param>
        /// <returns>Statistics data.</returns>
        public override string RetrieveStatistic(string statistic)
        {
            // The statistic name is logged on entry and the string result on return, using the
            // same index for both.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);

                string returnValue = m_objInnerService.RetrieveStatistic(statistic);

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, returnValue);
                return (returnValue);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method RetrieveStatistics_1 implementation
        /// <summary>
        /// Retrieve statistics.
        /// </summary>
        /// <param name="statistics">list of statistics names.</param>
        /// <returns>Statistics data.</returns>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // The string array is wrapped for the same reason as in UpdateStatistics.
                // Otherwise each name could be logged as a separate argument instead of one list.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });

                string returnValue = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, returnValue);
                return (returnValue);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method RetrieveStatistics_2 implementation
        /// <summary>
        /// Retrieve statistics.
        /// </summary>
        /// <param name="statistics">Pre-defined statistics names.</param>
        /// <returns>Statistics data.</returns>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            // The category overload passes the enum value directly, because a single non-array
            // value needs no wrapping.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);

                string returnValue = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, returnValue);
                return (returnValue);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method RetrieveStatistics_3 implementation
        /// <summary>
        /// Retrieve statistics.
        /// </summary>
        /// <returns>Statistics data.</returns>
        public override string RetrieveStatistics()
        {
            // The parameterless overload logs a null argument list and forwards to the inner
            // method with no arguments.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);

                string returnValue = m_objInnerService.RetrieveStatistics();

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, returnValue);
                return (returnValue);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method ResetStatistic implementation
        /// <summary>
        /// Reset statistics.
        /// </summary>
        /// <param name="statistic">Name of statistics.</param>
        public override void ResetStatistic(string statistic)
        {
            // Resets one named statistic on the inner service. As a void method, it ends with the
            // flag false and a null value.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);

                m_objInnerService.ResetStatistic(statistic);

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method ResetStatistics_1 implementation
        /// <summary>
        /// Reset statistics.
        /// </summary>
        /// <param name="statistics">List of statistics names.</param>
        public override void ResetStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // Wrapped for the same reason as the other string-array overloads, so the whole
                // name list is logged as one argument.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method ResetStatistics_2 implementation
        /// <summary>
        /// Reset statistics.
        /// </summary>
        /// <param name="statistics">Pre-defined statistics names.</param>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            // The enum overload of ResetStatistics, forwarded with the value unchanged.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method ResetStatistics_3 implementation
        /// <summary>
        /// Reset statistics.
        /// </summary>
        public override void ResetStatistics()
        {
            // The parameterless ResetStatistics, logged with a null argument list.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);

                m_objInnerService.ResetStatistics();

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method Release implementation
        /// <summary>
        /// Release.
        /// </summary>
        public override void Release()
        {
            // Release is traced like any other method. The trace keeps running until Close, so
            // calls made after Release are still recorded.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Release", null);

                m_objInnerService.Release();

                m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method DirectIO implementation
        /// <summary>
        /// Perform device-specific operation.
        /// </summary>
        /// <param name="command">The command to be issued to the device.</param>
        /// <param name="data">Additional information that is passed to the device.</param>
        /// <param name="obj">Additional information (object) that is passed to the device.</param>
        /// <returns>An array of data elements or non-array information returned by the device.</returns>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            // The command, the data value and the object are logged in forwarding order, and the
            // DirectIOData result is logged before it is returned.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);

                DirectIOData returnValue = m_objInnerService.DirectIO(command, data, obj);

                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, returnValue);
                return (returnValue);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method Open implementation

        /// <summary>
        /// Open
        /// </summary>
        public override void Open()
        {
            // Open reads three configuration values: the trace file, the maximum size and the
            // tracing switch. The call to base reads this service object's own configuration, not
            // the inner service's.
            string strFile = base.GetConfigurationProperty("mivolix.trace.file");

            string strMax = base.GetConfigurationProperty("mivolix.trace.max.size");

            string strTrace = base.GetConfigurationProperty("mivolix.tracing");

            int iMax = 0;

            bool bTrace = false;

            // Tracing can only be switched on when all three settings exist. If any one is
            // missing, parsing is skipped, bTrace stays false and iMax stays 0.
            if (strFile != null && strMax != null && strTrace != null)
            {
                try
                {
                    // The configured size is multiplied by 1024. For example, "512" gives 524288.
                    // A non-numeric or out-of-range string makes Int32.Parse throw, which leaves
                    // iMax at 0 and tracing off.
                    iMax = Int32.Parse(strMax) * 1024;

                    // Boolean.Parse accepts only "true" or "false", in any letter case and with
                    // surrounding spaces allowed. A value such as "1" or "yes" throws and turns
                    // tracing off.
                    bTrace = Boolean.Parse(strTrace);

                }
                catch (Exception)
                {
                    // When only Boolean.Parse fails, iMax keeps the size already parsed. The flag
                    // alone decides that tracing is off.
                    bTrace = false;
                }
            }

            string strLogicalName = null;

            // The logical name is read from the same configuration, and it may be null if that
            // entry is absent.
            strLogicalName = base.GetConfigurationProperty("LogicalName");

            // The device information is set before StartTrace, so it is already in place by the
            // time the trace begins.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);

            // StartTrace is called on every Open, even with tracing off, a null file name or a
            // zero size. The helper receives the flag and decides what to do with it.
            m_objHelper.StartTrace(bTrace, strFile, iMax);

            // The index is taken only after StartTrace, so the trace-mode check in GetCallIndex
            // sees whatever state StartTrace has just set up. The Open call can therefore be
            // numbered in its own trace.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Open", null);

                m_objInnerService.Open();

                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                // When the inner Open fails, the exception is logged first and then the trace is
                // ended, so the failure is the last record of that trace. The device stays
                // unopened, and Close does not have to end this trace.
                m_objHelper.EndTrace();
                throw ex;
            }
        }
        #endregion

        #region Abstract method Close implementation
        /// <summary>
        /// Close
        /// </summary>
        public override void Close()
        {
            // Close is traced like any other call, but on success it also shuts the trace down.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Close", null);

                m_objInnerService.Close();

                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
                // EndTrace comes after ReturnFunction so that the return of Close is still
                // recorded. If the inner Close throws, EndTrace is skipped and the trace stays as
                // it was.
                m_objHelper.EndTrace();
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method Claim implementation

        /// <summary>
        /// Claims the OPOS device for this instance of the Service Object.
        /// </summary>
        /// <param name="timeout">
        /// The maximum time, in milliseconds, to wait for the device to be claimed if it has already been claimed by another Device Interface instance. 
        /// If a value of zero is specified, the claim request returns immediately even if the device has not been claimed. 
        /// If the value is Device.Forever, the device waits indefinitely.
        /// </param>
        public override void Claim(int timeout)
        {
            // The timeout is logged exactly as the caller passed it, including zero or the forever
            // value. The inner service decides how long to wait.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Claim", timeout);

                m_objInnerService.Claim(timeout);

                m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method CheckHealth implementation

        /// <summary>
        /// internal diagnostic self-test.
        /// </summary>
        /// <param name="level">
        /// Specifies POS for .NET HealthCheckLevels.
        /// </param>
        /// <returns>
        /// Internal values which are set with the internal diagnosis.
        /// </returns>
        public override string CheckHealth(HealthCheckLevel level)
        {
            // The health-check level is logged on entry and the result text on return. Use
            // CheckHealthText to read the same outcome later.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);

                string returnValue = m_objInnerService.CheckHealth(level);

                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, returnValue);
                return (returnValue);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method CapCompareFirmwareVersion implementation

        /// <summary>
        /// Get CapCompareFirmwareVersion.
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                // Unlike the other boolean getters, this one logs the string form of the value
                // rather than the boolean itself.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");

                    bool returnValue = m_objInnerService.CapCompareFirmwareVersion;
                    // ToString on a bool gives "True" or "False", and that text is what
                    // ReturnFunction receives. The caller still gets the bool.
                    string strRet = returnValue.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strRet);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method CapUpdateFirmware implementation

        /// <summary>
        /// Get CapUpdateFirmware.
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                // This getter also logs the "True" or "False" text instead of the boolean.
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");

                    bool returnValue = m_objInnerService.CapUpdateFirmware;
                    string strRet = returnValue.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strRet);
                    return (returnValue);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Abstract method CompareFirmwareVersion implementation

        /// <summary>
        /// Compare firmware version.
        /// </summary>
        /// <param name="firmwareFileName">Firmware filename.</param>
        /// <returns>The result of comparison.</returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // The firmware methods finish with CallEndMethod instead of ReturnFunction. That call
            // carries the file name again along with the comparison result.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult returnValue = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Only a successful inner call reaches CallEndMethod. A failed comparison is
                // recorded through ThrowException instead.
                m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, returnValue);
                return (returnValue);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region Abstract method UpdateFirmware implementation

        /// <summary>
        /// Upgrades the firmware on the device using the specified firmware image. 
        /// </summary>
        /// <param name="firmwareFileName">Firmware filename.</param>
        public override void UpdateFirmware(string firmwareFileName)
        {
            // UpdateFirmware is traced at entry and again at completion with the same file name.
            // The inner call returns nothing, so no result is passed.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);

                m_objInnerService.UpdateFirmware(firmwareFileName);
                m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion
        #region Abstract event DirectIOEvent implementation

        /// <summary>
        /// The event information key for directio event.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// Subscriptions are held in a private event, and only this class's own handler is attached
        /// to the inner service. This lets every relayed event be traced once, however many
        /// subscribers there are.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // The inner service is hooked only when the first subscriber arrives. For example,
                // three additions produce one inner subscription and three entries in
                // TraceDirectIOEvent.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }

                TraceDirectIOEvent += value;
            }
            remove
            {
                // The subscriber is removed first, so the null check below sees whether it was the
                // last one.
                TraceDirectIOEvent -= value;

                if (TraceDirectIOEvent == null)
                {
                    // A new delegate can unhook the original one because delegate equality
                    // compares the target and the method. Unhooking only when the list empties
                    // keeps the inner subscription in step with the first add.
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }
        /// <summary>
        /// Occurs when sent from a device.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">event argument.</param>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            // This relay runs when the inner service raises DirectIOEvent, and it takes its own
            // call index so the event is traced like a call.
            long lCallIndex = GetCallIndex();

            try
            {
                // The event is logged before the subscribers run and closed with EndEvent after
                // they return. Records written by handlers therefore fall between the two.
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);

                if (TraceDirectIOEvent != null)
                {
                    // Subscribers receive the inner service's sender, not this wrapper, together
                    // with the same event arguments object.
                    TraceDirectIOEvent(sender, e);
                }

                m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                // An exception thrown by a subscriber is logged under this event's index and then
                // rethrown into the inner service's code that raised the event.
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region abstract event StatusUpdateEvent implementation

        /// <summary>
        /// The event information key for StatusUpdate event.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// The StatusUpdateEvent subscription works the same way as DirectIOEvent. There is one
        /// inner hook while at least one subscriber exists.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (TraceStatusUpdateEvent == null)
                {
                    // Only the first subscriber causes the inner service to be hooked. Later
                    // additions go into the private event alone.
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }

                TraceStatusUpdateEvent += value;
            }
            remove
            {
                // The subscriber is removed before checking whether any remain.
                TraceStatusUpdateEvent -= value;

                if (TraceStatusUpdateEvent == null)
                {
                    // The inner hook is removed once the last subscriber leaves. A later add then
                    // hooks the inner service again, so no status update is relayed twice.
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        /// <summary>
        /// Occurs when device has changed its status.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">event argument.</param>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            // The status update relay takes a call index the same way the DirectIO relay does.
            long lCallIndex = GetCallIndex();

            try
            {
                // The status update is logged before the subscribers run and closed with EndEvent
                // afterwards. The same arguments object is logged at both points.
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);

                if (TraceStatusUpdateEvent != null)
                {
                    // The sender passed on is the inner service's, so subscribers cannot tell from
                    // it that a wrapper sits in between.
                    TraceStatusUpdateEvent(sender, e);
                }

                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                // A failure in a status update subscriber is logged, then propagated back into the
                // inner service's event-raising path.
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion
    }
}
