using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.ej
{
    public abstract class CommonElectronicJournalTraceService : ElectronicJournal
    {
        /* <summary> The ElectronicJournal class to be a substance. </summary> */
        protected Microsoft.PointOfService.ElectronicJournal m_objInnerService;

        /* <summary> The assistant function collection. </summary> */
        protected CommonTraceServiceHelper m_objHelper;

        /* <summary> The device category. </summary> */
        protected string m_strDeviceCategory;

        /* <summary> The device name. </summary> */
        protected string m_strDeviceName;


        /* <summary> The acquisition function of the calling index. </summary> */
        static protected long GetCallIndexCount()
        {
            // The counter is static, so every instance of this wrapper in the process shares it.
            // The lock keeps the increment and the read together, so two threads never get the
            // same index.
            lock (g_objCountLock)
            {
                // The index starts at 0 and is incremented before it is returned, so the first
                // traced call gets 1. Zero is left to mean "not traced".
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }

        /* <summary> The number of today called calling index when entering the trace mode. </summary> */
        static protected long g_lCallIndex;

        /* <summary> It is an object for exclusive control. </summary> */
        static protected object g_objCountLock;

        /// <summary>
        /// The lock object is created once per type, before any instance can call
        /// GetCallIndexCount.
        /// </summary>
        static CommonElectronicJournalTraceService()
        {
            g_objCountLock = new object();
        }

        /* <summary> The Constructor. </summary> */
        public CommonElectronicJournalTraceService()
        {
            // The helper has to exist before any member runs, because every property, method and
            // event handler calls it first.
            m_objHelper = new CommonTraceServiceHelper();
            // This category string goes to InitializeDeviceInformation in Open and labels the
            // trace records.
            m_strDeviceCategory = "ElectronicJournal";
        }

        /* <summary> The Destructor. </summary> */
        ~CommonElectronicJournalTraceService()
        {
            m_objInnerService = null;
            m_objHelper = null;
        }

        /* <summary> The acquisition function of the calling index. </summary> */
        /* <return> The calling index. </return> */
        protected long GetCallIndex()
        {
            // Calls made while trace mode is off get index 0 and do not advance the shared
            // counter.
            long lReturn = 0;
            // Trace mode is decided by StartTrace in Open. Calls made before Open, or after Close
            // has ended the trace, get index 0 for as long as the helper reports trace mode off.
            if (m_objHelper.IsTraceMode() == true)
            {
                lReturn = GetCallIndexCount();
            }

            return lReturn;
        }

        /* <summary> The acquisition of the property. </summary> */
        /* <value> Specifying the common property. </value> */
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                // Each access takes its own index, so the call record, the return record and any
                // exception record for it share one number in the trace file.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");
                    // Common UnifiedPOS members are reached through the PosCommon base type. The
                    // electronic journal members further down use the inner service directly.
                    bool bReturn = m_objInnerService.CapCompareFirmwareVersion;
                    // This property and CapUpdateFirmware pass the result to ReturnFunction as a
                    // string. The other getters pass the raw value.
                    string strValue = bReturn.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strValue);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    // The failure is logged under the same index as the call, then rethrown, so
                    // the caller still sees the inner service's exception.
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapCompareFirmwareVersion"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override Microsoft.PointOfService.PowerReporting CapPowerReporting
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");
                    PowerReporting enumReturn = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, enumReturn);

                    return enumReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapPowerReporting"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");
                    bool bReturn = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapStatisticsReporting"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override bool CapUpdateFirmware
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");
                    bool bReturn = m_objInnerService.CapUpdateFirmware;
                    string strValue = bReturn.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strValue);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapUpdateFirmware"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");
                    bool bReturn = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapUpdateStatistics"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override string CheckHealthText
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CheckHealthText");
                    string strReturn = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, strReturn);

                    return strReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CheckHealthText"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override bool Claimed
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Claimed");
                    bool bReturn = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lIndex, "Claimed", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "Claimed"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override string DeviceDescription
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceDescription");
                    string strReturn = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, strReturn);

                    return strReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "DeviceDescription"

        /// <summary> The acquisition and definition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override bool DeviceEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");
                    bool bReturn = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    // The requested value is recorded before it is applied. A rejected set
                    // therefore shows as a set record followed by an exception record.
                    m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    // A setter has no result, so the return record is written with the flag false
                    // and a null value.
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "DeviceEnabled"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override string DeviceName
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceName");
                    string strReturn = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lIndex, "DeviceName", true, strReturn);

                    return strReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "DeviceName"

        /// <summary> The acquisition and definition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override bool FreezeEvents
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FreezeEvents");
                    bool bReturn = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "FreezeEvents"

        /// <summary> The acquisition and definition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override Microsoft.PointOfService.PowerNotification PowerNotify
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerNotify");
                    PowerNotification enumReturn = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, enumReturn);

                    return enumReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "PowerNotify"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override Microsoft.PointOfService.PowerState PowerState
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerState");
                    PowerState enumReturn = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lIndex, "PowerState", true, enumReturn);

                    return enumReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "PowerState"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override string ServiceObjectDescription
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");
                    string strReturn = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, strReturn);

                    return strReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "ServiceObjectDescription"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override System.Version ServiceObjectVersion
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");
                    System.Version objReturn = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, objReturn);

                    return objReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "ServiceObjectVersion"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying the common property.  </value>
        public override Microsoft.PointOfService.ControlState State
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "State");
                    ControlState enumReturn = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lIndex, "State", true, enumReturn);

                    return enumReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "State"

        /// <summary> The work of my own definition event.  </summary>
        /// <value> The object to be able to add it in the event uses the direct I/O event. </value>
        public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // The inner event is subscribed only when the first outside handler arrives. This
                // keeps exactly one forwarding subscription however many handlers are added.
                if (this.TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
                }
                // The handler is stored on the private event, never on the inner service. The
                // inner service sees only the forwarding method.
                this.TraceDirectIOEvent += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the list unchanged. If the list
                // was already empty, the unsubscribe below still runs and does nothing.
                this.TraceDirectIOEvent -= value;
                // The forwarding subscription is dropped when the last handler leaves. A fresh
                // delegate works for removal because delegates compare equal by target and method.
                if (this.TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// This private event holds the application's handlers. The public add and remove accessors
        /// manage it.
        /// </summary>
        private event Microsoft.PointOfService.DirectIOEventHandler TraceDirectIOEvent;

        /// <summary> A common processing method of the event that occurs. </summary>
        /// <uses> Specifying the direct I/O event. </uses>
        /// <see cref="m_objInnerService.DirectIOEvent"/> reference plan </see>
        private void m_objInnerService_DirectIOEvent(object sender, Microsoft.PointOfService.DirectIOEventArgs e)
        {
            // Every event the device raises takes its own index, interleaved with the indexes of
            // calls made from the handlers.
            long lIndex = GetCallIndex();
            try
            {
                // The form of the hour record
                m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);
                // The inner subscription can outlive the last handler briefly during a remove, so
                // the list is checked again before invoking.
                if (TraceDirectIOEvent != null)
                {
                    // The application handlers run inside the traced window. Anything they call is
                    // logged between the fire and end records.
                    TraceDirectIOEvent(sender, e);
                }
                // Trace end
                m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);
            }
            catch (System.Exception exp)
            {
                // An exception thrown by an application handler is logged, then rethrown to the
                // inner service that raised the event.
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "m_objInnerService_DirectIOEvent" method end

        /// <summary> The work of my own definition event.  </summary>
        /// <value> The object to be able to add it in the event uses the status update event. </value>
        public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (this.TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += new Microsoft.PointOfService.StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
                }
                this.TraceStatusUpdateEvent += value;
            }
            remove
            {
                this.TraceStatusUpdateEvent -= value;
                if (this.TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= new Microsoft.PointOfService.StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        private event Microsoft.PointOfService.StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary> A common processing method of the event that occurs. </summary>
        /// <uses> Specifying the status update event. </uses>
        /// <see cref="m_objInnerService.StatusUpdateEvent"/> reference plan </see>
        private void m_objInnerService_StatusUpdateEvent(object sender, Microsoft.PointOfService.StatusUpdateEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The form of the hour record
                m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
                // Trace end
                m_objHelper.EndEvent(lIndex, "StatusUpdateEvent", e);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "m_objInnerService_StatusUpdateEvent" method end

        /// <summary> When checking an electronic journal condition, the common method is called. </summary>
        /// <param name="level"> Inspection language (INTERNAL? EXTERNAL? INTERACTIVE?) </param>
        /// <returns> The result of the device status inspection. </returns>
        /// <see cref="m_objInnerService.CheckHealth"/> reference plan </see>
        public override string CheckHealth(Microsoft.PointOfService.HealthCheckLevel level)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The health-check level is logged as the call argument before the device runs the
                // check.
                m_objHelper.CallMethod(lIndex, "CheckHealth", level);
                string strReturn = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "CheckHealth" method end

        /// <summary> When securing access to the device exclusively, the common method is called. </summary>
        /// <param name="timeout"> The wait hours maximum (millisecond units) of access rights. </param>
        /// for the device which becomes effective on the side of this Electronic Journal.
        /// <see cref="m_objInnerService.Claim"/> reference plan </see>
        public override void Claim(int timeout)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The timeout is logged as given, so a negative or zero wait value can be seen in
                // the trace.
                m_objHelper.CallMethod(lIndex, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lIndex, "Claim", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "Claim" method end

        /// <summary> When making it not possible to access electronic journal, it depends on general method. </summary>
        /// <see cref="m_objInnerService.Close"/> reference plan </see>
        public override void Close()
        {
            long lIndex = GetCallIndex();
            try
            {
                // A null argument list marks a method that takes no parameters.
                m_objHelper.CallMethod(lIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lIndex, "Close", false, null);
                // The trace is closed only after the device has closed successfully. If Close
                // throws, the exception is logged and the trace stays open.
                m_objHelper.EndTrace();
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "Close" method end

        /// <summary>
        /// This is the method that compares the firmware version in the device and the version of the specified firmware file.
        /// </summary>
        /// <param name="firmwareFileName">
        /// The firmware file name.
        /// </param>
        /// <returns>
        /// This value is the compare result enumeration value.
        /// </returns>
        /// <see cref="m_objInnerService.CompareFirmwareVersion"/> reference information </see>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult enumReturn = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // The firmware file name and the comparison result are logged together in one end
                // record.
                m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", firmwareFileName, enumReturn);

                return enumReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "CompareFirmwareVersion" method end

        /// <summary> When carrying out DirectIO, the common method is called. </summary>
        /// <param name=Command"">Command number.</param>
        /// <param name="data"> The data. </param>
        /// <param name="obj"> The object. </param>
        /// <returns> When it has completed normally, it depends on a device and it returns the result value. </returns>
        /// <see cref="m_objInnerService.DirectIO"/> reference plan </see>
        public override Microsoft.PointOfService.DirectIOData DirectIO(int command, int data, object obj)
        {
            long lIndex = GetCallIndex();
            try
            {
                // All three DirectIO inputs are logged. The object argument goes to the helper as
                // it stands.
                m_objHelper.CallMethod(lIndex, "DirectIO", command, data, obj);
                DirectIOData objReturn = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lIndex, "DirectIO", true, objReturn);

                return objReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "DirectIO" method end

        /// <summary> When the device is opened, the common method is called. </summary>
        /// <see cref="m_objInnerService.Open"/> reference plan </see>
        public override void Open()
        {
            // The three trace settings come from the device configuration. If any one is missing,
            // tracing stays off and the maximum size stays 0.
            String strPath = GetConfigurationProperty("mivolix.trace.file");
            String strSize = GetConfigurationProperty("mivolix.trace.max.size");
            String strTracing = GetConfigurationProperty("mivolix.tracing");

            int iMaxSize = 0;
            bool bTracing = false;
            if ((strPath != null) && (strSize != null) && (strTracing != null))
            {
                try
                {
                    // The configured size is read as kilobytes. For example, "512" gives 512 *
                    // 1024 = 524288. A value larger than about two million overflows int and falls
                    // into the catch.
                    iMaxSize = int.Parse(strSize) * 1024;
                    // The tracing flag must parse as a .NET boolean, such as "true" or "False".
                    bTracing = bool.Parse(strTracing);
                }
                catch
                {
                    // Any parse failure turns tracing off. If the size parsed before the flag
                    // failed, iMaxSize keeps that value and goes to StartTrace anyway.
                    bTracing = false;
                }
            }

            String strLogicalName = null;
            // The logical name is read even when tracing is off, so device information is always
            // set before StartTrace.
            strLogicalName = GetConfigurationProperty("LogicalName");

            // m_strDeviceName is passed as it stands when Open runs. This class never assigns it.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);
            // Tracing starts before the index is taken, so the Open call itself gets a real index
            // when tracing is on.
            m_objHelper.StartTrace(bTracing, strPath, iMaxSize);

            // This is the first call that can get a nonzero index for this instance.
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lIndex, "Open", false, null);
            }
            catch (System.Exception exp)
            {
                // When Open fails, the failure is logged first, then the trace is ended, so a
                // failed open leaves no trace session running.
                m_objHelper.ThrowException(lIndex, exp);
                m_objHelper.EndTrace();
                throw exp;
            }
        }// "Open" method end

        /// <summary> When releasing the occupancy control of the opened device, the common method is called. </summary>
        /// <see cref="m_objInnerService.Release"/> reference plan </see>
        public override void Release()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lIndex, "Release", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "Release" method end

        /// <summary> It calls General method when carrying out the reset of the statistical value. </summary>
        /// <param name="statistic"> Object name for statistics. </param>
        /// <see cref="m_objInnerService.ResetStatistic"/> reference plan </see>
        public override void ResetStatistic(string statistic)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistic", statistic);
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ResetStatistic" method end

        /// <summary> It calls General method when carrying out the reset of the statistical value. </summary>
        /// <param name="statistics"> Statistics. </param>
        /// <see cref="m_objInnerService.ResetStatistics"/> reference plan </see>
        public override void ResetStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The array is wrapped in an object[]. Otherwise the helper's argument list would
                // take the names as separate arguments instead of one argument.
                m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ResetStatistics" method end

        /// <summary> It calls General method when carrying out the reset of the statistical value. </summary>
        /// <param name="statistics"> The category of the statistical value. </param>
        /// <see cref="m_objInnerService.ResetStatistics"/> reference plan </see>
        public override void ResetStatistics(Microsoft.PointOfService.StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The category value is logged as one argument, unlike the string-array overload
                // above.
                m_objHelper.CallMethod(lIndex, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ResetStatistics" method end

        /// <summary> It calls General method when carrying out the reset of the statistical value. </summary>
        /// <see cref="m_objInnerService.ResetStatistics"/> reference plan </see>
        public override void ResetStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ResetStatistics" method end

        /// <summary> It calls General method when carrying out the acquisition of the statistical value. </summary>
        /// <param name="statistic"> Object name for statistics. </param>
        /// <returns> Necessary data by the UnifiedPOS class library. </returns>
        /// <see cref="m_objInnerService.RetrieveStatistic"/> reference plan </see>
        public override string RetrieveStatistic(string statistic)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistic", statistic);
                string strReturn = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveStatistic" method end

        /// <summary> It calls General method when carrying out the acquisition of the statistical value. </summary>
        /// <param name="statistics"> Statistics. </param>
        /// <returns> Necessary data by the UnifiedPOS class library. </returns>
        /// <see cref="m_objInnerService.RetrieveStatistics"/> reference plan </see>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The array is wrapped so that the helper logs it as one argument rather than as
                // separate names.
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[] { statistics });
                string strReturn = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveStatistics" method end

        /// <summary> It calls General method when carrying out the acquisition of the statistical value. </summary>
        /// <param name="statistics"> The category of the statistical value. </param>
        /// <returns> Necessary data by the UnifiedPOS class library. </returns>
        /// <see cref="m_objInnerService.RetrieveStatistics"/> reference plan </see>
        public override string RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", statistics);
                string strReturn = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveStatistics" method end

        /// <summary> It calls General method when carrying out the acquisition of the statistical value. </summary>
        /// <returns> Necessary data by the UnifiedPOS class library. </returns>
        /// <see cref="m_objInnerService.RetrieveStatistics"/> reference plan </see>
        public override string RetrieveStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);
                string strReturn = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveStatistics" method end


        /// <summary>
        /// It calls General method when carrying out the firmware update.
        /// </summary>
        /// <param name="firmwareFileName">
        /// The firmware file name.
        /// </param>
        /// <see cref="m_objInnerService.UpdateFirmware"/> reference plan </see>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // Only the file name is logged on completion. The update returns no result.
                m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "UpdateFirmware" method end

        /// <summary> It calls General method when carrying out the update of the statistical value. </summary>
        /// <param name="statistics"> The category of the statistical value. </param>
        /// <param name="value"> The statistical value to update. </param>
        /// <see cref="m_objInnerService.UpdateStatistics"/> reference plan </see>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Both the category and the value are logged before the update is applied.
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "UpdateStatistics" method end

        /// <summary> It calls General method when carrying out the update of the statistical value. </summary>
        /// <param name="statistics"> The statistical value which updates. </param>
        /// <see cref="m_objInnerService.UpdateStatistics"/> reference plan </see>
        public override void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The statistics array is wrapped so that it is logged as one argument rather than
                // as separate elements.
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "UpdateStatistics" method end

        /// <summary> It calls General method when carrying out the update of the statistical value. </summary>
        /// <param name="name"> The statistical name which wants to update. </param>
        /// <param name="value"> The statistical value to update. </param>
        /// <see cref="m_objInnerService.UpdateStatistic"/> reference plan </see>
        public override void UpdateStatistic(string name, object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "UpdateStatistic" method end

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool AsyncMode
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "AsyncMode");
                    // Electronic journal members are called on the inner ElectronicJournal
                    // directly, with no PosCommon cast.
                    bool bReturn = m_objInnerService.AsyncMode;
                    m_objHelper.ReturnFunction(lIndex, "AsyncMode", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "AsyncMode", value);
                    m_objInnerService.AsyncMode = value;
                    m_objHelper.ReturnFunction(lIndex, "AsyncMode", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "AsyncMode"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool AutoDisable
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "AutoDisable");
                    bool bReturn = m_objInnerService.AutoDisable;
                    m_objHelper.ReturnFunction(lIndex, "AutoDisable", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "AutoDisable", value);
                    m_objInnerService.AutoDisable = value;
                    m_objHelper.ReturnFunction(lIndex, "AutoDisable", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "AutoDisable"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapAddMarker
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapAddMarker");
                    bool bReturn = m_objInnerService.CapAddMarker;
                    m_objHelper.ReturnFunction(lIndex, "CapAddMarker", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapAddMarker"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapErasableMedium
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapErasableMedium");
                    bool bReturn = m_objInnerService.CapErasableMedium;
                    m_objHelper.ReturnFunction(lIndex, "CapErasableMedium", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapErasableMedium"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapInitializeMedium
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapInitializeMedium");
                    bool bReturn = m_objInnerService.CapInitializeMedium;
                    m_objHelper.ReturnFunction(lIndex, "CapInitializeMedium", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapInitializeMedium"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapMediumIsAvailable
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapMediumIsAvailable");
                    bool bReturn = m_objInnerService.CapMediumIsAvailable;
                    m_objHelper.ReturnFunction(lIndex, "CapMediumIsAvailable", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapMediumIsAvailable"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapPrintContent
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPrintContent");
                    bool bReturn = m_objInnerService.CapPrintContent;
                    m_objHelper.ReturnFunction(lIndex, "CapPrintContent", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapPrintContent"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapPrintContentFile
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPrintContentFile");
                    bool bReturn = m_objInnerService.CapPrintContentFile;
                    m_objHelper.ReturnFunction(lIndex, "CapPrintContentFile", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapPrintContentFile"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapRetrieveCurrentMarker
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveCurrentMarker");
                    bool bReturn = m_objInnerService.CapRetrieveCurrentMarker;
                    m_objHelper.ReturnFunction(lIndex, "CapRetrieveCurrentMarker", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapRetrieveCurrentMarker"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapRetrieveMarker
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarker");
                    bool bReturn = m_objInnerService.CapRetrieveMarker;
                    m_objHelper.ReturnFunction(lIndex, "CapRetrieveMarker", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapRetrieveMarker"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapRetrieveMarkerByDateTime
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarkerByDateTime");
                    bool bReturn = m_objInnerService.CapRetrieveMarkerByDateTime;
                    m_objHelper.ReturnFunction(lIndex, "CapRetrieveMarkerByDateTime", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapRetrieveMarkerByDateTime"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapRetrieveMarkersDateTime
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarkersDateTime");
                    bool bReturn = m_objInnerService.CapRetrieveMarkersDateTime;
                    m_objHelper.ReturnFunction(lIndex, "CapRetrieveMarkersDateTime", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapRetrieveMarkersDateTime"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override Microsoft.PointOfService.ElectronicJournalStations CapStation
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStation");
                    ElectronicJournalStations enumReturn = m_objInnerService.CapStation;
                    m_objHelper.ReturnFunction(lIndex, "CapStation", true, enumReturn);

                    return enumReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapStation"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapStorageEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStorageEnabled");
                    bool bReturn = m_objInnerService.CapStorageEnabled;
                    m_objHelper.ReturnFunction(lIndex, "CapStorageEnabled", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapStorageEnabled"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapSuspendPrintContent
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapSuspendPrintContent");
                    bool bReturn = m_objInnerService.CapSuspendPrintContent;
                    m_objHelper.ReturnFunction(lIndex, "CapSuspendPrintContent", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapSuspendPrintContent"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapSuspendQueryContent
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapSuspendQueryContent");
                    bool bReturn = m_objInnerService.CapSuspendQueryContent;
                    m_objHelper.ReturnFunction(lIndex, "CapSuspendQueryContent", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapSuspendQueryContent"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool CapWatermark
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapWatermark");
                    bool bReturn = m_objInnerService.CapWatermark;
                    m_objHelper.ReturnFunction(lIndex, "CapWatermark", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "CapWatermark"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override int DataCount
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DataCount");
                    int iReturn = m_objInnerService.DataCount;
                    m_objHelper.ReturnFunction(lIndex, "DataCount", true, iReturn);

                    return iReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "DataCount"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool DataEventEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DataEventEnabled");
                    bool bReturn = m_objInnerService.DataEventEnabled;
                    m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DataEventEnabled", value);
                    m_objInnerService.DataEventEnabled = value;
                    m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "DataEventEnabled"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool FlagWhenIdle
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FlagWhenIdle");
                    bool bReturn = m_objInnerService.FlagWhenIdle;
                    m_objHelper.ReturnFunction(lIndex, "FlagWhenIdle", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "FlagWhenIdle", value);
                    m_objInnerService.FlagWhenIdle = value;
                    m_objHelper.ReturnFunction(lIndex, "FlagWhenIdle", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "FlagWhenIdle"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override decimal MediumFreeSpace
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumFreeSpace");
                    // The decimal free space goes to the trace as it is, without conversion.
                    decimal iReturn = m_objInnerService.MediumFreeSpace;
                    m_objHelper.ReturnFunction(lIndex, "MediumFreeSpace", true, iReturn);

                    return iReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "MediumFreeSpace"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override string MediumId
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumId");
                    string strReturn = m_objInnerService.MediumId;
                    m_objHelper.ReturnFunction(lIndex, "MediumId", true, strReturn);

                    return strReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "MediumId"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool MediumIsAvailable
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumIsAvailable");
                    bool bReturn = m_objInnerService.MediumIsAvailable;
                    m_objHelper.ReturnFunction(lIndex, "MediumIsAvailable", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "MediumIsAvailable"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override decimal MediumSize
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumSize");
                    decimal iReturn = m_objInnerService.MediumSize;
                    m_objHelper.ReturnFunction(lIndex, "MediumSize", true, iReturn);

                    return iReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "MediumSize"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override int OutputId
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "OutputId");
                    int iReturn = m_objInnerService.OutputId;
                    m_objHelper.ReturnFunction(lIndex, "OutputId", true, iReturn);

                    return iReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "OutputId"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override Microsoft.PointOfService.ElectronicJournalStations Station
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Station");
                    ElectronicJournalStations enumReturn = m_objInnerService.Station;
                    m_objHelper.ReturnFunction(lIndex, "Station", true, enumReturn);

                    return enumReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "Station", value);
                    m_objInnerService.Station = value;
                    m_objHelper.ReturnFunction(lIndex, "Station", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "Station"

        /// <summary> The acquisition and definition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool StorageEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "StorageEnabled");
                    bool bReturn = m_objInnerService.StorageEnabled;
                    m_objHelper.ReturnFunction(lIndex, "StorageEnabled", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "StorageEnabled", value);
                    m_objInnerService.StorageEnabled = value;
                    m_objHelper.ReturnFunction(lIndex, "StorageEnabled", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "StorageEnabled"

        /// <summary> The acquisition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool Suspended
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Suspended");
                    bool bReturn = m_objInnerService.Suspended;
                    m_objHelper.ReturnFunction(lIndex, "Suspended", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "Suspended"

        /// <summary> The acquisition and definition of the property.  </summary>
        /// <value> Specifying electronic journal specific property.  <value>
        public override bool Watermark
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Watermark");
                    bool bReturn = m_objInnerService.Watermark;
                    m_objHelper.ReturnFunction(lIndex, "Watermark", true, bReturn);

                    return bReturn;
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "Watermark", value);
                    m_objInnerService.Watermark = value;
                    m_objHelper.ReturnFunction(lIndex, "Watermark", false, null);
                }
                catch (System.Exception exp)
                {
                    m_objHelper.ThrowException(lIndex, exp);
                    throw exp;
                }
            }
        }   // set and get "Watermark"

        /// <summary> The work of my own definition event.  </summary>
        /// <value> The object to be able to add it in the event uses the data event. </value>
        public override event Microsoft.PointOfService.DataEventHandler DataEvent
        {
            add
            {
                if (this.TraceDataEvent == null)
                {
                    // The inner DataEvent is subscribed only for the first handler, matching the
                    // other events.
                    m_objInnerService.DataEvent += new Microsoft.PointOfService.DataEventHandler(this.m_objInnerService_DataEvent);
                }
                this.TraceDataEvent += value;
            }
            remove
            {
                this.TraceDataEvent -= value;
                if (this.TraceDataEvent == null)
                {
                    // The inner subscription is dropped when the last DataEvent handler is
                    // removed.
                    m_objInnerService.DataEvent -= new Microsoft.PointOfService.DataEventHandler(this.m_objInnerService_DataEvent);
                }
            }
        }

        private event Microsoft.PointOfService.DataEventHandler TraceDataEvent;

        /// <summary> A common processing method of the event that occurs. </summary>
        /// <uses> Specifying the data event. </uses>
        /// <see cref="m_objInnerService.DataEvent"/> reference plan </see>
        private void m_objInnerService_DataEvent(object sender, Microsoft.PointOfService.DataEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The form of the hour record
                m_objHelper.FireEvent(lIndex, "DataEvent", e);
                // Handlers run between the fire and end records, so work done from inside a data
                // event shows up between them.
                if (TraceDataEvent != null)
                {
                    TraceDataEvent(sender, e);
                }
                // Trace end
                m_objHelper.EndEvent(lIndex, "DataEvent", e);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "m_objInnerService_DataEvent" method end

        /// <summary> The work of my own definition event.  </summary>
        /// <value> The object to be able to add it in the event uses the device error event. </value>
        public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                if (this.TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler(this.m_objInnerService_ErrorEvent);
                }
                this.TraceErrorEvent += value;
            }
            remove
            {
                this.TraceErrorEvent -= value;
                if (this.TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(this.m_objInnerService_ErrorEvent);
                }
            }
        }

        private event Microsoft.PointOfService.DeviceErrorEventHandler TraceErrorEvent;

        /// <summary> A common processing method of the event that occurs. </summary>
        /// <uses> Specifying the device error event. </uses>
        /// <see cref="m_objInnerService.ErrorEvent"/> reference plan </see>
        private void m_objInnerService_ErrorEvent(object sender, Microsoft.PointOfService.DeviceErrorEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The form of the hour record
                m_objHelper.FireEvent(lIndex, "ErrorEvent", e);
                // An error event's handlers run inside the traced window. Any exception they throw
                // is logged and rethrown to the inner service.
                if (TraceErrorEvent != null)
                {
                    TraceErrorEvent(sender, e);
                }
                // Trace end
                m_objHelper.EndEvent(lIndex, "ErrorEvent", e);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "m_objInnerService_ErrorEvent" method end

        /// <summary> The work of my own definition event.  </summary>
        /// <value> The object to be able to add it in the event uses the output complete event. </value>
        public override event Microsoft.PointOfService.OutputCompleteEventHandler OutputCompleteEvent
        {
            add
            {
                if (this.TraceOutputCompleteEvent == null)
                {
                    m_objInnerService.OutputCompleteEvent += new Microsoft.PointOfService.OutputCompleteEventHandler(this.m_objInnerService_OutputCompleteEvent);
                }
                this.TraceOutputCompleteEvent += value;
            }
            remove
            {
                this.TraceOutputCompleteEvent -= value;
                if (this.TraceOutputCompleteEvent == null)
                {
                    m_objInnerService.OutputCompleteEvent -= new Microsoft.PointOfService.OutputCompleteEventHandler(this.m_objInnerService_OutputCompleteEvent);
                }
            }
        }

        private event Microsoft.PointOfService.OutputCompleteEventHandler TraceOutputCompleteEvent;

        /// <summary> A common processing method of the event that occurs. </summary>
        /// <uses> Specifying the output complete event. </uses>
        /// <see cref="m_objInnerService.OutputCompleteEvent"/> reference plan </see>
        private void m_objInnerService_OutputCompleteEvent(object sender, Microsoft.PointOfService.OutputCompleteEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The form of the hour record
                m_objHelper.FireEvent(lIndex, "OutputCompleteEvent", e);
                // Output-complete handlers are called only while at least one is registered.
                if (TraceOutputCompleteEvent != null)
                {
                    TraceOutputCompleteEvent(sender, e);
                }
                // Trace end
                m_objHelper.EndEvent(lIndex, "OutputCompleteEvent", e);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "m_objInnerService_OutputCompleteEvent" method end

        /// <summary> It calls General method when recording the marker. </summary>
        /// <param name="marker"> Marker. </param>
        /// <see cref="m_objInnerService.AddMarker"/> reference plan </see>
        public override void AddMarker(string marker)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "AddMarker", marker);
                m_objInnerService.AddMarker(marker);
                m_objHelper.ReturnFunction(lIndex, "AddMarker", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "AddMarker" method end

        /// <summary> It calls General method when canceling an electronic journal printing. </summary>
        /// <see cref="m_objInnerService.CancelPrintContent"/> reference plan </see>
        public override void CancelPrintContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "CancelPrintContent", null);
                m_objInnerService.CancelPrintContent();
                m_objHelper.ReturnFunction(lIndex, "CancelPrintContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "CancelPrintContent" method end

        /// <summary> It calls General method when canceling an electronic journal search (inquiry). </summary>
        /// <see cref="m_objInnerService.CancelQueryContent"/> reference plan </see>
        public override void CancelQueryContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "CancelQueryContent", null);
                m_objInnerService.CancelQueryContent();
                m_objHelper.ReturnFunction(lIndex, "CancelQueryContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "CancelQueryContent" method end

        /// <summary> It calls General method when clearing buffer for the input. </summary>
        /// <see cref="m_objInnerService.ClearInput"/> reference plan </see>
        public override void ClearInput()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ClearInput", null);
                m_objInnerService.ClearInput();
                m_objHelper.ReturnFunction(lIndex, "ClearInput", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ClearInput" method end

        /// <summary> It calls General method when clearing buffer for the output. </summary>
        /// <see cref="m_objInnerService.ClearOutput"/> reference plan </see>
        public override void ClearOutput()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ClearOutput", null);
                m_objInnerService.ClearOutput();
                m_objHelper.ReturnFunction(lIndex, "ClearOutput", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ClearOutput" method end

        /// <summary> It calls General method when doing the erase of a medium. </summary>
        /// <see cref="m_objInnerService.EraseMedium"/> reference plan </see>
        public override void EraseMedium()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "EraseMedium", null);
                m_objInnerService.EraseMedium();
                m_objHelper.ReturnFunction(lIndex, "EraseMedium", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "EraseMedium" method end

        /// <summary> It calls General method when doing the initialization of a medium. </summary>
        /// <param name="mediumId"> The medium ID. </param>
        /// <see cref="m_objInnerService.InitializeMedium"/> reference plan </see>
        public override void InitializeMedium(string mediumId)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "InitializeMedium", mediumId);
                m_objInnerService.InitializeMedium(mediumId);
                m_objHelper.ReturnFunction(lIndex, "InitializeMedium", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "InitializeMedium" method end

        /// <summary> It calls General method when starting an electronic journal printing. </summary>
        /// <param name="fromMarker"> The start marker. </param>
        /// <param name="toMarker"> The end marker. </param>
        /// <see cref="m_objInnerService.PrintContent"/> reference plan </see>
        public override void PrintContent(string fromMarker, string toMarker)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Both markers are logged in call order before printing starts.
                m_objHelper.CallMethod(lIndex, "PrintContent", fromMarker, toMarker);
                m_objInnerService.PrintContent(fromMarker, toMarker);
                m_objHelper.ReturnFunction(lIndex, "PrintContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "PrintContent" method end

        /// <summary> It calls General method when doing the print of a saving content file. </summary>
        /// <param name="fileName"> The file name. </param>
        /// <see cref="m_objInnerService.PrintContentFile"/> reference plan </see>
        public override void PrintContentFile(string fileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "PrintContentFile", fileName);
                m_objInnerService.PrintContentFile(fileName);
                m_objHelper.ReturnFunction(lIndex, "PrintContentFile", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "PrintContentFile" method end

        /// <summary> It calls General method when starting an electronic journal search (inquiry). </summary>
        /// <param name="fileName"> The file name. </param>
        /// <param name="fromMarker"> The start marker. </param>
        /// <param name="toMarker"> The end marker. </param>
        /// <see cref="m_objInnerService.QueryContent"/> reference plan </see>
        public override void QueryContent(string fileName, string fromMarker, string toMarker)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The file name and both markers are logged before the query is handed to the
                // device.
                m_objHelper.CallMethod(lIndex, "QueryContent", fileName, fromMarker, toMarker);
                m_objInnerService.QueryContent(fileName, fromMarker, toMarker);
                m_objHelper.ReturnFunction(lIndex, "QueryContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "QueryContent" method end

        /// <summary> It calls General method when restarting an electronic journal printing. </summary>
        /// <see cref="m_objInnerService.ResumePrintContent"/> reference plan </see>
        public override void ResumePrintContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResumePrintContent", null);
                m_objInnerService.ResumePrintContent();
                m_objHelper.ReturnFunction(lIndex, "ResumePrintContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ResumePrintContent" method end

        /// <summary> It calls General method when restarting an electronic journal search (inquiry). </summary>
        /// <see cref="m_objInnerService.ResumeQueryContent"/> reference plan </see>
        public override void ResumeQueryContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResumeQueryContent", null);
                m_objInnerService.ResumeQueryContent();
                m_objHelper.ReturnFunction(lIndex, "ResumeQueryContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "ResumeQueryContent" method end

        /// <summary> It calls General method when carrying out the acquisition of the marker finally recorded in medium. </summary>
        /// <param name="markerType"> The category of the marker. </param>
        /// <returns> The marker. </returns>
        /// <see cref="m_objInnerService.RetrieveCurrentMarker"/> reference plan </see>
        public override string RetrieveCurrentMarker(Microsoft.PointOfService.MarkerType markerType)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveCurrentMarker", markerType);
                string strReturn = m_objInnerService.RetrieveCurrentMarker(markerType);
                m_objHelper.ReturnFunction(lIndex, "RetrieveCurrentMarker", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveCurrentMarker" method end

        /// <summary> It calls General method when carrying out the acquisition of the marker. </summary>
        /// <param name="markerType"> The category of the marker. </param>
        /// <param name="sessionNumber"> The session number. </param>
        /// <param name="documentNumber"> The document number. </param>
        /// <returns> The marker. </returns>
        /// <see cref="m_objInnerService.RetrieveMarker"/> reference plan </see>
        public override string RetrieveMarker(Microsoft.PointOfService.MarkerType markerType, int sessionNumber, int documentNumber)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The marker type, session number and document number are logged as separate
                // arguments.
                m_objHelper.CallMethod(lIndex, "RetrieveMarker", markerType, sessionNumber, documentNumber);
                string strReturn = m_objInnerService.RetrieveMarker(markerType, sessionNumber, documentNumber);
                m_objHelper.ReturnFunction(lIndex, "RetrieveMarker", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveMarker" method end

        /// <summary> It calls General method when carrying out the acquisition of the marker from time. </summary>
        /// <param name="markerType"> The category of the marker. </param>
        /// <param name="dateTime"> The date and time. </param>
        /// <param name="markerNumber"> The marker number (the session number). </param>
        /// <returns> The marker. </returns>
        /// <see cref="m_objInnerService.RetrieveMarkerByDateTime"/> reference plan </see>
        public override string RetrieveMarkerByDateTime(Microsoft.PointOfService.MarkerType markerType, string dateTime, string markerNumber)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The date-time and marker number are logged as the strings given, without
                // parsing.
                m_objHelper.CallMethod(lIndex, "RetrieveMarkerByDateTime", markerType, dateTime, markerNumber);
                string strReturn = m_objInnerService.RetrieveMarkerByDateTime(markerType, dateTime, markerNumber);
                m_objHelper.ReturnFunction(lIndex, "RetrieveMarkerByDateTime", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveMarkerByDateTime" method end

        /// <summary> It calls General method when carrying out the acquisition of the marker datetime. </summary>
        /// <param name="marker"> The marker. </param>
        /// <returns> The marker datetime. </returns>
        /// <see cref="m_objInnerService.RetrieveMarkersDateTime"/> reference plan </see>
        public override string RetrieveMarkersDateTime(string marker)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveMarkersDateTime", marker);
                string strReturn = m_objInnerService.RetrieveMarkersDateTime(marker);
                m_objHelper.ReturnFunction(lIndex, "RetrieveMarkersDateTime", true, strReturn);

                return strReturn;
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "RetrieveMarkersDateTime" method end

        /// <summary> It calls General method when pausing an electronic journal printing. </summary>
        /// <see cref="m_objInnerService.SuspendPrintContent"/> reference plan </see>
        public override void SuspendPrintContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "SuspendPrintContent", null);
                m_objInnerService.SuspendPrintContent();
                m_objHelper.ReturnFunction(lIndex, "SuspendPrintContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "SuspendPrintContent" method end

        /// <summary> It calls General method when pausing an electronic journal search (inquiry). </summary>
        /// <see cref="m_objInnerService.SuspendQueryContent"/> reference plan </see>
        public override void SuspendQueryContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "SuspendQueryContent", null);
                m_objInnerService.SuspendQueryContent();
                m_objHelper.ReturnFunction(lIndex, "SuspendQueryContent", false, null);
            }
            catch (System.Exception exp)
            {
                m_objHelper.ThrowException(lIndex, exp);
                throw exp;
            }
        }   // "SuspendQueryContent" method end

    }   // CommonElectronicJournalTraceService class end

}   // jp.co.mivolix.upos.trace.core.v1_14_0001m.ej end
