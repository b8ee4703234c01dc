/*
 * Wraps an inner Scanner service and forwards each overridden property, method and event to it,
 * reporting every step to a CommonTraceServiceHelper. Each member takes a call index from
 * GetCallIndex and logs the call. It then delegates to m_objInnerService and logs the return, or
 * on an exception logs it under the same index and rethrows. The index counter is static, so all
 * instances of every subclass draw from one sequence. Subclasses must set m_objInnerService and
 * m_strDeviceName in their constructors. Open configures and starts tracing before its own call,
 * and Close ends it.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.core.v1_14_0001T1;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.scan{
    /// <summary>
    /// Base trace service class for scanner device.
    /// It inherit Microsoft.PointOfService.Scanner class,
    /// and all method, property, event are overridden it.
    /// </summary>
    public abstract class CommonScannerTraceService : Scanner
    {
        /// <summary>
        /// The device service object
        /// </summary>
        protected Scanner m_objInnerService;

        /// <summary>
        /// The helper object
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// Device Category
        /// </summary>
        protected string m_strDeviceCategory;

        /// <summary>
        /// Device Name
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// The call index
        /// </summary>
        protected static long g_lCallIndex;

        /// <summary>
        /// [static] The count lock
        /// </summary>
        protected static object g_objCountLock;

        /// <summary>
        /// static CommonScannerTraceService constructor 
        /// </summary>
        static CommonScannerTraceService()
        {
            // Creating the lock object in the static constructor ensures it exists before any
            // instance can call GetCallIndexCount; locking on a null reference would throw
            // ArgumentNullException.
            g_objCountLock = new object();
        }

        /// <summary>
        /// Gets the call index count.
        /// </summary>
        /// <returns></returns>
        protected static long GetCallIndexCount()
        {
            // The lock makes the increment and the read one atomic step, so two threads tracing at
            // once never receive the same index; the counter starts at 0, so the first index
            // handed out is 1, then 2, 3 and so on.
            lock (g_objCountLock)
            {
                CommonScannerTraceService.g_lCallIndex++;
                // Returning inside the lock yields the value this call just wrote, not one another
                // thread may have produced after it.
                return CommonScannerTraceService.g_lCallIndex;
            }
        }

        /// <summary>
        /// CommonScannerTraceService constructor
        /// </summary>
        public CommonScannerTraceService()
        {
            // The base constructor body runs before a subclass constructor body, so the helper
            // already exists when a subclass calls m_objHelper.CreateServiceInstance to build the
            // inner service.
            this.m_objHelper = new CommonTraceServiceHelper();
            // This category is passed to InitializeDeviceInformation in Open, together with
            // m_strDeviceName and the logical name.
            this.m_strDeviceCategory = "Scanner";
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~CommonScannerTraceService()
        {
            // The finalizer only drops the two references when the garbage collector finalizes
            // this wrapper; it calls neither Close nor EndTrace, so tracing ends only through
            // Close or a failed Open.
            this.m_objInnerService = null;
            this.m_objHelper = null;
        }

        /// <summary>
        /// Gets the call index.
        /// </summary>
        /// <returns></returns>
        protected long GetCallIndex()
        {
            // 0 is the index for every call made while trace mode is off, so untraced calls do not
            // advance the shared counter.
            long l = 0;
            if (this.m_objHelper.IsTraceMode())
            {
                // Only in trace mode is a fresh index drawn, so with two traced calls in a row the
                // first gets n and the second n + 1, and entries logged with the same number
                // belong to one call.
                l = GetCallIndexCount();
            }

            return l;
        }

        #region Property

        /// <summary>
        /// <see cref="Scanner.AutoDisable"/>
        /// </summary>
        public override bool AutoDisable
        {
            get
            {
                // The index is taken outside the try so the catch block can log the exception
                // under the same number as the call entry.
                long l = this.GetCallIndex();
                try
                {
                    // Logging the call before touching the inner service means a get that throws
                    // still leaves a call entry ahead of its exception entry.
                    this.m_objHelper.CallGetProperty(l, "AutoDisable");
                    bool ret = this.m_objInnerService.AutoDisable;
                    // The true flag marks that this call has a value to log; setters and void
                    // methods pass false with null instead.
                    this.m_objHelper.ReturnFunction(l, "AutoDisable", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    // Any failure, from the inner service or from the helper's own logging, is
                    // logged with this call's index and then thrown again to the caller.
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
            set
            {
                long l = this.GetCallIndex();
                try
                {
                    // The new value is logged before it is assigned, so a value the inner service
                    // rejects still appears in the trace ahead of the exception.
                    this.m_objHelper.CallSetProperty(l, "AutoDisable", value);
                    this.m_objInnerService.AutoDisable = value;
                    // A setter has no result, hence the false flag and the null value.
                    this.m_objHelper.ReturnFunction(l, "AutoDisable", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.DecodeData"/>
        /// </summary>
        public override bool DecodeData
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "DecodeData");
                    // No value is cached in the wrapper, so each read of the property reaches the
                    // inner service.
                    bool ret = this.m_objInnerService.DecodeData;
                    this.m_objHelper.ReturnFunction(l, "DecodeData", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
            set
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(l, "DecodeData", value);
                    // The value is forwarded unchanged; the wrapper itself does not check it.
                    this.m_objInnerService.DecodeData = value;
                    this.m_objHelper.ReturnFunction(l, "DecodeData", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.ScanData"/>
        /// </summary>
        public override byte[] ScanData
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "ScanData");
                    // The array is read once into ret, so the logged array and the returned array
                    // are the same reference rather than two separate reads of the property.
                    byte[] ret = this.m_objInnerService.ScanData;
                    this.m_objHelper.ReturnFunction(l, "ScanData", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.ScanDataLabel"/>
        /// </summary>
        public override byte[] ScanDataLabel
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "ScanDataLabel");
                    // As with ScanData, the one array read from the inner service is both logged
                    // and returned, and a null or empty array passes through as it is.
                    byte[] ret = this.m_objInnerService.ScanDataLabel;
                    this.m_objHelper.ReturnFunction(l, "ScanDataLabel", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.ScanDataType"/>
        /// </summary>
        public override BarCodeSymbology ScanDataType
        {
            get
            {
                long l = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(l, "ScanDataType");
                    BarCodeSymbology ret = this.m_objInnerService.ScanDataType;
                    // The symbology reported by the inner service is logged and returned without
                    // any mapping or check.
                    this.m_objHelper.ReturnFunction(l, "ScanDataType", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.DataCount"/>
        /// </summary>
        public override int DataCount
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "DataCount");
                    // The wrapper keeps no data queue of its own, so this count is entirely the
                    // inner service's.
                    int ret = this.m_objInnerService.DataCount;
                    this.m_objHelper.ReturnFunction(l, "DataCount", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.DataEventEnabled"/>
        /// </summary>
        public override bool DataEventEnabled
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "DataEventEnabled");
                    bool ret = this.m_objInnerService.DataEventEnabled;
                    this.m_objHelper.ReturnFunction(l, "DataEventEnabled", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
            set
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(l, "DataEventEnabled", value);
                    // Only the inner service's flag changes; data events then reach application
                    // handlers through m_objInnerService_DataEvent, and only if a handler is
                    // attached to DataEvent.
                    this.m_objInnerService.DataEventEnabled = value;
                    this.m_objHelper.ReturnFunction(l, "DataEventEnabled", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.CapPowerReporting"/>
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "CapPowerReporting");
                    // Capability values are read fresh on every get; this and the other Cap
                    // properties are read-only, so they only log a get call.
                    PowerReporting ret = m_objInnerService.CapPowerReporting;
                    this.m_objHelper.ReturnFunction(l, "CapPowerReporting", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.CapStatisticsReporting"/>
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "CapStatisticsReporting");
                    bool ret = m_objInnerService.CapStatisticsReporting;
                    this.m_objHelper.ReturnFunction(l, "CapStatisticsReporting", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.CapUpdateStatistics"/>
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "CapUpdateStatistics");
                    bool ret = m_objInnerService.CapUpdateStatistics;
                    this.m_objHelper.ReturnFunction(l, "CapUpdateStatistics", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.CheckHealthText"/>
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "CheckHealthText");
                    // The text is logged and returned as the inner service gives it, including
                    // when it is null or empty.
                    string ret = m_objInnerService.CheckHealthText;
                    this.m_objHelper.ReturnFunction(l, "CheckHealthText", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.Claimed"/>
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "Claimed");
                    // Claim and Release below are forwarded to the inner service, so they change
                    // what this property reports.
                    bool ret = m_objInnerService.Claimed;
                    this.m_objHelper.ReturnFunction(l, "Claimed", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.DeviceDescription"/>
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "DeviceDescription");
                    // The description comes from the inner service and is returned unchanged.
                    string ret = m_objInnerService.DeviceDescription;
                    this.m_objHelper.ReturnFunction(l, "DeviceDescription", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.DeviceEnabled"/>
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "DeviceEnabled");
                    bool ret = m_objInnerService.DeviceEnabled;
                    this.m_objHelper.ReturnFunction(l, "DeviceEnabled", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
            set
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(l, "DeviceEnabled", value);
                    // Enabling or disabling goes straight to the inner service; if it throws, the
                    // attempted value is already in the trace and the exception follows under the
                    // same index.
                    m_objInnerService.DeviceEnabled = value;
                    this.m_objHelper.ReturnFunction(l, "DeviceEnabled", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.DeviceName"/>
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "DeviceName");
                    // This is the inner service's own device name, not m_strDeviceName, which is
                    // only given to the helper in Open.
                    string ret = m_objInnerService.DeviceName;
                    this.m_objHelper.ReturnFunction(l, "DeviceName", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.FreezeEvents"/>
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "FreezeEvents");
                    bool ret = m_objInnerService.FreezeEvents;
                    this.m_objHelper.ReturnFunction(l, "FreezeEvents", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
            set
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(l, "FreezeEvents", value);
                    // If the inner service holds events back while frozen, none of the
                    // m_objInnerService_ handlers below run, so no event entries are logged
                    // meanwhile.
                    m_objInnerService.FreezeEvents = value;
                    this.m_objHelper.ReturnFunction(l, "FreezeEvents", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.PowerNotify"/>
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "PowerNotify");
                    PowerNotification ret = m_objInnerService.PowerNotify;
                    this.m_objHelper.ReturnFunction(l, "PowerNotify", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
            set
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(l, "PowerNotify", value);
                    // The notification setting is forwarded and logged like the other settable
                    // properties.
                    m_objInnerService.PowerNotify = value;
                    this.m_objHelper.ReturnFunction(l, "PowerNotify", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.PowerState"/>
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "PowerState");
                    // The power state is read from the inner service and logged as it is.
                    PowerState ret = m_objInnerService.PowerState;
                    this.m_objHelper.ReturnFunction(l, "PowerState", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.ServiceObjectDescription"/>
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "ServiceObjectDescription");
                    // Reports the inner service's description, not the text given in a subclass's
                    // ServiceObject attribute.
                    string ret = m_objInnerService.ServiceObjectDescription;
                    this.m_objHelper.ReturnFunction(l, "ServiceObjectDescription", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.ServiceObjectVersion"/>
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "ServiceObjectVersion");
                    // Likewise the version is the inner service's, independent of the version
                    // numbers in a subclass's ServiceObject attribute.
                    Version ret = m_objInnerService.ServiceObjectVersion;
                    this.m_objHelper.ReturnFunction(l, "ServiceObjectVersion", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.State"/>
        /// </summary>
        public override ControlState State
        {
            get
            {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "State");
                    // The control state lives in the inner service, so it follows the Open, Close,
                    // Claim and Release calls this wrapper forwards.
                    ControlState ret = m_objInnerService.State;
                    this.m_objHelper.ReturnFunction(l, "State", true, ret);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// <see cref="Scanner.ClearInput"/>
        /// </summary>
        public override void ClearInput()
        {
            long l = this.GetCallIndex();
            try
            {
                // For a method the argument list is logged rather than a property name alone; null
                // is passed here because ClearInput takes no arguments.
                this.m_objHelper.CallMethod(l, "ClearInput", null);
                m_objInnerService.ClearInput();
                this.m_objHelper.ReturnFunction(l, "ClearInput", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.ClearInputProperties"/>
        /// </summary>
        public override void ClearInputProperties()
        {
            long l = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(l, "ClearInputProperties", null);
                // No arguments again, so null is logged as the argument list.
                m_objInnerService.ClearInputProperties();
                this.m_objHelper.ReturnFunction(l, "ClearInputProperties", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.UpdateStatistics(StatisticCategories, object)"/>
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long l = this.GetCallIndex();
            try
            {
                // Both arguments are handed to the helper separately, so each is logged in order
                // before the inner call.
                this.m_objHelper.CallMethod(l, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                this.m_objHelper.ReturnFunction(l, "UpdateStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.UpdateStatistics(Statistic[])"/>
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long l = this.GetCallIndex();
            try
            {
                // Passed directly, a Statistic[] could convert through array covariance into the
                // object[] argument list itself, each element logged as its own argument; wrapping
                // it keeps the array as one argument.
                this.m_objHelper.CallMethod(l, "UpdateStatistics", new object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                this.m_objHelper.ReturnFunction(l, "UpdateStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.UpdateStatistic"/>
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long l = this.GetCallIndex();
            try
            {
                // The statistic name and its new value are logged as two arguments before the
                // inner update.
                this.m_objHelper.CallMethod(l, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                this.m_objHelper.ReturnFunction(l, "UpdateStatistic", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.RetrieveStatistic"/>
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long l = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(l, "RetrieveStatistic", statistic);
                string ret = m_objInnerService.RetrieveStatistic(statistic);
                // The retrieved string is logged with the true flag and returned; a null or empty
                // result passes through unchanged.
                this.m_objHelper.ReturnFunction(l, "RetrieveStatistic", true, ret);
                return ret;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.RetrieveStatistics(string[])"/>
        /// </summary>
        public override string RetrieveStatistics(string[] statistics)
        {
            long l = this.GetCallIndex();
            try
            {
                // Same wrapping as UpdateStatistics(Statistic[]): a string[] would otherwise
                // convert into the object[] argument list itself.
                this.m_objHelper.CallMethod(l, "RetrieveStatistics", new object[] { statistics });
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(l, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.RetrieveStatistics(StatisticCategories)"/>
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long l = this.GetCallIndex();
            try
            {
                // An enum value is not an array, so it needs no wrapping and is logged as a single
                // argument.
                this.m_objHelper.CallMethod(l, "RetrieveStatistics", statistics);
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(l, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.RetrieveStatistics()"/>
        /// </summary>
        public override string RetrieveStatistics()
        {
            long l = this.GetCallIndex();
            try
            {
                // The overload without arguments logs null as its argument list.
                this.m_objHelper.CallMethod(l, "RetrieveStatistics", null);
                string ret = m_objInnerService.RetrieveStatistics();
                this.m_objHelper.ReturnFunction(l, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.ResetStatistic"/>
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long l = this.GetCallIndex();
            try
            {
                // The single statistic name is logged before the inner reset.
                this.m_objHelper.CallMethod(l, "ResetStatistic", statistic);
                m_objInnerService.ResetStatistic(statistic);
                this.m_objHelper.ReturnFunction(l, "ResetStatistic", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.ResetStatistics(string[])"/>
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            long l = this.GetCallIndex();
            try
            {
                // The name array is wrapped for the same reason as in
                // RetrieveStatistics(string[]).
                this.m_objHelper.CallMethod(l, "ResetStatistics", new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(l, "ResetStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.ResetStatistics(StatisticCategories)"/>
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long l = this.GetCallIndex();
            try
            {
                // The category enum is logged directly as one argument.
                this.m_objHelper.CallMethod(l, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(l, "ResetStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.ResetStatistics()"/>
        /// </summary>
        public override void ResetStatistics()
        {
            long l = this.GetCallIndex();
            try
            {
                // No arguments, so null is logged before all statistics are reset.
                this.m_objHelper.CallMethod(l, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                this.m_objHelper.ReturnFunction(l, "ResetStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.Release"/>
        /// </summary>
        public override void Release()
        {
            long l = this.GetCallIndex();
            try
            {
                // Release is forwarded without touching the trace state; only Open and Close start
                // and end tracing.
                this.m_objHelper.CallMethod(l, "Release", null);
                m_objInnerService.Release();
                this.m_objHelper.ReturnFunction(l, "Release", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.DirectIO"/>
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long l = this.GetCallIndex();
            try
            {
                // All three arguments, including the object, are logged before the inner call, and
                // the DirectIOData the inner service returns is logged and returned as received.
                this.m_objHelper.CallMethod(l, "DirectIO", command, data, obj);
                DirectIOData dataRet = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(l, "DirectIO", true, dataRet);
                return dataRet;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.Open"/>
        /// </summary>
        public override void Open()
        {
            // read configuration properties
                string traceFile = GetConfigurationProperty("mivolix.trace.file");
                // Tracing can only be enabled when the file name, the maximum size and the tracing
                // flag are all present, as checked below.
                string traceFileMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
                string traceEnabledConfig = GetConfigurationProperty("mivolix.tracing");

            // These defaults apply when any setting is missing or unreadable: a maximum of 0 bytes
            // and tracing off.
            int iMax = 0;
            bool isTraceEnabled = false;
            if ((traceFile != null) && (traceFileMaxSize != null) && (traceEnabledConfig != null))
            {
                try
                {
                    // For example a maximum size of "512" gives iMax = 512 * 1024 = 524288 bytes.
                    iMax = Int32.Parse(traceFileMaxSize) * 1024; // unit is KBytes -> convert it to Bytes
                    // Boolean.Parse accepts only true or false, in any letter case and with
                    // surrounding white space, so a value such as "1" or "yes" throws and lands in
                    // the catch.
                    isTraceEnabled = Boolean.Parse(traceEnabledConfig);
                }
                catch
                {
                    // Only the flag is reset: if the size parsed and the flag did not, iMax keeps
                    // its value, for example 524288, but tracing stays off, so a parse error
                    // disables tracing without failing Open.
                    isTraceEnabled = false;
                }
            } 
            string strLogicalName = null;
            // The logical name is not null-checked before it is passed to the helper.
            strLogicalName = GetConfigurationProperty("LogicalName"); 

            // initialize trace value
            this.m_objHelper.InitializeDeviceInformation(this.m_strDeviceCategory, this.m_strDeviceName, strLogicalName);
            // Device information is set first and tracing is started with the parsed settings
            // before the call index is taken, so the index for Open itself follows the trace state
            // just configured.
            this.m_objHelper.StartTrace(isTraceEnabled, traceFile, iMax);
            long l = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(l, "Open", null);
                // The inner service opens only after tracing has started, so a failure during its
                // own open is logged.
                m_objInnerService.Open();
                this.m_objHelper.ReturnFunction(l, "Open", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                // A failed Open ends tracing after logging the exception, so the trace started
                // above is not left running, and the exception is then rethrown.
                this.m_objHelper.EndTrace();
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.Close"/>
        /// </summary>
        public override void Close()
        {
            long l = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(l, "Close", null);
                m_objInnerService.Close();
                this.m_objHelper.ReturnFunction(l, "Close", false, null);                
                // EndTrace runs only after the inner Close succeeds and its return is logged; if
                // Close throws, the exception is logged and tracing stays started.
                this.m_objHelper.EndTrace();
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.Claim"/>
        /// </summary>
        public override void Claim(int timeout)
        {
            long l = this.GetCallIndex();
            try
            {
                // The timeout is logged before the inner Claim runs, so a slow or failing claim
                // shows its call entry first.
                this.m_objHelper.CallMethod(l, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                this.m_objHelper.ReturnFunction(l, "Claim", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.CheckHealth"/>
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long l = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(l, "CheckHealth", level);
                // The health-check level is logged as the argument, and the text the inner service
                // returns is logged with the true flag and returned.
                string ret = m_objInnerService.CheckHealth(level);
                this.m_objHelper.ReturnFunction(l, "CheckHealth", true, ret);
                return ret;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.CapCompareFirmwareVersion "/>
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "CapCompareFirmwareVersion");
                    bool ret = m_objInnerService.CapCompareFirmwareVersion;
                    // Unlike the other bool properties, this one logs the value in its string
                    // form, "True" or "False", while still returning the bool itself.
                    string retString = ret.ToString();
                    this.m_objHelper.ReturnFunction(l, "CapCompareFirmwareVersion", true, retString);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.CapUpdateFirmware"/>
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get {
                long l = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(l, "CapUpdateFirmware");
                    bool ret = m_objInnerService.CapUpdateFirmware;
                    // Same string conversion as CapCompareFirmwareVersion; the caller still
                    // receives the bool.
                    string retString = ret.ToString();
                    this.m_objHelper.ReturnFunction(l, "CapUpdateFirmware", true, retString);
                    return ret;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(l, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// <see cref="Scanner.CompareFirmwareVersion"/>
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // The firmware file name is logged on both the call entry and the end entry.
            long index = this.GetCallIndex();
            try{
                this.m_objHelper.CallMethod(index, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Completion is logged through CallEndMethod with the file name and the comparison
                // result rather than through ReturnFunction.
                this.m_objHelper.CallEndMethod(index, "CompareFirmwareVersion", firmwareFileName, ret);
                return ret;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// <see cref="Scanner.UpdateFirmware"/>
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long index = this.GetCallIndex();
            try{
                this.m_objHelper.CallMethod(index, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // CallEndMethod gets only the file name here, because UpdateFirmware returns
                // nothing.
                this.m_objHelper.CallEndMethod(index, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }
        #endregion

        #region Event

        /// <summary>
        /// <see cref="Scanner.DataEvent"/>
        /// </summary>
        public override event Microsoft.PointOfService.DataEventHandler DataEvent
        {
            add
            {
                // The inner DataEvent is subscribed when the application handler list is empty, so
                // adding a second handler does not subscribe again.
                if (TraceDataEvent == null)
                {
                    // A new delegate is built each time, and removal below still works because
                    // delegates compare equal when they share target and method.
                    this.m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }

                TraceDataEvent += value;
            }
            remove
            {
                // Removing first and then checking for an empty list unhooks the inner event once
                // the last application handler is gone.
                TraceDataEvent -= value;
                if (TraceDataEvent == null)
                {
                    this.m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }

        /// <summary>
        /// event handlers
        /// </summary>
        private event Microsoft.PointOfService.DataEventHandler TraceDataEvent;

        /// <summary>
        /// Device inner event.
        /// </summary>
        /// <param name="sender">The object which fires Device event</param>
        /// <param name="e">The <see cref= "DataEventArgs" /> inner event.</param>
        private void m_objInnerService_DataEvent(object sender, Microsoft.PointOfService.DataEventArgs e)
        {
            // Runs when the inner service raises DataEvent: it logs the event, passes it to the
            // application handlers, then logs the end of the event, all under one index.
            long l = this.GetCallIndex();
            try
            {
                // The start entry is written before any handler runs, so a handler that throws
                // still leaves it in the trace.
                this.m_objHelper.FireEvent(l, "DataEvent", e);
                // Invoking an event with no handlers would throw NullReferenceException, hence the
                // check.
                if (TraceDataEvent != null)
                {
                    // Handlers receive the sender given by the inner service, not this wrapper,
                    // together with the same arguments object that was just logged.
                    TraceDataEvent(sender, e);
                }

                // EndEvent is reached only when every handler returned normally.
                this.m_objHelper.EndEvent(l, "DataEvent", e);
            }
            catch (Exception exception)
            {
                // An exception from a handler or from the helper is logged and rethrown to the
                // code that raised the inner event.
                this.m_objHelper.ThrowException(l, exception);
                throw exception;

            }

        }
        /// <summary>
        /// <see cref="Scanner.ErrorEvent"/>
        /// </summary>
        public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                if (TraceErrorEvent == null)
                {
                    // As with DataEvent, the inner ErrorEvent is hooked once, when the first
                    // application handler arrives.
                    this.m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }

                TraceErrorEvent += value;
            }
            remove
            {
                TraceErrorEvent -= value;
                if (TraceErrorEvent == null)
                {
                    this.m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        /// <summary>
        /// event handlers
        /// </summary>
        private event Microsoft.PointOfService.DeviceErrorEventHandler TraceErrorEvent;

        /// <summary>
        /// Device inner event.
        /// </summary>
        /// <param name="sender">The object which fires Device event</param>
        /// <param name="e">The <see cref= "DeviceErrorEventArgs" /> inner event.</param>
        private void m_objInnerService_ErrorEvent(object sender, Microsoft.PointOfService.DeviceErrorEventArgs e)
        {
            // Each error event draws its own index, separate from the index of whatever call was
            // running when the error arose.
            long l = this.GetCallIndex();
            try
            {
			    this.m_objHelper.FireEvent(l, "ErrorEvent", e);
                if (TraceErrorEvent != null)
                {
                    // EndEvent receives the same arguments object after the handlers ran, so any
                    // change a handler made to it, such as to ErrorResponse, is what EndEvent
                    // sees.
                    TraceErrorEvent(sender, e);
                }
			    // Skipped when a handler throws; the catch then logs the exception instead.
			    this.m_objHelper.EndEvent(l, "ErrorEvent", e);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }
        /// <summary>
        /// <see cref="Scanner.DirectIOEvent"/>
        /// </summary>
        public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent
        {
            add
            {
                if (TraceDirectIOEvent == null)
                {
                    // The inner DirectIOEvent is hooked only while at least one application
                    // handler is attached to this wrapper.
                    this.m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }

                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;
                if (TraceDirectIOEvent == null)
                {
                    this.m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// event handlers
        /// </summary>
        private event Microsoft.PointOfService.DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// Device inner event.
        /// </summary>
        /// <param name="sender">The object which fires Device event</param>
        /// <param name="e">The <see cref= "DirectIOEventArgs" /> inner event.</param>
        private void m_objInnerService_DirectIOEvent(object sender, Microsoft.PointOfService.DirectIOEventArgs e)
        {
            long l = this.GetCallIndex();
            try
            {
			    this.m_objHelper.FireEvent(l, "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    // As with ErrorEvent, any change a handler makes to the arguments is visible
                    // to EndEvent.
                    TraceDirectIOEvent(sender, e);
                }
			    this.m_objHelper.EndEvent(l, "DirectIOEvent", e);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }
        /// <summary>
        /// <see cref="Scanner.StatusUpdateEvent"/>
        /// </summary>
        public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (TraceStatusUpdateEvent == null)
                {
                    // The inner StatusUpdateEvent follows the same hook-on-first, unhook-on-last
                    // rule as the other events.
                    this.m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }

                TraceStatusUpdateEvent += value;
            }
            remove
            {
                TraceStatusUpdateEvent -= value;
                if (TraceStatusUpdateEvent == null)
                {
                    this.m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        /// <summary>
        /// event handlers
        /// </summary>
        private event Microsoft.PointOfService.StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// Device inner event.
        /// </summary>
        /// <param name="sender">The object which fires Scanner event</param>
        /// <param name="e">The <see cref= "StatusUpdateEventArgs" /> inner event.</param>
        private void m_objInnerService_StatusUpdateEvent(object sender, Microsoft.PointOfService.StatusUpdateEventArgs e)
        {
            long l = this.GetCallIndex();
            try
            {
			    // The status event is logged with its arguments before any application handler
			    // sees it.
			    this.m_objHelper.FireEvent(l, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
			    // Logged only after all handlers returned; a throwing handler sends control to the
			    // catch below.
			    this.m_objHelper.EndEvent(l, "StatusUpdateEvent", e);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(l, exception);
                throw exception;
            }
        }

        #endregion

    }
}
