namespace jp.co.mivolix.upos.trace.keylock
{
    using System;
    using Microsoft.PointOfService;

    /// <summary>
    /// Keylock service.
    /// </summary>
    public abstract class CommonKeylockTraceService : Keylock
    {
        /// <summary>Inner service instance.</summary>
        protected Keylock m_objInnerService;

        /// <summary>Trace process unit.</summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>Device category character string.</summary>
        protected string m_strDeviceCategory;

        /// <summary>Device name character string.</summary>
        protected string m_strDeviceName;

        /// <summary>Call distinction index.</summary>
        protected static long g_lCallIndex;

        /// <summary>Exclusive use key object to use when it counts up the Call distinction index.</summary>
        protected static object g_objCountLock;

        /// <summary>
        /// Static initialization.
        /// </summary>
        static CommonKeylockTraceService()
        {
            // The lock object is created once per process, before any instance exists, so every
            // wrapper instance shares one counter and one lock.
            g_objCountLock = new object();
        }

        /// <summary>
        /// Call distinction index is raised.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            // Increment and read happen under the same lock so two threads can never receive the
            // same index. Example: concurrent callers at 41 get 42 and 43, never both 42.
            long ret;
            lock (g_objCountLock)
            {
                // The counter starts at 0 and is raised before it is read, so the first traced
                // call gets 1 and 0 stays free to mean "not traced".
                g_lCallIndex++;
                ret = g_lCallIndex;
            }
            return ret;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CommonKeylockTraceService()
        {
            // The helper must exist before a derived constructor runs, because derived
            // constructors use it to create the inner driver instance.
            m_objHelper = new CommonTraceServiceHelper();
            // The category is fixed here, and derived classes set only the device name, which Open
            // later passes to the helper.
            m_strDeviceCategory = "Keylock";
        }

        /// <summary>
        /// Exit process
        /// </summary>
        ~CommonKeylockTraceService()
        {
            // This only drops references. The inner driver is not closed or released here.
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Returns the next Call distinction index while tracing, otherwise 0.
        /// </summary>
        protected long GetCallIndex()
        {
            // When tracing is off the shared counter is left alone, so indexes stay consecutive
            // only across traced calls, and every untraced call logs with index 0.
            long ret = 0;
            // This relies on StartTrace in Open having set the mode. Calls made before Open see
            // whatever mode the new helper starts with.
            if (this.m_objHelper.IsTraceMode())
            {
                ret = GetCallIndexCount();
            }
            return ret;
        }

        #region IKeylock implementation

        /// <summary>
        /// The current keyswitch position.
        /// </summary>
        /// <value>
        /// Specifies the current keyswitch position.
        /// </value>
        public override int KeyPosition
        {
            get
            {
                // Every member follows the same order: get an index, log the call, forward to the
                // inner driver, log the result. On failure it logs the exception and rethrows it
                // unchanged with a bare throw, so the caller sees the driver's original exception
                // and stack.
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "KeyPosition");
                    int ret = m_objInnerService.KeyPosition;
                    m_objHelper.ReturnFunction(lCalled, "KeyPosition", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    // A bare throw keeps the original stack trace. Using "throw e" would reset it
                    // to this wrapper.
                    throw;
                }
            }
        }

