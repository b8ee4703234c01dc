/*
 * Wraps another MICR service object and forwards every property, method and event to it, recording
 * each call in a trace through a per-instance helper. Each member takes a call index, logs the
 * access with its arguments, invokes the same member on the inner service, logs the result, and on
 * an exception logs it and throws the same object again, so the caller sees the inner service's
 * results and errors. Open reads trace settings from configuration and starts the trace before
 * forwarding. Close ends the trace after a successful close. Events from the inner service are
 * relayed through private events, so the inner subscription exists only while callers are
 * subscribed. Cheque data strings such as account number and amount pass through Scramble before
 * logging, while the caller still receives the unaltered string.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
namespace jp.co.mivolix.upos.trace.micr
{


//---------------------------------------------------------------------
// UnifiedPOS MICR Service Object - Abstract Class
//---------------------------------------------------------------------

	public abstract class CommonMicrTraceService : Micr
	{
		/// <summary>
		/// Target of every forwarded call and event subscription. It is not assigned in this class,
		/// so it must be set before any member other than the constructors is used. Until then,
		/// most members throw NullReferenceException from the inner access, then log and rethrow
		/// it.
		/// </summary>
		protected Micr m_objInnerService;
        /// <summary>
        /// Created in the constructor, so it exists before Open. Every member writes its call,
        /// return, event and exception records through it, and Open and Close start and end the
        /// trace with it.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;
        /// <summary>
        /// Fixed to "Micr" by the constructor and handed to the helper in Open as the device
        /// category.
        /// </summary>
        protected string m_strDeviceCategory;
        /// <summary>
        /// Not assigned in this class. Open passes whatever value it holds at that moment to the
        /// helper, so a value set after Open does not reach the device information.
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// Static, so one counter is shared by every instance of every class derived from this one
        /// in the process. Indexes from different devices therefore interleave in a single
        /// sequence.
        /// </summary>
        protected static long g_lCallIndex;					
        /// <summary>
        /// Static lock guarding the counter. The static constructor creates it before any instance
        /// can reach GetCallIndexCount.
        /// </summary>
        protected static object g_objCountLock;					

        static CommonMicrTraceService()
		{
            g_objCountLock = new object();
        }

        /// <summary>
        /// Increments and reads the shared counter inside one lock, so two threads calling at once
        /// get distinct values. The field starts at 0, so the first value handed out is 1. Reading
        /// the field after leaving the lock could let both threads return the same later value.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }

        /// <summary>
        /// Only creates the helper and sets the category. The inner service and device name are
        /// left for later assignment.
        /// </summary>
        public CommonMicrTraceService() 
			: base()
		{
            m_objHelper = new CommonTraceServiceHelper();
            m_strDeviceCategory = "Micr";
        }
        /// <summary>
        /// Only drops the two references. It calls neither Close nor EndTrace, so ending the trace
        /// depends on Close having succeeded.
        /// </summary>
        ~CommonMicrTraceService()
        {
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Gives each traced call an index that the helper uses to pair the call record with its
        /// return or exception record. When the helper is not in trace mode, the counter is left
        /// alone and 0 is returned. Every untraced call therefore shares index 0, and the shared
        /// sequence advances only for traced calls.
        /// </summary>
        protected long GetCallIndex()
        {
            long lTimeStamp = 0;

            if (m_objHelper.IsTraceMode())
            {
                lTimeStamp = GetCallIndexCount();

            }

            return lTimeStamp;
        }
            
        /// <summary>
        /// Every property below follows the same shape: take an index, log the access, touch the
        /// inner service, log the result, return it. Because the access is logged first, a failing
        /// inner access still leaves a call record followed by an exception record under the same
        /// index.
        /// </summary>
        public override bool AutoDisable
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "AutoDisable");
                    bool ret = m_objInnerService.AutoDisable;
                    // ReturnFunction's flag is true with a value for getters and value-returning
                    // methods, and false with null for setters and void methods.
                    m_objHelper.ReturnFunction(lTimeStamp, "AutoDisable", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    // The exception is recorded under the same index as the call, then the same
                    // exception object is thrown on to the caller.
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
			set
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    // Setters log the incoming value before assigning it, so the trace shows what
                    // was requested even when the inner assignment fails.
                    m_objHelper.CallSetProperty(lTimeStamp, "AutoDisable", value);
                    // If this assignment throws, ReturnFunction is skipped and only the exception
                    // is recorded after the set record.
                    m_objInnerService.AutoDisable = value;
                    m_objHelper.ReturnFunction(lTimeStamp, "AutoDisable", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override string AccountNumber
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "AccountNumber");
                    string ret = m_objInnerService.AccountNumber;
                    // ToCharArray produces a fresh array, so Scramble can overwrite it in place
                    // while ret stays unchanged. The caller receives the original text and only
                    // the trace holds the scrambled form. A null value from the inner service
                    // makes ToCharArray throw, and the catch block logs and rethrows that.
                    m_objHelper.ReturnFunction(lTimeStamp, "AccountNumber", true, Scramble(ret.ToCharArray()));
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override string Amount
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "Amount");
                    string ret = m_objInnerService.Amount;
                    // Scrambled like AccountNumber. For an amount of "12.50", each character c is
                    // logged as (char)(0x9E - c), so '1' (0x31) becomes 0x6D, which is 'm'.
                    m_objHelper.ReturnFunction(lTimeStamp, "Amount", true, Scramble(ret.ToCharArray()));
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override string BankNumber
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "BankNumber");
                    string ret = m_objInnerService.BankNumber;
                    // Scramble maps one character to one character, so the logged BankNumber keeps
                    // the length of the real one.
                    m_objHelper.ReturnFunction(lTimeStamp, "BankNumber", true, Scramble(ret.ToCharArray()));
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override bool CapValidationDevice
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CapValidationDevice");
                    bool ret = m_objInnerService.CapValidationDevice;
                    // Boolean capabilities are logged unchanged. Only the cheque data strings go
                    // through Scramble.
                    m_objHelper.ReturnFunction(lTimeStamp, "CapValidationDevice", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override CheckType CheckType
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CheckType");
                    CheckType ret = m_objInnerService.CheckType;
                    // The CheckType value is passed to the log as it is, without scrambling, like
                    // every non-string value in this class.
                    m_objHelper.ReturnFunction(lTimeStamp, "CheckType", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override CheckCountryCode CountryCode
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CountryCode");
                    CheckCountryCode ret = m_objInnerService.CountryCode;
                    // Logged in clear like CheckType. Only the string members that call Scramble
                    // are altered.
                    m_objHelper.ReturnFunction(lTimeStamp, "CountryCode", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override string Epc
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "Epc");
                    string ret = m_objInnerService.Epc;
                    // An empty Epc gives an empty array. The loop in Scramble then does not run,
                    // and an empty string is logged.
                    m_objHelper.ReturnFunction(lTimeStamp, "Epc", true, Scramble(ret.ToCharArray()));
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override string RawData
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "RawData");
                    string ret = m_objInnerService.RawData;
                    // The whole raw line is scrambled, spaces and symbols included. A space (0x20)
                    // is logged as 0x7E, which is '~'.
                    m_objHelper.ReturnFunction(lTimeStamp, "RawData", true, Scramble(ret.ToCharArray()));
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override string SerialNumber
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "SerialNumber");
                    string ret = m_objInnerService.SerialNumber;
                    // To read a scrambled trace value back, apply the same mapping again, since
                    // 0x9E - (0x9E - c) equals c modulo 65536.
                    m_objHelper.ReturnFunction(lTimeStamp, "SerialNumber", true, Scramble(ret.ToCharArray()));
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override string TransitNumber
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "TransitNumber");
                    string ret = m_objInnerService.TransitNumber;
                    // This is the last scrambled member. The string properties below, such as
                    // CheckHealthText and DeviceDescription, are logged in clear.
                    m_objHelper.ReturnFunction(lTimeStamp, "TransitNumber", true, Scramble(ret.ToCharArray()));
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override int DataCount
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "DataCount");
                    // Forwarded as is. This wrapper keeps no queue of its own, so the count is
                    // always the inner service's.
                    int ret = m_objInnerService.DataCount;
                    m_objHelper.ReturnFunction(lTimeStamp, "DataCount", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
		
		public override bool DataEventEnabled
		{
			get
			{
                long lTimeStamp = GetCallIndex();
                try
                {

                    m_objHelper.CallGetProperty(lTimeStamp, "DataEventEnabled");
                    bool ret = m_objInnerService.DataEventEnabled;
                    m_objHelper.ReturnFunction(lTimeStamp, "DataEventEnabled", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
			set
			{
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lTimeStamp, "DataEventEnabled", value);
                    // The value goes straight to the inner service. Any data events it then raises
                    // come back through m_objInnerService_DataEvent, each under an index of its
                    // own.
                    m_objInnerService.DataEventEnabled = value;
                    m_objHelper.ReturnFunction(lTimeStamp, "DataEventEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
			}
		}
        /// <summary>
        /// Only a getter is overridden here, so this capability appears in the trace only as get
        /// records.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CapPowerReporting");
                    PowerReporting ret = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lTimeStamp, "CapPowerReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override bool CapStatisticsReporting
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CapStatisticsReporting");
                    bool ret = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lTimeStamp, "CapStatisticsReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override bool CapUpdateStatistics
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CapUpdateStatistics");
                    bool ret = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lTimeStamp, "CapUpdateStatistics", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override string CheckHealthText
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CheckHealthText");
                    string ret = m_objInnerService.CheckHealthText;
                    // Health text is logged in full, unlike the cheque data fields above.
                    m_objHelper.ReturnFunction(lTimeStamp, "CheckHealthText", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override bool Claimed
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "Claimed");
                    // Claim state is read from the inner service each time; this wrapper keeps no
                    // copy of it.
                    bool ret = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lTimeStamp, "Claimed", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override string DeviceDescription
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "DeviceDescription");
                    string ret = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lTimeStamp, "DeviceDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override bool DeviceEnabled
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "DeviceEnabled");
                    bool ret = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lTimeStamp, "DeviceEnabled", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
            set
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lTimeStamp, "DeviceEnabled", value);
                    // A failed enable appears in the trace as a set record followed by an
                    // exception record, with no return record between them.
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(lTimeStamp, "DeviceEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override string DeviceName
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "DeviceName");
                    // The device name reported here comes from the inner service, not from
                    // m_strDeviceName.
                    string ret = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lTimeStamp, "DeviceName", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override bool FreezeEvents
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "FreezeEvents");
                    bool ret = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lTimeStamp, "FreezeEvents", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
            set
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lTimeStamp, "FreezeEvents", value);
                    // Forwarded only. This wrapper relays each inner event as soon as it is
                    // raised, so any holding back of events is done by the inner service.
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lTimeStamp, "FreezeEvents", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override PowerNotification PowerNotify
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "PowerNotify");
                    PowerNotification ret = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lTimeStamp, "PowerNotify", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
            set
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lTimeStamp, "PowerNotify", value);
                    // The notification setting is logged and then applied to the inner service.
                    // Power state changes reach callers through StatusUpdateEvent.
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lTimeStamp, "PowerNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override PowerState PowerState
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "PowerState");
                    PowerState ret = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lTimeStamp, "PowerState", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override string ServiceObjectDescription
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "ServiceObjectDescription");
                    string ret = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lTimeStamp, "ServiceObjectDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override System.Version ServiceObjectVersion
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "ServiceObjectVersion");
                    // Reports the inner service's version, not a version of this wrapper.
                    System.Version ret = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lTimeStamp, "ServiceObjectVersion", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override ControlState State
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "State");
                    // The control state is the inner service's, including after a failed Open or
                    // Close, since this wrapper tracks no state of its own.
                    ControlState ret = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lTimeStamp, "State", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }


        //----------------------------------methode
        public override void EndRemoval()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // Methods log their name and arguments with CallMethod instead of CallGetProperty.
                // Methods without parameters pass null as the argument.
                m_objHelper.CallMethod(lTimeStamp, "EndRemoval", null);
                m_objInnerService.EndRemoval();
                m_objHelper.ReturnFunction(lTimeStamp, "EndRemoval", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }

        }

        public override void EndInsertion()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "EndInsertion", null);
                m_objInnerService.EndInsertion();
                m_objHelper.ReturnFunction(lTimeStamp, "EndInsertion", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void BeginRemoval(int timeout)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The timeout is logged and forwarded unchanged. Any waiting happens inside the
                // inner call, so the return or exception record follows only when that call comes
                // back.
                m_objHelper.CallMethod(lTimeStamp, "BeginRemoval", timeout);
                m_objInnerService.BeginRemoval(timeout);
                m_objHelper.ReturnFunction(lTimeStamp, "BeginRemoval", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void BeginInsertion(int timeout)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "BeginInsertion", timeout);
                // BeginInsertion is traced the same way as BeginRemoval, with the timeout as its
                // only logged argument.
                m_objInnerService.BeginInsertion(timeout);
                m_objHelper.ReturnFunction(lTimeStamp, "BeginInsertion", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void ClearInput()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "ClearInput", null);
                // Clearing input is done by the inner service alone. This wrapper holds no
                // buffered data to discard.
                m_objInnerService.ClearInput();
                m_objHelper.ReturnFunction(lTimeStamp, "ClearInput", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void ClearInputProperties()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "ClearInputProperties", null);
                // The properties cleared are the inner service's. Later reads of AccountNumber and
                // the other data fields log whatever values it then reports.
                m_objInnerService.ClearInputProperties();
                m_objHelper.ReturnFunction(lTimeStamp, "ClearInputProperties", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The category and the value are logged as two separate arguments.
                m_objHelper.CallMethod(lTimeStamp, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lTimeStamp, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The array is wrapped in a one-element object array so that CallMethod receives
                // it as a single argument rather than as its list of elements.
                m_objHelper.CallMethod(lTimeStamp, "UpdateStatistics", new object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lTimeStamp, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void UpdateStatistic(string name, object value)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The statistic name and value are logged as given. Checking the name is left to
                // the inner service.
                m_objHelper.CallMethod(lTimeStamp, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lTimeStamp, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override string RetrieveStatistic(string statistic)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "RetrieveStatistic", statistic);
                string ret = m_objInnerService.RetrieveStatistic(statistic);
                // The statistics string returned is logged in full, without scrambling.
                m_objHelper.ReturnFunction(lTimeStamp, "RetrieveStatistic", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override string RetrieveStatistics(string[] statistics)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // A string[] converts to object[], so without this wrapper each name would be
                // logged as a separate argument.
                m_objHelper.CallMethod(lTimeStamp, "RetrieveStatistics", new object[] { statistics });
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lTimeStamp, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "RetrieveStatistics", statistics);
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lTimeStamp, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override string RetrieveStatistics()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The overload without arguments logs null as its argument list, the same as the
                // other parameterless methods.
                m_objHelper.CallMethod(lTimeStamp, "RetrieveStatistics", null);
                string ret = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lTimeStamp, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void ResetStatistic(string statistic)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "ResetStatistic", statistic);
                // The reset name is logged before forwarding, so a rejected name shows as a call
                // record followed by an exception record.
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lTimeStamp, "ResetStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void ResetStatistics(string[] statistics)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // Wrapped for the same reason as the string array in RetrieveStatistics.
                m_objHelper.CallMethod(lTimeStamp, "ResetStatistics", new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lTimeStamp, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "ResetStatistics", statistics);
                // Logged as a single category value, like the matching RetrieveStatistics
                // overload.
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lTimeStamp, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void ResetStatistics()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "ResetStatistics", null);
                // Resets every statistic of the inner service. The trace records only the call and
                // its return.
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lTimeStamp, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void Release()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "Release", null);
                // Release does not end the trace. Only Close and a failed Open call EndTrace.
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lTimeStamp, "Release", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // All three arguments are logged before forwarding, and the DirectIOData returned
                // is logged as the result.
                m_objHelper.CallMethod(lTimeStamp, "DirectIO", command, data, obj);
                DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lTimeStamp, "DirectIO", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }
        public override void Open()
        {
            // Unlike the other members, Open does work before taking its index. It reads the trace
            // settings and starts the trace first, so the Open call itself can be recorded.
            string traceFile = GetConfigurationProperty("mivolix.trace.file");
            string maxSize = GetConfigurationProperty("mivolix.trace.max.size");
            string tracing = GetConfigurationProperty("mivolix.tracing");
            int traceMaxKB = 0;
            bool tracingbool = false;
            // Tracing is enabled only when all three properties are present. If any is missing,
            // tracing stays false and the size stays 0.
            if (traceFile != null && maxSize != null && tracing != null)
            {
                try
                {
                    // The size property is read as kilobytes and multiplied into bytes: "512"
                    // gives 524288. If this parse throws, the size stays 0.
                    traceMaxKB = Int32.Parse(maxSize) * 1024;
                    tracingbool = Boolean.Parse(tracing);
                }
                catch
                {
                    // Any parse failure turns tracing off. If only Boolean.Parse fails, the size
                    // already computed is still passed to StartTrace.
                    tracingbool = false;
                }
            }
            string logicalDeviceName = null;
            logicalDeviceName = GetConfigurationProperty("LogicalName");
            // Device information is handed to the helper before StartTrace, using the category,
            // m_strDeviceName as it stands, and the LogicalName read above.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, logicalDeviceName);
            m_objHelper.StartTrace(tracingbool, traceFile, traceMaxKB);
            // The index is taken after StartTrace, so it reflects the trace mode just set.
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lTimeStamp, "Open", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                // A failed Open ends the trace after recording the exception. A later Open reads
                // the configuration and starts the trace again.
                m_objHelper.EndTrace();
                throw e;
            }
        }

        public override void Close()
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lTimeStamp, "Close", false, null);
                // The trace ends only after a successful close. If the inner Close throws,
                // EndTrace is not called and the trace stays open.
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void Claim(int timeout)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The claim timeout is logged and forwarded. Failure to claim reaches the caller
                // as the inner service's exception, after it has been logged.
                m_objHelper.CallMethod(lTimeStamp, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lTimeStamp, "Claim", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override string CheckHealth(HealthCheckLevel level)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The level is logged as the argument, and the health text returned by the inner
                // service is logged as the result.
                m_objHelper.CallMethod(lTimeStamp, "CheckHealth", level);
                string ret = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lTimeStamp, "CheckHealth", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CapCompareFirmwareVersion");
                    bool ret = m_objInnerService.CapCompareFirmwareVersion;
                    // The flag is logged in its string form, "True" or "False", while the caller
                    // still receives the bool.
                    string retConvert = ret.ToString();
                    m_objHelper.ReturnFunction(lTimeStamp, "CapCompareFirmwareVersion", true, retConvert);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override bool CapUpdateFirmware
        {
            get
            {
                long lTimeStamp = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lTimeStamp, "CapUpdateFirmware");
                    bool ret = m_objInnerService.CapUpdateFirmware;
                    // Logged as a string in the same way as CapCompareFirmwareVersion.
                    string retConvert = ret.ToString();
                    m_objHelper.ReturnFunction(lTimeStamp, "CapUpdateFirmware", true, retConvert);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lTimeStamp, e);
                    throw e;
                }
            }
        }

        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Completion is recorded with CallEndMethod instead of ReturnFunction. It receives
                // the file name again together with the comparison result.
                m_objHelper.CallEndMethod(lTimeStamp, "CompareFirmwareVersion", firmwareFileName, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override void UpdateFirmware(string firmwareFileName)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lTimeStamp, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // There is no result here, so CallEndMethod receives only the file name.
                m_objHelper.CallEndMethod(lTimeStamp, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lTimeStamp, e);
                throw e;
            }
        }

        public override event DataEventHandler DataEvent
        {
            add
            {
                // The inner service is subscribed only when the first caller handler arrives, so
                // the relay runs only while someone listens. However many handlers are added, the
                // relay is subscribed once.
                if (TraceDataEvent == null)
                {
                    m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }
                TraceDataEvent += value;
            }
            remove
            {
                TraceDataEvent -= value;
                if (TraceDataEvent == null)
                {
                    // A new delegate for the same method on the same instance compares equal to
                    // the one added, so this removes the relay subscription made in add.
                    m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }

        /// <summary>
        /// Holds the callers' handlers. The public DataEvent accessors manage it, and the relay
        /// below invokes it.
        /// </summary>
        private event DataEventHandler TraceDataEvent;

        private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                // The event is logged before the handlers run and closed with EndEvent after they
                // return. Calls the handlers make through this wrapper therefore appear between
                // the two records, each under its own index.
                m_objHelper.FireEvent(lTimeStamp, "DataEvent", e);

                //If the handler of an event is not subscribed to it, the event cannot fire.
                if (TraceDataEvent != null)
                {
                    TraceDataEvent(sender, e);
                }
                m_objHelper.EndEvent(lTimeStamp, "DataEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lTimeStamp, ex);
                // An exception from a caller's handler is logged and then thrown back into the
                // inner service that raised the event. EndEvent is skipped in that case.
                throw ex;
            }
        }

        public override event DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                // ErrorEvent uses the same first-subscriber pattern as DataEvent, with its own
                // private event and relay.
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
            }
            remove
            {
                TraceErrorEvent -= value;
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        private event DeviceErrorEventHandler TraceErrorEvent;

        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lTimeStamp, "ErrorEvent", e);

                //If the handler of an event is not subscribed to it, the event cannot fire.
                if (TraceErrorEvent != null)
                {
                    TraceErrorEvent(sender, e);
                }
                // EndEvent receives the same argument object after the handlers return, so any
                // change they make to it is visible there.
                m_objHelper.EndEvent(lTimeStamp, "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lTimeStamp, ex);
                throw ex;
            }
        }

        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                if (TraceDirectIOEvent == null)
                {
                    // The relay is attached only for the first caller handler, as with DataEvent.
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        private event DirectIOEventHandler TraceDirectIOEvent;

        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lTimeStamp, "DirectIOEvent", e);

                //If the handler of an event is not subscribed to it, the event cannot fire.
                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent(sender, e);
                }
                // The DirectIOEventArgs passed to EndEvent is the object the handlers saw,
                // including any changes they made.
                m_objHelper.EndEvent(lTimeStamp, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lTimeStamp, ex);
                throw ex;
            }
        }

        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (TraceStatusUpdateEvent == null)
                {
                    // Status updates follow the same pattern, so they are logged only while at
                    // least one caller is subscribed.
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                TraceStatusUpdateEvent -= value;
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long lTimeStamp = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lTimeStamp, "StatusUpdateEvent", e);

                //If the handler of an event is not subscribed to it, the event cannot fire.
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
                // The same StatusUpdateEventArgs instance is passed to FireEvent, the handlers and
                // EndEvent.
                m_objHelper.EndEvent(lTimeStamp, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lTimeStamp, ex);
                throw ex;
            }

        }

        /// <summary>
        /// Maps each character c to (char)(0x9E - c), overwriting the array passed in, and returns
        /// a string of the result. For "05" it gives 0x6E and 0x69, which is "ni". In the default
        /// unchecked context, a character above 0x9E wraps modulo 65536. Applying the mapping twice
        /// therefore restores any input. The method is virtual, so a derived class can log the
        /// fields in another form.
        /// </summary>
        protected virtual string Scramble(char[] micrData)
        {
            // scramble data with our key
            for (int i = 0; i < micrData.Length; i++)
            {
                micrData[i] = (char)(0x9E - micrData[i]);
            }
            return new string(micrData);
        }
    }
}
