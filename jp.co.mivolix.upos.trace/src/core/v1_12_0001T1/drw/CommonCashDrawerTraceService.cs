/*
 * Wraps an inner CashDrawer service so that each property access, method call and relayed event is
 * recorded through a helper and then forwarded. Each wrapped member takes a call index from a
 * counter shared by all instances, logs the entry, forwards to m_objInnerService, logs the return,
 * and on an exception logs it and rethrows it. Open reads the trace settings and starts tracing
 * before it forwards anything, and a successful Close ends it. A derived constructor must assign
 * m_objInnerService and m_strDeviceName, because the forwarding members dereference the inner
 * service and Open logs the name.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.drw
{
    /// <summary>
    /// Abstract because it never creates the inner service itself; a concrete drawer subclass
    /// supplies it and inherits every CashDrawer member as a forwarder.
    /// </summary>
    public abstract class CommonCashDrawerTraceService : CashDrawer
    {
        /// <summary>
        /// Service that every member forwards to; it is null until a derived constructor assigns it
        /// and is nulled again by the finalizer.
        /// </summary>
        protected CashDrawer m_objInnerService;
        /// <summary>
        /// Logging helper made in the constructor; entry, return, event and exception records all
        /// go through it, and Open configures it.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// Passed with m_strDeviceName to InitializeDeviceInformation in Open; the category is
        /// fixed by this class, while the name stays null unless a derived constructor sets it.
        /// </summary>
        protected string m_strDeviceCategory = null;
        protected string m_strDeviceName = null;

        /// <summary>
        /// Static, so one counter serves every instance of every subclass in the process, and
        /// indexes are unique across devices rather than per device; only GetCallIndexCount changes
        /// it.
        /// </summary>
        protected static long g_lCallIndex = 0;
        protected static object g_objCountLock = null;

        /// <summary>
        /// Creates the lock before any static member or instance can run, so GetCallIndexCount
        /// never locks on null.
        /// </summary>
        static CommonCashDrawerTraceService()
        {
            g_objCountLock = new object();
        }

        /// <summary>
        /// Pre-increments under the lock, so the first index handed out is 1 and two threads never
        /// get the same value: with the counter at 5, two concurrent calls receive 6 and 7 in some
        /// order.
        /// </summary>
        protected static Int64 GetCallIndexCount()
        {
            Int64 lIndex = 0;

            lock (g_objCountLock)
            {
                lIndex = ++g_lCallIndex;
            }
            return lIndex;
        }
    
        /// <summary>
        /// Only drops the references; it does not close or release the inner device.
        /// </summary>
        ~CommonCashDrawerTraceService()
        {
            m_objInnerService = null;
            m_objHelper = null;
        }
        
        /// <summary>
        /// Runs before any derived constructor body, so a subclass can already use m_objHelper when
        /// it creates the inner service.
        /// </summary>
        public CommonCashDrawerTraceService()
        {
            m_objHelper = new CommonTraceServiceHelper();
            m_strDeviceCategory = "CashDrawer";
        }

        /// <summary>
        /// Returns 0 without touching the counter when the helper is not in trace mode, so untraced
        /// calls all get index 0 and the counter only advances while tracing.
        /// </summary>
        protected Int64 GetCallIndex()
        {
            Int64 lIndex = 0;
            if (m_objHelper.IsTraceMode())
            {
                lIndex = GetCallIndexCount();
            }
            return lIndex;
        }

        /// <summary>
        /// Each wrapped getter follows this shape: log the read, read the inner value, log it
        /// together with true, and return it unchanged.
        /// </summary>
        public override bool CapStatus
        {
            get 
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStatus");
                    bool bRet = m_objInnerService.CapStatus;
                    m_objHelper.ReturnFunction(lIndex, "CapStatus", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    // The exception is recorded under the same index as the entry record, so the
                    // trace pairs the failure with its call, and then it is rethrown to the
                    // caller.
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        public override bool CapStatusMultiDrawerDetect
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStatusMultiDrawerDetect");
                    bool bRet = m_objInnerService.CapStatusMultiDrawerDetect;
                    m_objHelper.ReturnFunction(lIndex, "CapStatusMultiDrawerDetect", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read from the inner service on every access; nothing is cached here, so two reads can
        /// differ.
        /// </summary>
        public override bool DrawerOpened
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DrawerOpened");
                    bool bRet = m_objInnerService.DrawerOpened;
                    m_objHelper.ReturnFunction(lIndex, "DrawerOpened", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Enum results are logged as the enum value itself, unlike the firmware capabilities
        /// further down, which are logged as text.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");
                    PowerReporting enRet = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, enRet);

                    return enRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        public override bool CapStatisticsReporting
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");
                    bool bRet = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        public override bool CapUpdateStatistics
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");
                    bool bRet = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Whatever the inner service returns, including null or an empty string, is logged and
        /// returned as is.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CheckHealthText");
                    string strRet = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, strRet);

                    return strRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        
        /// <summary>
        /// Claim state lives in the inner service; this wrapper keeps no copy of it.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Claimed");
                    bool bRet = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lIndex, "Claimed", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }

        public override string DeviceDescription
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceDescription");
                    string strRet = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, strRet);

                    return strRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        
        public override bool DeviceEnabled
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");
                    bool bRet = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
            // Setters log the incoming value with CallSetProperty before assigning it, so the
            // record exists even when the inner setter throws.
            set 
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    // False and null stand in for a return value here, as in every void member of
                    // this class.
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        
        public override string DeviceName
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceName");
                    string strRet = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lIndex, "DeviceName", true, strRet);

                    return strRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        
        /// <summary>
        /// The relay handlers below do not consult this value; they pass on whatever the inner
        /// service raises.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FreezeEvents");
                    bool bRet = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, bRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
            set 
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }

        public override PowerNotification PowerNotify
        {
	        get 
	        {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerNotify");
                    PowerNotification enRet = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, enRet);

                    return enRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
	        }
	        // Same shape as the other setters: log the value, assign it to the inner service, then
	        // log the return.
	        set 
	        {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
	        }
        }

        /// <summary>
        /// Read-only here; the inner service is the only source of the power state.
        /// </summary>
        public override PowerState PowerState
        {
            get 
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerState");
                    PowerState enRet = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lIndex, "PowerState", true, enRet);

                    return enRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }

        public override string ServiceObjectDescription
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");
                    string strRet = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, strRet);

                    return strRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        
        /// <summary>
        /// Reports the inner service's version, not a version of this wrapper.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");
                    Version objRet = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, objRet);

                    return objRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        
        public override ControlState State
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "State");
                    ControlState enRet = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lIndex, "State", true, enRet);

                    return enRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
    
        /// <summary>
        /// The return record is written only after the inner call comes back, so a long blocking
        /// wait shows as a gap between the entry and return records.
        /// </summary>
        public override void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "WaitForDrawerClose", beepTimeout, beepFrequency, beepDuration, beepDelay);
                // The four beep values are passed on in the same order they were logged.
                m_objInnerService.WaitForDrawerClose(beepTimeout, beepFrequency, beepDuration, beepDelay);
                m_objHelper.ReturnFunction(lIndex, "WaitForDrawerClose", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        /// <summary>
        /// Passes null as the argument part of the entry record, as the other parameterless methods
        /// do.
        /// </summary>
        public override void OpenDrawer()
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "OpenDrawer", null);
                m_objInnerService.OpenDrawer();
                m_objHelper.ReturnFunction(lIndex, "OpenDrawer", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// Both the category and the value are logged in argument order before forwarding.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        /// <summary>
        /// The Statistic array goes straight to CallMethod, unlike the string arrays in
        /// RetrieveStatistics and ResetStatistics, which are wrapped first.
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", statistics);
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void UpdateStatistic(string name, object value)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        /// <summary>
        /// The returned string is logged with true and then returned unchanged.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistic", statistic);
                string strRet = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, strRet);

                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        public override string RetrieveStatistics(string[] statistics)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                // Wraps the array in a one-element object array, so the helper receives the whole
                // array as a single argument.
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[] { statistics });
                string strRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strRet);

                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        /// <summary>
        /// Logged under the same name as the other RetrieveStatistics overloads, so the trace tells
        /// them apart only by the logged arguments.
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", statistics);
                string strRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strRet);

                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        /// <summary>
        /// The parameterless overload logs null as its arguments, like OpenDrawer.
        /// </summary>
        public override string RetrieveStatistics()
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);
                string strRet = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strRet);

                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void ResetStatistic(string statistic)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistic", statistic);
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void ResetStatistics(string[] statistics)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                // Wrapped in a one-element object array for the same reason as in
                // RetrieveStatistics(string[]).
                m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void ResetStatistics(StatisticCategories statistics)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void ResetStatistics()
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        /// <summary>
        /// Forwarded unchanged; ownership after the call is whatever the inner service reports
        /// through Claimed.
        /// </summary>
        public override void Release()
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lIndex, "Release", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        /// <summary>
        /// Command, data and obj reach both the log and the inner service unchanged, and the
        /// returned DirectIOData reference is logged and then handed back.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "DirectIO", command, data, obj);
                DirectIOData objRet = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lIndex, "DirectIO", true, objRet);

                return objRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void Open()
        {
            // All three keys are read from this service object's configuration before any decision
            // about tracing is made.
            string strTraceFile = GetConfigurationProperty("mivolix.trace.file");
            string strMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
            string strTracingEnabled = GetConfigurationProperty("mivolix.tracing");

            int nMaxSize = 0;
            bool bTraceEnabled = false;

            // Tracing stays off unless all three keys exist; if any key is missing, nMaxSize stays
            // 0 and bTraceEnabled stays false.
            if ((strTraceFile != null) && (strMaxSize != null) && (strTracingEnabled != null))
            {
                try
                {
                    // The size is read in kilobytes, so "512" gives 524288. A non-numeric size
                    // sends control to the catch. bool.Parse accepts "true" or "True" but not "1",
                    // and if only that parse fails, nMaxSize keeps its computed value while
                    // tracing stays off.
                    nMaxSize = int.Parse(strMaxSize) * 1024;
                    bTraceEnabled = bool.Parse(strTracingEnabled);
                }
                catch
                {
                    bTraceEnabled = false;
                }
            }

            String LogName = null;
            // The logical name is passed to the helper together with the category and device name,
            // so trace records can identify the device.
            LogName = GetConfigurationProperty("LogicalName");
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, LogName);
            // Runs before GetCallIndex, so the index for Open is taken with the trace settings
            // that were just applied.
            m_objHelper.StartTrace(bTraceEnabled, strTraceFile, nMaxSize);

            Int64 lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lIndex, "Open", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                // A failed Open ends the trace it started, after logging the failure, so the trace
                // does not stay running for a device that did not open.
                m_objHelper.EndTrace();
                throw e;
            }
        }
        
        public override void Close()
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lIndex, "Close", false, null);
                // EndTrace runs only after the inner Close succeeds and its return is logged; if
                // Close throws, the trace stays open and later calls are still recorded.
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void Claim(int timeout)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "Claim", timeout);
                // The timeout is passed through unchanged, so its meaning is decided by the inner
                // service.
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lIndex, "Claim", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override string CheckHealth(HealthCheckLevel level)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "CheckHealth", level);
                // The health text returned by the inner call is logged and returned; the
                // CheckHealthText property reads it again separately from the inner service.
                string strRet = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, strRet);

                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");
                    bool bRet = m_objInnerService.CapCompareFirmwareVersion;
                    // The capability is logged in its string form, for example "True", while the
                    // bool itself is returned.
                    string strRet = bRet.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        
        public override bool CapUpdateFirmware
        {
            get
            {
                Int64 lIndex = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");
                    bool bRet = m_objInnerService.CapUpdateFirmware;
                    string strRet = bRet.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strRet);

                    return bRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }

        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult enRet = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Completion is recorded with CallEndMethod rather than ReturnFunction, passing
                // the file name again together with the result.
                m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", firmwareFileName, enRet);

                return enRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        
        public override void UpdateFirmware(string firmwareFileName)
        {
            Int64 lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // Also uses CallEndMethod, with the file name but no result, since the inner call
                // returns nothing.
                m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Holds this wrapper's own subscribers, separate from the inner service's event list,
        /// which holds only the relay handler.
        /// </summary>
        private DirectIOEventHandler DirectIOEventDelegate;
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // The relay is attached to the inner service only when the first subscriber
                // arrives, so the inner service raises into this wrapper once, however many
                // subscribers there are.
                if (DirectIOEventDelegate == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }


                DirectIOEventDelegate += value;
            }

            remove
            {
                DirectIOEventDelegate -= value;

                // Detaches the relay once the last subscriber is gone. A new delegate over the
                // same target and method compares equal, so it removes the relay added in add.
                if (DirectIOEventDelegate == null)
                {
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }
        /// <summary>
        /// Private accessors that change the same delegate field under
        /// MethodImplOptions.Synchronized, which locks on this instance; unlike the public event,
        /// they never attach or detach the relay on the inner service.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                DirectIOEventDelegate += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                DirectIOEventDelegate -= value;
            }
        }

        /// <summary>
        /// Runs on whatever thread the inner service raises from. It logs the event, calls the
        /// subscribers with the inner sender and arguments, and then logs the end.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            Int64 lIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);

                // With no subscribers, the event is still logged as fired and ended.
                if (DirectIOEventDelegate != null)
                {
                    DirectIOEventDelegate(sender, e);
                }
                m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                // An exception from a subscriber is logged and rethrown into the inner service's
                // raising code, and no EndEvent record is written for that event.
                m_objHelper.ThrowException(lIndex, ex);
                throw ex;
            }
        }
        /// <summary>
        /// Subscribers to the status relay; this event follows the same attach-on-first,
        /// detach-on-last scheme as DirectIOEvent.
        /// </summary>
        private StatusUpdateEventHandler StatusUpdateEventDelegate;
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (StatusUpdateEventDelegate == null)
                {
                    // Attached only for the first subscriber, so the inner service has one relay
                    // regardless of how many handlers this wrapper holds.
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }


                StatusUpdateEventDelegate += value;
            }

            remove
            {
                StatusUpdateEventDelegate -= value;

                // The relay is detached once the list becomes null, which happens when the last
                // subscriber is removed.
                if (StatusUpdateEventDelegate == null)
                {
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }
        /// <summary>
        /// Synchronized private accessors over the same field, which leave the inner subscription
        /// untouched.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                StatusUpdateEventDelegate += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                StatusUpdateEventDelegate -= value;
            }
        }

        /// <summary>
        /// Logs the status event, passes the inner sender and arguments to each subscriber, then
        /// logs its end under the same index.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            Int64 lIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);

                if (StatusUpdateEventDelegate != null)
                {
                    StatusUpdateEventDelegate(sender, e);
                }
                m_objHelper.EndEvent(lIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                // A subscriber's exception is logged under this event's index and rethrown to the
                // inner service's raising code.
                m_objHelper.ThrowException(lIndex, ex);
                throw ex;
            }
        }
    }
}