        /// <summary>
        /// The type of keylock supported by this instance.
        /// </summary>
        /// <value>
        /// Specifies the type of keylock supported by this instance.
        /// </value>
        public override KeylockType CapKeylockType
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "CapKeylockType");
                    KeylockType ret = m_objInnerService.CapKeylockType;
                    m_objHelper.ReturnFunction(lCalled, "CapKeylockType", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies the most recent value of the electronic keyswitch, if applicable.
        /// </summary>
        /// <value>
        /// Specifies the most recent value of the electronic keyswitch, if applicable.
        /// </value>
        public override byte[] ElectronicKeyValue
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "ElectronicKeyValue");
                    // The array reference from the driver is logged and then returned as is, so
                    // the caller and the log see the same array.
                    byte[] ret = m_objInnerService.ElectronicKeyValue;
                    m_objHelper.ReturnFunction(lCalled, "ElectronicKeyValue", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// The number of positions the key can be turned to.
        /// </summary>
        /// <value>
        /// Specifies the number of positions the key can be turned to.
        /// </value>
        public override int PositionCount
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "PositionCount");
                    int ret = m_objInnerService.PositionCount;
                    m_objHelper.ReturnFunction(lCalled, "PositionCount", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// The types of power reporting supported by the device.
        /// </summary>
        /// <value>
        /// Specifies the types of power reporting supported by the device.
        /// </value>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "CapPowerReporting");
                    PowerReporting ret = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lCalled, "CapPowerReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies whether the statistics reporting supports by the device.
        /// </summary>
        /// <value>
        /// Specifies whether the statistics reporting supports by the device.
        /// </value>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "CapStatisticsReporting");
                    bool ret = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lCalled, "CapStatisticsReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies whether the Service Object supports the UpdateStatistics method.
        /// </summary>
        /// <value>
        /// Specifies whether the Service Object supports the UpdateStatistics method.
        /// </value>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "CapUpdateStatistics");
                    bool ret = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lCalled, "CapUpdateStatistics", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// On the basis of the most recent result of CheckHealth, this text summarizes the state of device health.
        /// </summary>
        /// <value>
        /// On the basis of the most recent result of CheckHealth, this text summarizes the state of device health.
        /// </value>
        public override string CheckHealthText
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "CheckHealthText");
                    string ret = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lCalled, "CheckHealthText", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Whether there is an exclusion command issue.
        /// </summary>
        /// <value>
        /// Specifies whether the device has been claimed.
        /// </value>
        public override bool Claimed
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "Claimed");
                    bool ret = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lCalled, "Claimed", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies a character string containing a description of the device. Not all devices are required to provide a value for this description.
        /// </summary>
        /// <value>
        /// Gets the device description.
        /// </value>
        public override string DeviceDescription
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "DeviceDescription");
                    string ret = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lCalled, "DeviceDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Whether the device is enabled/disabled.
        /// </summary>
        /// <value>
        /// Specifies whether the device is enabled.
        /// </value>
        public override bool DeviceEnabled
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "DeviceEnabled");
                    bool ret = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lCalled, "DeviceEnabled", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
            // The new value is logged before it is forwarded. If the driver rejects it, the log
            // shows the attempted value and then the exception.
            set
            {
                long lCalled = GetCallIndex();

                try
                {
                    // The false flag with null tells the helper that a setter returns no value.
                    m_objHelper.CallSetProperty(lCalled, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(lCalled, "DeviceEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies the name of the device to which the service instance is connected.
        /// Returns an empty string if no device is claimed.
        /// </summary>
        /// <value>
        /// Specifies the name of the device to which the service instance is connected.
        /// Returns an empty string if no device is claimed.
        /// </value>
        public override string DeviceName
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "DeviceName");
                    string ret = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lCalled, "DeviceName", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Enables or disables firing of events for which the device is preconfigured in an event-driven programming environment.
        /// </summary>
        /// <value>
        /// Specifies whether the client supports event-driven programming for this device.
        /// </value>
        public override bool FreezeEvents
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "FreezeEvents");
                    bool ret = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lCalled, "FreezeEvents", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
            set
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lCalled, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lCalled, "FreezeEvents", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// General power reporting.
        /// </summary>
        /// <value>
        /// The general power notification setting of the device.
        /// </value>
        public override PowerNotification PowerNotify
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "PowerNotify");
                    PowerNotification ret = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lCalled, "PowerNotify", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
            set
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(lCalled, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lCalled, "PowerNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies the power state of the device, as reported by the Service Object.
        /// </summary>
        /// <value>
        /// Specifies the power state of the device
        /// </value>
        public override PowerState PowerState
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "PowerState");
                    PowerState ret = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lCalled, "PowerState", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies vendor specific information about the Service Object, such as the name of the vendor.
        /// </summary>
        /// <value>
        /// Gets the service object description.
        /// </value>
        public override string ServiceObjectDescription
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "ServiceObjectDescription");
                    string ret = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lCalled, "ServiceObjectDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies the version of the Service Object. This is used to match a Service Object with a device.
        /// </summary>
        /// <value>
        /// Gets the version of the service object.
        /// </value>
        public override Version ServiceObjectVersion
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "ServiceObjectVersion");
                    Version ret = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lCalled, "ServiceObjectVersion", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies the current state of the device by returning a state code that represents the current state of the device to the appropriate device control.
        /// </summary>
        /// <value>
        /// Gets the current state of the device.
        /// </value>
        public override ControlState State
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "State");
                    ControlState ret = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lCalled, "State", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// 	Blocks until the keyswitch position is changed to the specified position indicated by keyPosition or until the specified timeout has elapsed.
        /// </summary>
        /// <param name="keyPosition">
        /// Specifies the keyswitch position that is to be polled until reached. The value of keyPosition must be less than or equal to PositionCount.
        /// </param>
        /// <param name="timeout">
        /// 	Specifies the timeout in milliseconds. A value of zero causes the method to perform a poll to determine if the keyswitch position equals keyPosition. This method returns once the position is obtained or the timeout expires. A value of -1 indicates no timeout; the method blocks until keyswitch position reaches keyPosition.
        /// </param>
        public override void WaitForKeylockChange(int keyPosition, int timeout)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "WaitForKeylockChange", keyPosition, timeout);
                // This can block for the whole timeout, or indefinitely with -1. The return is
                // logged only after the driver returns, so a trace with no matching return line
                // means the call is still waiting.
                m_objInnerService.WaitForKeylockChange(keyPosition, timeout);
                m_objHelper.ReturnFunction(lCalled, "WaitForKeylockChange", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Updates the specified device statistics as determined by the Service Object.
        /// </summary>
        /// <param name="statistics">
        /// statistics that the application is specifying to update.
        /// </param>
        /// <param name="value">
        /// Specifies an application-specific string to associate with the statistics. It is recommended that this string be in XML format, as specified in [StatisticsReportingXML].
        /// </param>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lCalled, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Updates device statistics.
        /// </summary>
        /// <param name="statistics">
        /// Specifies the set of statistics to update and the statistic values to pass to IPosProvider.UpdateStatistics. This method passes each Statistic metadata element to IPosProvider.UpdateStatistics.
        /// </param>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "UpdateStatistics", statistics);
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lCalled, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Updates the specified device statistic as determined by the Service Object.
        /// </summary>
        /// <param name="name">
        /// Name of the statistic to update. This character string is set into the name attribute if the statistic field in VDMD.
        /// </param>
        /// <param name="value">
        /// The value to pass to the Service Object for updating the statistic. This character string is set into the value attribute if the value field in VDMD.
        /// </param>
        public override void UpdateStatistic(string name, object value)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lCalled, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Retrieves the specified device statistics from the Service Object.
        /// </summary>
        /// <param name="statistic">
        /// Specifies the specific statistic to retrieve in XML format, or an empty string (String.Empty) if not applicable.
        /// </param>
        /// <returns>
        /// Returns a string of device statistics formatted in XML, or an empty string if statistics reporting is not implemented by the Service Object.
        /// </returns>
        public override string RetrieveStatistic(string statistic)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "RetrieveStatistic", statistic);
                string ret = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lCalled, "RetrieveStatistic", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Retrieves device statistics from the Service Object.
        /// </summary>
        /// <param name="statistics">
        /// Specifies the set of statistics to be returned.
        /// </param>
        /// <returns>
        /// Returns a string of device statistics formatted in XML, or an empty string (String.Empty) if the device does not implement statistics reporting.
        /// </returns>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "RetrieveStatistics", statistics);
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCalled, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Retrieves the specified device statistics from the Service Object.
        /// </summary>
        /// <param name="statistics">
        /// Specifies the categories of statistics to retrieve.
        /// </param>
        /// <returns>
        /// Returns a string of device statistics formatted in XML, or an empty string (String.Empty) if the device does not implement statistics reporting.
        /// </returns>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "RetrieveStatistics", statistics);
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCalled, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Retrieves all device statistics from the Service Object.
        /// </summary>
        /// <returns>
        /// Returns a string of device statistics formatted in XML, or an empty string (String.Empty) if the device does not implement statistics reporting.
        /// </returns>
        public override string RetrieveStatistics()
        {
            long lCalled = GetCallIndex();

            try
            {
                // Methods without parameters pass null as the argument list to the helper.
                m_objHelper.CallMethod(lCalled, "RetrieveStatistics", null);
                string ret = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lCalled, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Resets the specified device statistic as determined by the Service Object.
        /// </summary>
        /// <param name="statistic">
        /// Name of the statistic to be reset.
        /// </param>
        public override void ResetStatistic(string statistic)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "ResetStatistic", statistic);
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lCalled, "ResetStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Resets the specified device statistics as determined by the Service Object.
        /// </summary>
        /// <param name="statistics">
        /// Specifies the set of statistics to be reset.
        /// </param>
        public override void ResetStatistics(string[] statistics)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCalled, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Resets the specified device statistics as determined by the Service Object.
        /// </summary>
        /// <param name="statistics">
        /// Specifies the categories of statistics to reset.
        /// </param>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCalled, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Resets all device statistics as determined by the Service Object.
        /// </summary>
        public override void ResetStatistics()
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lCalled, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// The device object releases access to a device. It should release any allocated resources, stop device operations, etc. DeviceEnabled should be false after this call.
        /// </summary>
        public override void Release()
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lCalled, "Release", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Provides future extensibility to allow applications to directly communicate with a Device, or a program to communicate directly with a Service Object.
        /// </summary>
        /// <param name="command">
        /// Command number of operation.
        /// </param>
        /// <param name="data">
        /// Operation data
        /// </param>
        /// <param name="obj">
        /// In addition to data if there is argument that uses
        /// </param>
        /// <returns>
        /// Result of execution DirectIOEvent argment
        /// </returns>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "DirectIO", command, data, obj);
                DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lCalled, "DirectIO", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Opens the device for subsequent operations. Allocates resources for the device and fires a StatusChangedEvent event to indicate that the device is in the UP state.
        /// </summary>
        public override void Open()
        {
            // Configuration information acquisition
            // File name
            string szFile = GetConfigurationProperty("mivolix.trace.file");

            // Maximum file size
            string szMaxSize = GetConfigurationProperty("mivolix.trace.max.size");

            // Whether the usage log should be created
            string szTracingMode = GetConfigurationProperty("mivolix.tracing");

            // These defaults apply when any of the three settings is missing: tracing off, size 0.
            int nFileSize = 0;
            bool bTracingMode = false;
            // All three settings must be present, or tracing stays off even if "mivolix.tracing"
            // is true.
            if (szFile != null && szMaxSize != null && szTracingMode != null)
            {
                try
                {
                    // The max size is configured in KB. For example, "512" gives 524288 bytes. A
                    // value above int.MaxValue / 1024 (2097151) overflows. The multiplication is
                    // unchecked by default, so it wraps to a wrong size without an error.
                    nFileSize = int.Parse(szMaxSize) * 1024;
                    // If either value fails to parse, tracing is turned off, and nFileSize keeps
                    // whatever was set before the failure.
                    bTracingMode = bool.Parse(szTracingMode);
                }
                catch
                {
                    // A parse failure is swallowed, so a bad configuration disables tracing
                    // without stopping Open.
                    bTracingMode = false;
                }
            }

            // Logical name
            string strLogicalName = null;
            // This is read even when tracing is off, because the helper is initialized with it
            // regardless.
            strLogicalName = GetConfigurationProperty("LogicalName");

            // Information-setting of specific device
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);

            // Processing before trace starts
            m_objHelper.StartTrace(bTracingMode, szFile, nFileSize);

            // The index is taken after StartTrace so that the Open call itself is counted and
            // logged under the mode just configured.
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCalled, "Open", false, null);

            }
            catch (Exception e)
            {
                // The trace is ended after a failed Open so the trace file is not left open. Only
                // a successful Open leaves tracing running until Close.
                m_objHelper.ThrowException(lCalled, e);

                // Completion process of trace
                m_objHelper.EndTrace();

                throw;
            }
        }

        /// <summary>
        /// Closes the instance of the device. Releases all resources allocated in the device object. DeviceEnabled, if true, is set to false before performing other close processing.
        /// </summary>
        /// <exception cref="PosControlException">
        /// <para> Device is not opened.</para>
        /// </exception>
        public override void Close()
        {
            // The trace ends only after a successful Close. If the driver throws, tracing stays
            // active and a later retry of Close is still logged.
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lCalled, "Close", false, null);

                // Completion process of trace
                m_objHelper.EndTrace();

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Gives the calling application exclusive access to the device.
        /// </summary>
        /// <param name="timeout">
        /// It sets in the timeout period (ms) when it tried for occupation. If a timeout is produced by -1, it takes it as "it is unlimited" and is made to await within the inside.
        /// </param>
        public override void Claim(int timeout)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lCalled, "Claim", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Reports the hardware status of the device.
        /// </summary>
        /// <param name="level">
        /// It is a value for specifying internality or the extent of the test of the hardware to perform.
        /// Internal = "Internal basic test",
        /// Interactive = "Interaction test including input from the user to some application" ,
        /// External = "External test",
        /// </param>
        /// <returns>
        /// Examination result.
        /// </returns>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lCalled = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCalled, "CheckHealth", level);
                string ret = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lCalled, "CheckHealth", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Specifies whether the device updates by the file in which the firmware is stored, and the Version to use newly is provided while confirming the Version value currently used in the file.
        /// </summary>
        /// <value>
        /// Specifies the capability of CompareFirmwareVersion method.
        /// </value>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "CapCompareFirmwareVersion");
                    bool ret = m_objInnerService.CapCompareFirmwareVersion;
                    // Here the result is logged as a string, unlike the other boolean properties,
                    // which pass the bool itself.
                    string strRet = ret.ToString();
                    m_objHelper.ReturnFunction(lCalled, "CapCompareFirmwareVersion", true, strRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Specifies whether a device can update the firmware.
        /// </summary>
        /// <value>
        /// Specifies the capability of UpdateFirmware method.
        /// </value>
        public override bool CapUpdateFirmware
        {
            get
            {
                long lCalled = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(lCalled, "CapUpdateFirmware");
                    bool ret = m_objInnerService.CapUpdateFirmware;
                    string strRet = ret.ToString();
                    m_objHelper.ReturnFunction(lCalled, "CapUpdateFirmware", true, strRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCalled, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Provides the firmware version for the updating firmware and specifies whether the update firmware should update the firmware of the device. The version needs to be provided for a file.
        /// </summary>
        /// <param name="firmwareFileName">
        /// Firmware File name
        /// </param>
        /// <returns>
        /// The updating control of the firmware and Version of the updating firmware.
        /// </returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // The firmware members log their end through CallEndMethod, passing the file name
            // again, rather than through ReturnFunction.
            long lCalled = GetCallIndex();
            try
            {
                // Calling method
                m_objHelper.CallMethod(lCalled, "CompareFirmwareVersion", firmwareFileName);

                // Actual method
                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

                // End of method
                m_objHelper.CallEndMethod(lCalled, "CompareFirmwareVersion", firmwareFileName, ret);

                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// For the purpose of updating the firmware of the device. The firmware is updated following to the information in the file.
        /// </summary>
        /// <param name="firmwareFileName">
        /// Firmware File name
        /// </param>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long lCalled = GetCallIndex();

            try
            {
                // Calling of method
                m_objHelper.CallMethod(lCalled, "UpdateFirmware", firmwareFileName);

                // Actual method
                m_objInnerService.UpdateFirmware(firmwareFileName);

                // End of method
                m_objHelper.CallEndMethod(lCalled, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCalled, e);
                throw;
            }
        }

        /// <summary>
        /// Response operation by pressing Direct I/O button.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            // The wrapper subscribes to the inner driver only when its first handler arrives.
            // Later handlers join the private event, so the inner driver always holds at most one
            // subscription from this wrapper.
            add
            {
                // Depending on addition of processing code, when registering the event handler for the event, it will be necessary to call event register processing to the inside service instance.
                if (TraceDirectIOEvent == null)
                {
                    //event handler delegate Register
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                // Event handler delegate Register (for tracing)
                TraceDirectIOEvent += value;
            }
            // The inner subscription is removed once the last handler is gone. Removal works with
            // a new delegate because delegates on the same instance method and target compare
            // equal.
            remove
            {
                // Event handler delegate log off (for tracing)
                TraceDirectIOEvent -= value;

                // Depending on addition of processing code, when the event handler for the event is canceled, it will be necessary to call event register processing to the inside service instance.
                if (TraceDirectIOEvent == null)
                {
                    // Event handler delegate log off
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// event handler delegate (for tracing) to DirectIOEvent event
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// Event execution event (for trace)
        /// </summary>
        /// <param name="sender">
        /// Sender
        /// </param>
        /// <param name="e">
        /// event data
        /// </param>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            // A driver event gets its own index, so its log lines can be told apart from the
            // method call that was running when it fired.
            long lCalled = GetCallIndex();

            try
            {
                // Event execution situation outputting
                m_objHelper.FireEvent(lCalled, "DirectIOEvent", e);

                // event handler delegate Execution (for tracing)
                if (TraceDirectIOEvent != null)
                {
                    // The handlers run inside the try block, so an exception from application code
                    // is logged and then passed back to the driver that raised the event.
                    TraceDirectIOEvent(sender, e);
                }

                // Event execution situation outputting
                m_objHelper.EndEvent(lCalled, "DirectIOEvent", e);

            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCalled, ex);
                throw;
            }
        }

        /// <summary>
        /// Response operation by State group change.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            // The add and remove logic matches DirectIOEvent. The inner driver holds one
            // subscription for as long as any application handler is registered.
            add
            {
                // Depending on addition of processing code, when registering the event handler for the event, it will be necessary to call event register processing to the inside service instance.
                if (TraceStatusUpdateEvent == null)
                {
                    //event handler delegate Register
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                // Event handler delegate Register (for tracing)
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                // Event handler delegate log off (for tracing)
                TraceStatusUpdateEvent -= value;

                // Depending on addition of processing code, when the event handler for the event is canceled, it will be necessary to call event register processing to the inside service instance.
                if (TraceStatusUpdateEvent == null)
                {
                    // Event handler delegate log off
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        /// <summary>
        /// event handler delegate (for tracing) to StatusUpdateEvent event
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// Event execution event (for trace)
        /// </summary>
        /// <param name="sender">
        /// Sender
        /// </param>
        /// <param name="e">
        /// event data
        /// </param>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long lCalled = GetCallIndex();

            try
            {
                // Event execution situation outputting
                m_objHelper.FireEvent(lCalled, "StatusUpdateEvent", e);

                // event handler delegate Execution (for tracing)
                if (TraceStatusUpdateEvent != null)
                {
                    // EndEvent is logged only after every application handler has returned, so the
                    // time between the two log lines covers the application's handling.
                    TraceStatusUpdateEvent(sender, e);
                }

                // Event execution situation outputting
                m_objHelper.EndEvent(lCalled, "StatusUpdateEvent", e);

            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCalled, ex);
                throw;
            }
        }
    }
}
