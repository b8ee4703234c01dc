/*
 * Forwards cash drawer and common-control properties, methods and events to an inner CashDrawer
 * held in m_objInnerService, and writes a trace record through CommonTraceServiceHelper before and
 * after each forwarded call. When tracing is on, each call gets a number from a counter shared by
 * all instances, and 0 otherwise; that number links the call, return and exception records of one
 * call. Open is the only place that reads trace settings and starts the trace, and Close ends it
 * after a successful close. Inner-service events reach this object's subscribers through private
 * relay handlers that log before and after delivery.
 */
using System;
using Microsoft.PointOfService;
using System.Runtime.CompilerServices;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.drw
{
    /// <summary>
    /// Every override below follows one shape: take a call index, log the call, delegate to
    /// m_objInnerService, log the result, and on any exception log it and rethrow it to the caller.
    /// A derived class supplies the inner service and the device name.
    /// </summary>
    public abstract class CommonCashDrawerTraceService : CashDrawer
    {
        /// <summary>
        /// The wrapped service that does the real work. This class never assigns it, so a derived
        /// class has to set it before any member is used; every member here dereferences it.
        /// </summary>
        protected CashDrawer m_objInnerService;

        /// <summary>
        /// Trace writer shared by all members of one instance; created in the constructor and given
        /// its settings in Open.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;


        /// <summary>
        /// Category passed to the helper in Open; fixed to the cash drawer category by the
        /// constructor.
        /// </summary>
        protected string m_strDeviceCategory;

        /// <summary>
        /// Not assigned in this class; whatever a derived class has stored here when Open runs is
        /// what InitializeDeviceInformation receives, including null.
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// Static, so one sequence is shared by every instance of every class derived from this one
        /// in the process; it starts at 0 and the first number handed out is 1.
        /// </summary>
        protected static long g_lCallIndex;

        /// <summary>
        /// Guards g_lCallIndex; created in the static constructor so it exists before any instance
        /// can ask for a number.
        /// </summary>
        protected static object g_objCountLock;


        /// <summary>
        /// Runs once before the first use of the type, which guarantees the lock object is not null
        /// when GetCallIndexCount first locks on it.
        /// </summary>
        static CommonCashDrawerTraceService()
        {
            g_objCountLock = new Object();
        }

        /// <summary>
        /// Returns the next number in the shared sequence, for example 1, 2, 3 for three traced
        /// calls made from any threads.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            long lCallIndex;

            // Incrementing a long is not atomic, and the value is read inside the same lock, so
            // two threads can never receive the same number or skip one.
            lock (g_objCountLock)
            {
                g_lCallIndex++;

                lCallIndex = g_lCallIndex;
            }

            return lCallIndex;
        }



        /// <summary>
        /// Only prepares the helper and category; tracing stays unconfigured until Open reads the
        /// configuration.
        /// </summary>
        public CommonCashDrawerTraceService()
            : base()
        {
            m_objHelper = new CommonTraceServiceHelper();
            m_strDeviceCategory = "CashDrawer";
        }

        /// <summary>
        /// Drops the references to the inner service and helper; it closes and releases nothing, so
        /// Close and Release still have to be called by users of the object.
        /// </summary>
        ~CommonCashDrawerTraceService()
        {
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Gives the number used to tag one call's trace records, or 0 when tracing is off, so
        /// untraced calls never take the lock or advance the shared counter.
        /// </summary>
        protected long GetCallIndex()
        {
            long lCallIndex = 0;

            // The answer depends on the helper's state, which StartTrace in Open sets; if trace
            // mode is switched on, the next traced call gets the next shared number, for example 5
            // even if this instance has made no earlier traced calls.
            if (m_objHelper.IsTraceMode() == true)
            {
                lCallIndex = GetCallIndexCount();
            }

            return lCallIndex;
        }


        #region CashDrawerのプロパティ実装

        /// <summary>
        /// Example of the pattern used by every getter: a call record with the property name, the
        /// inner value read, a return record carrying that value, then the value returned
        /// unchanged.
        /// </summary>
        public override bool CapStatus
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatus");
                    bool bResult = m_objInnerService.CapStatus;
                    // The true flag goes with a returned value; void methods and setters pass
                    // false with null instead.
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatus", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    // The exception is logged under the same call index as the call record, then
                    // rethrown, so the caller still receives the inner service's exception.
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Same forwarding pattern; the inner service's value is passed through without
        /// interpretation.
        /// </summary>
        public override bool CapStatusMultiDrawerDetect
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatusMultiDrawerDetect");
                    bool bResult = m_objInnerService.CapStatusMultiDrawerDetect;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatusMultiDrawerDetect", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Reads the drawer state from the inner service on each access; nothing is cached here.
        /// </summary>
        public override bool DrawerOpened
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DrawerOpened");
                    bool bResult = m_objInnerService.DrawerOpened;
                    m_objHelper.ReturnFunction(lCallIndex, "DrawerOpened", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }

            }
        }

        #endregion


        #region Control(PosCommon)プロパティ

        /// <summary>
        /// The enumeration value is handed to the helper as an object for the return record and
        /// returned unchanged.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");

                    PowerReporting siResult = m_objInnerService.CapPowerReporting;

                    m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, siResult);
                    return siResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        public override bool CapStatisticsReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");

                    bool bResult = m_objInnerService.CapStatisticsReporting;

                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        public override bool CapUpdateStatistics
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");

                    bool bResult = m_objInnerService.CapUpdateStatistics;

                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// A null string from the inner service is logged and returned as is.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");

                    string bResult = m_objInnerService.CheckHealthText;

                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        public override bool Claimed
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");

                    bool bResult = m_objInnerService.Claimed;

                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        public override string DeviceDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");

                    string bResult = m_objInnerService.DeviceDescription;

                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// The getter and setter each take their own call index, so a read and a later write show
        /// up as two separate traced calls.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");

                    bool bResult = m_objInnerService.DeviceEnabled;

                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    // The requested value is logged before it is applied; if the inner setter
                    // throws, the trace holds a set request that never took effect, followed by
                    // the exception record.
                    m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);

                    m_objInnerService.DeviceEnabled = value;

                    // Setters return nothing, so the return record carries false and null.
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        public override string DeviceName
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");

                    string bResult = m_objInnerService.DeviceName;

                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwarded both ways; whether events are held back is decided entirely by the inner
        /// service.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");

                    bool bResult = m_objInnerService.FreezeEvents;

                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);

                    m_objInnerService.FreezeEvents = value;

                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwarded both ways with the same log, delegate, log order as DeviceEnabled.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");

                    PowerNotification siResult = m_objInnerService.PowerNotify;

                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, siResult);
                    return siResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);

                    m_objInnerService.PowerNotify = value;

                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-only; the inner service's power state is logged and returned.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerState");

                    PowerState siResult = m_objInnerService.PowerState;

                    m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, siResult);
                    return siResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        public override string ServiceObjectDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");

                    string bResult = m_objInnerService.ServiceObjectDescription;

                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Reports the inner service object's version, not a version of this wrapper.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");

                    Version bResult = m_objInnerService.ServiceObjectVersion;

                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, bResult);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// The control state comes from the inner service, so it reflects the inner Open, Claim,
        /// Enable and Close calls forwarded by this class.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");

                    ControlState siResult = m_objInnerService.State;

                    m_objHelper.ReturnFunction(lCallIndex, "State", true, siResult);
                    return siResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        #endregion


        #region CashDrawerのメソッド実装

        /// <summary>
        /// The four beep arguments are logged in order and passed on unchanged; the return record
        /// is written only once the inner call comes back, so the trace shows how long the wait
        /// lasted.
        /// </summary>
        public override void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "WaitForDrawerClose",
                    beepTimeout, beepFrequency, beepDuration, beepDelay);

                m_objInnerService.WaitForDrawerClose(beepTimeout, beepFrequency, beepDuration, beepDelay);

                m_objHelper.ReturnFunction(lCallIndex, "WaitForDrawerClose", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// No arguments, so null is passed as the argument list for the call record.
        /// </summary>
        public override void OpenDrawer()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "OpenDrawer", null);

                m_objInnerService.OpenDrawer();

                m_objHelper.ReturnFunction(lCallIndex, "OpenDrawer", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        #endregion

        #region Control(PosCommon)のメソッド

        /// <summary>
        /// The category and value are logged as two separate arguments before forwarding.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);

                m_objInnerService.UpdateStatistics(statistics, value);

                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // The array is wrapped in a one-element object array so it reaches the helper as
                // one argument; an array of reference type converts to object[], so passed bare to
                // an object-array parameter its elements would be taken as the argument list.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new Object[] { statistics });

                m_objInnerService.UpdateStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Name and value are logged and forwarded; validation of the name is left to the inner
        /// service.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);

                m_objInnerService.UpdateStatistic(name, value);

                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// The statistics text from the inner service is logged as the return value and returned
        /// unchanged.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);

                string bResult = m_objInnerService.RetrieveStatistic(statistic);

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, bResult);

                return bResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        public override string RetrieveStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // Wrapped for the same reason as in UpdateStatistics: the string array has to
                // appear as one argument.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new Object[] { statistics });

                string bResult = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, bResult);

                return bResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// The category overload is logged under the same method name as the array and no-argument
        /// overloads; the logged arguments are what tell them apart.
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);

                string bResult = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, bResult);

                return bResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        public override string RetrieveStatistics()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // The no-argument overload logs a null argument list.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);

                string bResult = m_objInnerService.RetrieveStatistics();

                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, bResult);

                return bResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwarded with the single name logged; the inner service decides what an unknown name
        /// does.
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);

                m_objInnerService.ResetStatistic(statistic);

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        public override void ResetStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // Wrapped so the string array is logged as one argument, as in the retrieve
                // overloads.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new Object[] { statistics });

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        public override void ResetStatistics()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);

                m_objInnerService.ResetStatistics();

                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwarded like any other method; ending the trace is left to Close.
        /// </summary>
        public override void Release()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// The command, data and object are logged as given, and the inner service's DirectIOData
        /// result is logged and returned as is.
        /// </summary>
        public override DirectIOData DirectIO(Int32 command, Int32 data, object obj)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "DirectIO",
                    command, data, obj);

                DirectIOData objResult = m_objInnerService.DirectIO(command, data, obj);

                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, objResult);
                return objResult;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Trace setup happens here and nowhere else: the settings are read from configuration, the
        /// helper is initialized, the trace is started, and only then is the inner Open forwarded
        /// and logged.
        /// </summary>
        public override void Open()
        {
            // Three configuration properties are read: the trace file, the maximum size and the
            // tracing flag; any of them may come back null.
            string strTraceFile = GetConfigurationProperty("mivolix.trace.file");
            string strMaxsize = GetConfigurationProperty("mivolix.trace.max.size");
            string strTraceMode = GetConfigurationProperty("mivolix.tracing");

            Int32 iMaxsize = 0;
            bool bTraceMode = false;

            // If any of the three is missing, tracing stays off and the maximum size stays 0;
            // StartTrace is still called with whatever file value was read.
            if (strTraceFile != null && strMaxsize != null && strTraceMode != null)
            {
                try
                {
                    // The setting is in kilobytes, for example "512" gives 524288. The product is
                    // computed in Int32, so settings above 2097151 do not fit. Boolean.Parse
                    // accepts "true" or "false" in any letter case.
                    iMaxsize = Int32.Parse(strMaxsize) * 1024;
                    bTraceMode = Boolean.Parse(strTraceMode);
                }
                catch (Exception)
                {
                    bTraceMode = false;
                }
            }

            // The logical name is passed to the helper together with the category and device name
            // to identify this device in the trace.
            string strLogicalDeviceName = null;
            strLogicalDeviceName = GetConfigurationProperty("LogicalName");

            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalDeviceName);

            // StartTrace comes before GetCallIndex so that the index for Open itself, and its call
            // record, already follow the trace mode just read.
            m_objHelper.StartTrace(bTraceMode, strTraceFile, iMaxsize);

            // Taken only after the trace has started; an index taken before StartTrace would
            // reflect the helper's earlier state.
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Open", null);

                m_objInnerService.Open();

                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception e)
            {
                // A failed inner Open is logged and the trace is ended before rethrowing, so a
                // later Open attempt starts the trace again from scratch.
                m_objHelper.ThrowException(lCallIndex, e);
                m_objHelper.EndTrace();

                throw e;
            }
        }

        /// <summary>
        /// The return record is written before EndTrace, so the successful Close is still captured
        /// in the trace.
        /// </summary>
        public override void Close()
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
                // Reached only when the inner Close succeeds; if it throws, the exception is
                // logged and the trace is left running.
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// The timeout is logged and passed on unchanged; blocking and the timeout's meaning are
        /// handled by the inner service.
        /// </summary>
        public override void Claim(Int32 timeout)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }

        }

        /// <summary>
        /// The level is logged, and the health text returned by the inner service is logged and
        /// returned.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);

                string bResult = m_objInnerService.CheckHealth(level);

                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, bResult);

                return bResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Unlike the other boolean getters, the return record gets the value's string form, "True"
        /// or "False", while the caller still receives the bool.
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");

                    bool bResult = m_objInnerService.CapCompareFirmwareVersion;
                    // Only the logged copy is converted; the returned value stays a bool.
                    string bRetValue = bResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, bRetValue);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Logged as text in the same way as CapCompareFirmwareVersion.
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                long lCallIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");

                    bool bResult = m_objInnerService.CapUpdateFirmware;
                    string bRetValue = bResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, bRetValue);
                    return bResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Closes its trace with CallEndMethod instead of ReturnFunction, passing the file name
        /// together with the inner result as the end record's values.
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);

                CompareFirmwareResult bResult = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

                m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", new Object[] { firmwareFileName, bResult });

                return bResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Also ends with CallEndMethod, logging the file name again once the inner update has
        /// returned without throwing.
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);

                m_objInnerService.UpdateFirmware(firmwareFileName);

                m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", new Object[] { firmwareFileName });
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        #endregion

        #region PoSCommonのイベント

        /// <summary>
        /// DirectIOイベント実装
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            // The first subscriber causes this object to subscribe its relay handler to the inner
            // service's event, so the inner event is hooked at most once however many handlers are
            // added here.
            add
            {
                // This check has to come before the add below; after the add, the field would no
                // longer be null for the first subscriber.
                if (this.TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent
                        += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                this.TraceDirectIOEvent += value;
            }
            // Mirrors add: removing the last subscriber also unhooks the relay handler from the
            // inner service.
            remove
            {
                this.TraceDirectIOEvent -= value;
                if (this.TraceDirectIOEvent == null)
                {
                    // A newly created delegate for the same instance method on the same object
                    // compares equal to the one added earlier, so this removal finds and removes
                    // it.
                    m_objInnerService.DirectIOEvent
                        -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// Holds this object's own subscribers; kept apart from the inner event so that logging can
        /// happen around delivery.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// Relay run by the inner service when it raises DirectIOEvent: logs the event, calls this
        /// object's subscribers, then logs the end of the event, all under one call index.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(Object sender, DirectIOEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                // Logged before any subscriber runs, so the event record appears even if a
                // subscriber throws.
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);

                if (TraceDirectIOEvent != null)
                {
                    // The inner service's sender is passed through unchanged, so subscribers see
                    // the inner object as the sender, not this wrapper.
                    TraceDirectIOEvent(sender, e);
                }

                m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                // An exception from a subscriber is logged and rethrown, so it propagates back
                // into the inner service's event-raising code.
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 状態変更イベント実装
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            // Same one-time hooking of the inner StatusUpdateEvent as for DirectIOEvent.
            add
            {
                if (this.TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent
                        += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                this.TraceStatusUpdateEvent += value;
            }
            remove
            {
                // The inner event is unhooked only when the last subscriber has been removed.
                this.TraceStatusUpdateEvent -= value;
                if (this.TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent
                        -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// Relay for inner status updates; it logs the event, delivers it, then logs its end, and
        /// logs and rethrows if a subscriber throws, as the DirectIO relay does.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(Object sender, StatusUpdateEventArgs e)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);

                if (TraceStatusUpdateEvent != null)
                {
                    // Status arguments reach subscribers exactly as the inner service produced
                    // them.
                    TraceStatusUpdateEvent(sender, e);
                }

                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion

    }
}
