/*
 * Wraps another ElectronicJournal service object, forwards every property, method and event to it,
 * and records each call in a trace through a CommonTraceServiceHelper. Each call first takes a
 * call index, logs its entry under that index, calls the inner service and then logs the return.
 * If anything throws, the exception is logged under the same index and thrown again. Open reads
 * the trace file, size and mode from the configuration and starts the trace before forwarding, and
 * Close ends the trace after the inner Close succeeds. Events are relayed through one private
 * handler per event on the inner service.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.ej
{
	/// <summary>
	/// The inner service field is never assigned in this class, so a derived class must set it
	/// before any member runs. Every member here dereferences both the inner service and the
	/// helper. The derived class may also set the device name that Open passes to the helper.
	/// </summary>
	public abstract class CommonElectronicJournalTraceService : ElectronicJournal
	{
		///<summary>Inner Service</summary>
		protected ElectronicJournal m_objInnerService;
		///<summary>Helper</summary>
		protected CommonTraceServiceHelper m_objHelper;
		///<summary>Devic Category</summary>
		protected string m_strDeviceCategory;
		///<summary>Device Name</summary>
		protected string m_strDeviceName;
		///<summary>Count</summary>
		protected static long g_lCallIndex;
		///<summary>Object for Lock</summary>
		protected static object g_objCountLock = new object();
		///<summary>Call Index Getter</summary>
		protected static long GetCallIndexCount()
		{
			long lResult;
			// The counter is static, so all instances of every derived class share it. The lock
			// keeps the increment and the read together: two instances calling at once get
			// distinct values such as 5 and 6, never 6 twice.
			lock (g_objCountLock) {
				g_lCallIndex++;
				// The value is read inside the lock so that this call returns the number it
				// produced itself, not a later increment made by another thread.
				lResult = g_lCallIndex;
			}
			// The result comes from a long counter, so it has ample range for the number of calls
			// one process makes.
			return lResult;
		}

		public CommonElectronicJournalTraceService()
		{
			// The helper is created in the constructor so that it exists before Open. Every traced
			// member, including the event relays and the call index getter, calls into it.
			m_objHelper = new CommonTraceServiceHelper();
			// This fixed category is handed to the helper in Open, together with the device name
			// field and the logical name from the configuration.
			m_strDeviceCategory = "ElectronicJournal";
		}

		~CommonElectronicJournalTraceService()
		{
			// The finalizer only drops the references to the inner service and the helper. It does
			// not call Close and does not end the trace.
			m_objInnerService = null;
			m_objHelper = null;
		}

		//SO Method
		/// <summary>Call Index Getter</summary>
		protected long GetCallIndex()
		{
			long lResult = 0;
			// When the helper is not in trace mode, every call gets index 0 and the shared counter
			// does not move. In trace mode, indices start at 1 and rise by one for each traced
			// call across all instances, for example 1, 2, 3 for Open, Claim and then
			// DeviceEnabled.
			if (m_objHelper.IsTraceMode()) {
				lResult = GetCallIndexCount();
			}
			return lResult;
		}

		//Service Object Propertyies
		/// <summary>CapCompareFirmwareVersion</summary>
		public override bool CapCompareFirmwareVersion
		{
			get
			{
				// The index is taken before the try block so that the catch block can log the
				// exception under the same index as the entry and return records.
				long lCallIndex = GetCallIndex();
				try {
					// The entry is logged before the inner property is read, so if the inner
					// getter throws, the trace still shows which property was being read.
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					bool blnResult = m_objInnerService.CapCompareFirmwareVersion;
					// Unlike most boolean getters in this class, which pass the bool itself to the
					// helper, this one passes the text form from bool.ToString, that is "True" or
					// "False".
					string strResultValue = blnResult.ToString();
					// The true flag marks a return that has a value to record. Setters and void
					// methods pass false with null instead.
					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strResultValue);
					return blnResult;
				}
				catch (System.Exception objException) {
					// The exception is logged under this call's index and thrown again, so the
					// caller still gets the inner service's failure with the same exception
					// object.
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapPowerReporting</summary>
		public override PowerReporting CapPowerReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					// This getter follows the same entry, forward and return steps as the other
					// getters. The PowerReporting value is passed to the helper exactly as it was
					// returned.
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					PowerReporting prResult = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, prResult);
					return prResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapStatisticsReporting</summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
					bool blnResult = m_objInnerService.CapStatisticsReporting;
					// Here the bool result goes to the helper as an object, not converted to text
					// as it is in CapCompareFirmwareVersion.
					m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapUpdateFirmware</summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					bool blnResult = m_objInnerService.CapUpdateFirmware;
					// This result is turned into text before it is recorded, in the same way as
					// CapCompareFirmwareVersion.
					string strResultValue = blnResult.ToString();
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strResultValue);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapUpdateStatistics</summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
					// The value is read fresh from the inner service on each access. Nothing is
					// cached in this wrapper, so every read produces its own pair of trace
					// records.
					bool blnResult = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CheckHealthText</summary>
		public override string CheckHealthText
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
					// The text is returned exactly as the inner service gave it. A null value is
					// recorded and returned as null.
					string strResult = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, strResult);
					return strResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>Claimed</summary>
		public override bool Claimed
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "Claimed");
					// The claim state lives only in the inner service; this wrapper keeps no state
					// of its own about claims.
					bool blnResult = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>DeviceDescription</summary>
		public override string DeviceDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
					// A description read from the inner service on each access, with its own entry
					// and return records in the trace.
					string strResult = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, strResult);
					return strResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>DeviceEnabled</summary>
		public override bool DeviceEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
					// The getter reports the inner service's enabled state. It shares the call
					// index counter with the setter below, so a read and a write never share an
					// index.
					bool blnResult = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					// A setter logs the new value first with CallSetProperty and then assigns it
					// to the inner service. If the assignment throws, the trace shows the
					// attempted value followed by the exception.
					m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
					m_objInnerService.DeviceEnabled = value;
					// A setter records a return with no value (false, null), and only once the
					// inner assignment has succeeded.
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>DeviceName</summary>
		public override string DeviceName
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
					// The name is read from the inner service, not from the m_strDeviceName field
					// that Open passes to the helper.
					string strResult = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, strResult);
					return strResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>FreezeEvents</summary>
		public override bool FreezeEvents
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
					// The current freeze setting is read straight from the inner service.
					bool blnResult = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
					// The freeze flag is only forwarded. The relay handlers further down do not
					// look at it, so they trace and pass on whatever the inner service raises.
					m_objInnerService.FreezeEvents = value;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>PowerNotify</summary>
		public override PowerNotification PowerNotify
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					// The getter returns the inner service's notify setting. The set accessor
					// below logs the new setting and then forwards it.
					PowerNotification prResult = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, prResult);
					return prResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
					// The new notification setting reaches the inner service only after it has
					// been logged, so a setting the inner service rejects still appears in the
					// trace.
					m_objInnerService.PowerNotify = value;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>PowerState</summary>
		public override PowerState PowerState
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					// The power state is read-only here; there is no setter, so it can only be
					// observed through the inner service.
					PowerState psResult = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, psResult);
					return psResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>ServiceObjectDescription</summary>
		public override string ServiceObjectDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
					// This description comes from the inner service, not from this tracing
					// wrapper.
					string strResult = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, strResult);
					return strResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>ServiceObjectVersion</summary>
		public override System.Version ServiceObjectVersion
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
					// Returns the inner service's version object. The helper receives the same
					// reference that is returned to the caller.
					System.Version objResult = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, objResult);
					return objResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>State</summary>
		public override ControlState State
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "State");
					// The control state is read from the inner service on every access; the
					// wrapper keeps no state of its own.
					ControlState csResult = m_objInnerService.State;
					m_objHelper.ReturnFunction(lCallIndex, "State", true, csResult);
					return csResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		//Service Object Events
		private event DirectIOEventHandler TraceDirectIOEvent;//Event
		/// <summary>DirectIOEvent</summary>
		public override event DirectIOEventHandler DirectIOEvent
		{
			add
			{
				// The inner service is subscribed only when the local event has no handlers yet,
				// so it carries exactly one relay however many callers subscribe. For example,
				// adding A and then B subscribes the relay once and puts both A and B on the local
				// event.
				if (TraceDirectIOEvent == null) {
					// A new delegate is made each time. Delegates compare equal by method and
					// target, so the matching removal below can detach this one.
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				TraceDirectIOEvent += value;
			}
			remove
			{
				TraceDirectIOEvent -= value;
				// Once the last local handler has been removed, the relay is detached from the
				// inner service. No more DirectIO events are traced until a handler is added
				// again.
				if (TraceDirectIOEvent == null) {
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}

		private void m_objInnerService_DirectIOEvent(Object sender, DirectIOEventArgs e)
		{
			// Each relayed event gets its own call index, so its FireEvent and EndEvent records
			// pair up even when other calls come in between.
			long lCallIndex = GetCallIndex();
			try {
				// FireEvent is logged before the local handlers run and EndEvent after them, so
				// the two records bracket the time spent in application handlers.
				m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
				// The local event is null when no handler remains. In that case the event is still
				// logged as fired and ended, but nobody is called.
				if (TraceDirectIOEvent != null) {
					TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
			}
			catch (System.Exception objException) {
				// An exception from an application handler is logged and thrown again into the
				// inner service's event-raising code. Handlers later in the multicast list are not
				// called, and EndEvent is not logged.
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;//Event
		/// <summary>StatusUpdateEvent</summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
		{
			add
			{
				if (TraceStatusUpdateEvent == null) {
					// The relay for status updates follows the same first-subscriber rule as
					// DirectIOEvent.
					m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
				TraceStatusUpdateEvent += value;
			}
			remove
			{
				TraceStatusUpdateEvent -= value;
				if (TraceStatusUpdateEvent == null) {
					// Detaches the status relay from the inner service once no local handler is
					// left.
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
		}

		private void m_objInnerService_StatusUpdateEvent(Object sender, StatusUpdateEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			try {
				// The same StatusUpdateEventArgs object is passed to FireEvent, to the local
				// handlers and to EndEvent, in that order.
				m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
				if (TraceStatusUpdateEvent != null) {
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		//Service Object Methods
		/// <summary>CheckHealth</summary>
		public override string CheckHealth(HealthCheckLevel level)
		{
			long lCallIndex = GetCallIndex();
			try {
				// The health check level is logged before the check runs, and the report text that
				// comes back is recorded as the result.
				m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
				string strResult = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>Claim</summary>
		public override void Claim(int timeout)
		{
			long lCallIndex = GetCallIndex();
			try {
				// The timeout is logged as given. What it means, including zero or negative
				// values, is left to the inner service.
				m_objHelper.CallMethod(lCallIndex, "Claim", timeout);					
				m_objInnerService.Claim(timeout);
				m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>Close</summary>
		public override void Close()
		{
			long lCallIndex = GetCallIndex();
			try {
				// Methods without arguments pass null as the argument to CallMethod.
				m_objHelper.CallMethod(lCallIndex, "Close", null);
				m_objInnerService.Close();
				m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
				// The trace is ended only after the inner Close has returned and its return has
				// been logged. If Close throws, the exception is logged and the trace is not ended
				// here.
				m_objHelper.EndTrace();
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>CompareFirmwareVersion</summary>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
				// The call's end is logged with CallEndMethod, which receives the file name again
				// together with the comparison result, rather than through ReturnFunction.
				CompareFirmwareResult cfrResult = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, cfrResult);
				return cfrResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>DirectIO</summary>
		public override DirectIOData DirectIO(int command, int data, object obj)
		{
			long lCallIndex = GetCallIndex();
			try {
				// All three DirectIO inputs, including the object argument, go to the helper. The
				// returned DirectIOData is then recorded as the result.
				m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
				DirectIOData objResult = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, objResult);
				return objResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>Open</summary>
		public override void Open()
		{
			// These keys are looked up through the base class configuration. Tracing is configured
			// only when all three trace keys return a value.
			const string KEY_TRACE_FILE     = "mivolix.trace.file";					// 信数形式のトレースファイル名構築のために利用。
			const string KEY_TRACE_MAX_SIZE = "mivolix.trace.max.size";				// トレースファイルの最大サイズ(Kバイト単位)。
			const string KEY_TRACE_MODE     = "mivolix.tracing";						// トレースの試行(true:する、 false:しない。以外は無効値)。
			const string KEY_LOGICAL_NAME	= "LogicalName";
			// This multiplier turns the configured size from kilobytes into the byte count that
			// StartTrace receives.
			const int CONVERT_KILOBYTES		= 1024;

			// The code treats a null value as a missing key. If any one of the three is null, the
			// size stays 0 and trace mode stays false.
			string strFile     = base.GetConfigurationProperty(KEY_TRACE_FILE);		// 信数形式のトレースファイル名構築のために利用。
			string strMaxSize  = base.GetConfigurationProperty(KEY_TRACE_MAX_SIZE);	// トレースファイルの最大サイズ(Kバイト単位)。
			string strMode     = base.GetConfigurationProperty(KEY_TRACE_MODE);		// トレースの試行(true:する、 false:しない。以外は無効値)。
			int iMaxSize = 0;
			bool blnTraceMode=false;

			// 値が取れた場合はint型/bool型に変換する.
			if (strFile != null && strMaxSize != null && strMode != null ) {
				// This block is reached only when file, size and mode are all non-null.
				try{
					// The size is read in kilobytes and turned into bytes: a setting of "512"
					// becomes 512 * 1024 = 524288.
					iMaxSize  = int.Parse(strMaxSize) * CONVERT_KILOBYTES;			// Kバイト単位→バイト単位に変換。
					// bool.Parse accepts only the words true or false, ignoring case and
					// surrounding white space. Any other text throws and is caught below.
					blnTraceMode = bool.Parse( strMode );
				} catch {
					// Any parse failure turns tracing off. If the size parsed but the mode did
					// not, iMaxSize keeps its converted value and is still passed to StartTrace.
					blnTraceMode = false;
				}
			}

			// Get logical name.
			string strLogicalName = null;
			// The logical name is read on its own and is not required for tracing. It may be null
			// when it is passed to the helper.
			strLogicalName = base.GetConfigurationProperty(KEY_LOGICAL_NAME);

			// Device information is set on the helper before tracing starts. It uses the category
			// set in the constructor and the device name field as a derived class left it.
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);
			// トレースの試行をする場合、クリアする。
			m_objHelper.StartTrace(blnTraceMode, strFile, iMaxSize);
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "Open", null);
				// The inner service is opened only after the trace has been started, so the
				// records for its Open are in the new trace.
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				// A failed Open logs the exception and then ends the trace that was just started,
				// so the exception is the last record written before the trace ends.
				m_objHelper.EndTrace();
				throw objException;
			}
		}
		/// <summary>Release</summary>
		public override void Release()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "Release", null);
				// Release is forwarded unchanged. Unlike Close, it does not end the trace.
				m_objInnerService.Release();
				m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ResetStatistic</summary>
		public override void ResetStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
				// The statistic name is logged as given and then passed on; checking the name is
				// left to the inner service.
				m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ResetStatistics</summary>
		public override void ResetStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				// The array is passed to the helper as one argument. How it is formatted, and what
				// a null array does, depend on the helper and the inner service.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ResetStatistics</summary>
		public override void ResetStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				// This overload logs the categories value under the same method name as the array
				// overload.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ResetStatistics</summary>
		public override void ResetStatistics()
		{
			long lCallIndex = GetCallIndex();
			try {
				// The parameterless overload logs the same method name as the other
				// ResetStatistics overloads, with a null argument. In the trace, only the logged
				// argument tells these calls apart.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
				m_objInnerService.ResetStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveStatistic</summary>
		public override string RetrieveStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
				// The statistics text from the inner service is recorded as the return value and
				// then handed back to the caller.
				string strResult = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveStatistics</summary>
		public override string RetrieveStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				// The requested names are logged as one argument before the inner call, and the
				// resulting text is logged after it.
				string strResult = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveStatistics</summary>
		public override string RetrieveStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				// This is the category-based retrieval; apart from its argument type it is logged
				// the same way as the array overload.
				string strResult = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveStatistics</summary>
		public override string RetrieveStatistics()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
				// With no argument, CallMethod gets null, and the full statistics text returned by
				// the inner service is recorded.
				string strResult = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>UpdateFirmware</summary>
		public override void UpdateFirmware(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
				m_objInnerService.UpdateFirmware(firmwareFileName);
				// Like CompareFirmwareVersion, UpdateFirmware logs its end through CallEndMethod
				// with the file name, but here there is no result to record.
				m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>UpdateStatistics</summary>
		public override void UpdateStatistics(StatisticCategories statistics, object value)
		{
			long lCallIndex = GetCallIndex();
			try {
				// Both the category and the value are passed to CallMethod, in the same order as
				// the inner call receives them.
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
				m_objInnerService.UpdateStatistics(statistics, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>UpdateStatistics</summary>
		public override void UpdateStatistics(Statistic[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics);
				// The Statistic array is logged as one argument. A void return is recorded once
				// the inner update finishes.
				m_objInnerService.UpdateStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>UpdateStatistic</summary>
		public override void UpdateStatistic(string name, object value)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
				// The name and the value are logged together before the single statistic is
				// updated.
				m_objInnerService.UpdateStatistic(name, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

#region 固有
		//Service Object Propertyies
		/// <summary>AsyncMode</summary>
		public override bool AsyncMode
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "AsyncMode");
					// The getter reads the inner service's asynchronous mode setting; the wrapper
					// changes nothing about how calls run.
					bool blnResult = m_objInnerService.AsyncMode;
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "AsyncMode", value);
					// Switching the mode is only forwarded. Calls through this wrapper are logged
					// the same way whichever mode the inner service uses.
					m_objInnerService.AsyncMode = value;
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>AutoDisable</summary>
		public override bool AutoDisable
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
					// The auto-disable flag is read from the inner service on each access.
					bool blnResult = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "AutoDisable", value);
					// The flag is forwarded after it has been logged, so a rejected value still
					// shows in the trace before the exception record.
					m_objInnerService.AutoDisable = value;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapAddMarker</summary>
		public override bool CapAddMarker
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapAddMarker");
					// This capability flag is read straight from the inner service, and the bool
					// itself is logged.
					bool blnResult = m_objInnerService.CapAddMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapAddMarker", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapErasableMedium</summary>
		public override bool CapErasableMedium
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapErasableMedium");
					// Whether the medium can be erased is reported by the inner service;
					// EraseMedium below forwards the operation without checking this flag first.
					bool blnResult = m_objInnerService.CapErasableMedium;
					m_objHelper.ReturnFunction(lCallIndex, "CapErasableMedium", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapInitializeMedium</summary>
		public override bool CapInitializeMedium
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapInitializeMedium");
					// InitializeMedium below forwards its call without checking this capability
					// first; the inner service decides.
					bool blnResult = m_objInnerService.CapInitializeMedium;
					m_objHelper.ReturnFunction(lCallIndex, "CapInitializeMedium", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapMediumIsAvailable</summary>
		public override bool CapMediumIsAvailable
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapMediumIsAvailable");
					bool blnResult = m_objInnerService.CapMediumIsAvailable;
					m_objHelper.ReturnFunction(lCallIndex, "CapMediumIsAvailable", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapPrintContent</summary>
		public override bool CapPrintContent
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapPrintContent");
					// PrintContent below is forwarded whatever this capability reports.
					bool blnResult = m_objInnerService.CapPrintContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapPrintContent", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapPrintContentFile</summary>
		public override bool CapPrintContentFile
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapPrintContentFile");
					bool blnResult = m_objInnerService.CapPrintContentFile;
					m_objHelper.ReturnFunction(lCallIndex, "CapPrintContentFile", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapRetrieveCurrentMarker</summary>
		public override bool CapRetrieveCurrentMarker
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveCurrentMarker");
					// This and the related marker capabilities are read-only and only forwarded.
					bool blnResult = m_objInnerService.CapRetrieveCurrentMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveCurrentMarker", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapRetrieveMarker</summary>
		public override bool CapRetrieveMarker
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarker");
					bool blnResult = m_objInnerService.CapRetrieveMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarker", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapRetrieveMarkerByDateTime</summary>
		public override bool CapRetrieveMarkerByDateTime
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarkerByDateTime");
					bool blnResult = m_objInnerService.CapRetrieveMarkerByDateTime;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarkerByDateTime", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapRetrieveMarkersDateTime</summary>
		public override bool CapRetrieveMarkersDateTime
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarkersDateTime");
					bool blnResult = m_objInnerService.CapRetrieveMarkersDateTime;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarkersDateTime", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapStation</summary>
		public override ElectronicJournalStations CapStation
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapStation");
					// The station flags are returned as reported by the inner service and logged
					// as the enum value.
					ElectronicJournalStations ejsResult = m_objInnerService.CapStation;
					m_objHelper.ReturnFunction(lCallIndex, "CapStation", true, ejsResult);
					return ejsResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapStorageEnabled</summary>
		public override bool CapStorageEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapStorageEnabled");
					bool blnResult = m_objInnerService.CapStorageEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "CapStorageEnabled", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapSuspendPrintContent</summary>
		public override bool CapSuspendPrintContent
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapSuspendPrintContent");
					// The suspend and resume methods below are forwarded whatever this capability
					// reports.
					bool blnResult = m_objInnerService.CapSuspendPrintContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapSuspendPrintContent", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapSuspendQueryContent</summary>
		public override bool CapSuspendQueryContent
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapSuspendQueryContent");
					bool blnResult = m_objInnerService.CapSuspendQueryContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapSuspendQueryContent", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>CapWatermark</summary>
		public override bool CapWatermark
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapWatermark");
					bool blnResult = m_objInnerService.CapWatermark;
					m_objHelper.ReturnFunction(lCallIndex, "CapWatermark", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>DataCount</summary>
		public override int DataCount
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DataCount");
					// The number of buffered data items is read from the inner service at the
					// moment of the call.
					int intResult = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, intResult);
					return intResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>DataEventEnabled</summary>
		public override bool DataEventEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
					bool blnResult = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "DataEventEnabled", value);
					// Enabling data events is only forwarded. The DataEvent relay below runs
					// whenever the inner service raises the event, whatever this flag holds.
					m_objInnerService.DataEventEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>FlagWhenIdle</summary>
		public override bool FlagWhenIdle
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "FlagWhenIdle");
					bool blnResult = m_objInnerService.FlagWhenIdle;
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "FlagWhenIdle", value);
					// The flag is logged first and then forwarded; the OutputCompleteEvent relay
					// below does not check it.
					m_objInnerService.FlagWhenIdle = value;
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>MediumFreeSpace</summary>
		public override decimal MediumFreeSpace
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "MediumFreeSpace");
					// Free space is a decimal value from the inner service, recorded unchanged.
					decimal decResult = m_objInnerService.MediumFreeSpace;
					m_objHelper.ReturnFunction(lCallIndex, "MediumFreeSpace", true, decResult);
					return decResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>MediumId</summary>
		public override string MediumId
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "MediumId");
					// The medium identifier text is returned as the inner service gave it,
					// including null.
					string strResult = m_objInnerService.MediumId;
					m_objHelper.ReturnFunction(lCallIndex, "MediumId", true, strResult);
					return strResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>MediumIsAvailable</summary>
		public override bool MediumIsAvailable
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "MediumIsAvailable");
					bool blnResult = m_objInnerService.MediumIsAvailable;
					m_objHelper.ReturnFunction(lCallIndex, "MediumIsAvailable", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>MediumSize</summary>
		public override decimal MediumSize
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "MediumSize");
					// The medium size is recorded and returned as the decimal reported by the
					// inner service.
					decimal decResult = m_objInnerService.MediumSize;
					m_objHelper.ReturnFunction(lCallIndex, "MediumSize", true, decResult);
					return decResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>OutputId</summary>
		public override int OutputId
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "OutputId");
					// The identifier is read after the inner service has assigned it, so it
					// matches whatever the inner service last reported.
					int intResult = m_objInnerService.OutputId;
					m_objHelper.ReturnFunction(lCallIndex, "OutputId", true, intResult);
					return intResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>Station</summary>
		public override ElectronicJournalStations Station
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "Station");
					ElectronicJournalStations ejsResult = m_objInnerService.Station;
					m_objHelper.ReturnFunction(lCallIndex, "Station", true, ejsResult);
					return ejsResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "Station", value);
					// The new station flags are logged before they are forwarded, so the trace
					// shows what was requested even if the inner service rejects it.
					m_objInnerService.Station = value;
					m_objHelper.ReturnFunction(lCallIndex, "Station", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>StorageEnabled</summary>
		public override bool StorageEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "StorageEnabled");
					bool blnResult = m_objInnerService.StorageEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "StorageEnabled", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "StorageEnabled", value);
					// The storage setting is logged and then forwarded; a void return is recorded
					// only when the assignment succeeds.
					m_objInnerService.StorageEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "StorageEnabled", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>Suspended</summary>
		public override bool Suspended
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "Suspended");
					// Suspended reflects the inner service's state after calls to the suspend and
					// resume methods below.
					bool blnResult = m_objInnerService.Suspended;
					m_objHelper.ReturnFunction(lCallIndex, "Suspended", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		/// <summary>Watermark</summary>
		public override bool Watermark
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "Watermark");
					bool blnResult = m_objInnerService.Watermark;
					m_objHelper.ReturnFunction(lCallIndex, "Watermark", true, blnResult);
					return blnResult;
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "Watermark", value);
					// The watermark flag is logged before it is forwarded, like every other setter
					// here.
					m_objInnerService.Watermark = value;
					m_objHelper.ReturnFunction(lCallIndex, "Watermark", false, null);
				}
				catch (System.Exception objException) {
					m_objHelper.ThrowException(lCallIndex, objException);
					throw objException;
				}
			}
		}

		//Service Object Events
		private event DataEventHandler TraceDataEvent;//Event
		/// <summary>DataEvent</summary>
		public override event DataEventHandler DataEvent
		{
			add
			{
				// The data relay is attached to the inner service only when the first local
				// handler arrives.
				if (TraceDataEvent == null) {
					m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
				}
				TraceDataEvent += value;
			}
			remove
			{
				TraceDataEvent -= value;
				if (TraceDataEvent == null) {
					// Detaches the data relay once the last local handler has been removed.
					m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
				}
			}
		}

		private void m_objInnerService_DataEvent(Object sender, DataEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			try {
				// The data event args are logged before the application handlers see them and
				// again after they return.
				m_objHelper.FireEvent(lCallIndex, "DataEvent", e);
				if (TraceDataEvent != null) {
					TraceDataEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		private event DeviceErrorEventHandler TraceErrorEvent;//Event
		/// <summary>ErrorEvent</summary>
		public override event DeviceErrorEventHandler ErrorEvent
		{
			add
			{
				if (TraceErrorEvent == null) {
					// Error events use the same single-relay subscription as the other events.
					m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
				TraceErrorEvent += value;
			}
			remove
			{
				TraceErrorEvent -= value;
				if (TraceErrorEvent == null) {
					m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
			}
		}

		private void m_objInnerService_ErrorEvent(Object sender, DeviceErrorEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			try {
				// EndEvent is written after the handlers run, so it is passed the same args object
				// that the handlers may have changed.
				m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);
				if (TraceErrorEvent != null) {
					TraceErrorEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}
		private event OutputCompleteEventHandler TraceOutputCompleteEvent;//Event
		/// <summary>OutputCompleteEvent</summary>
		public override event OutputCompleteEventHandler OutputCompleteEvent
		{
			add
			{
				if (TraceOutputCompleteEvent == null) {
					// The output-complete relay is attached on the first subscription, like the
					// others.
					m_objInnerService.OutputCompleteEvent += new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
				TraceOutputCompleteEvent += value;
			}
			remove
			{
				TraceOutputCompleteEvent -= value;
				if (TraceOutputCompleteEvent == null) {
					m_objInnerService.OutputCompleteEvent -= new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
			}
		}

		private void m_objInnerService_OutputCompleteEvent(Object sender, OutputCompleteEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			try {
				// The output-complete args are logged before and after the local handlers run,
				// under one call index.
				m_objHelper.FireEvent(lCallIndex, "OutputCompleteEvent", e);
				if (TraceOutputCompleteEvent != null) {
					TraceOutputCompleteEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "OutputCompleteEvent", e);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

//Service Object Methods
		/// <summary>AddMarker</summary>
		public override void AddMarker(string marker)
		{
			long lCallIndex = GetCallIndex();
			try {
				// The marker text is logged as given and then forwarded unchanged.
				m_objHelper.CallMethod(lCallIndex, "AddMarker", marker);
				m_objInnerService.AddMarker(marker);
				m_objHelper.ReturnFunction(lCallIndex, "AddMarker", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>CancelPrintContent</summary>
		public override void CancelPrintContent()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "CancelPrintContent", null);
				// Cancelling is forwarded with no arguments, so null is logged as the argument.
				m_objInnerService.CancelPrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "CancelPrintContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>CancelQueryContent</summary>
		public override void CancelQueryContent()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "CancelQueryContent", null);
				m_objInnerService.CancelQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "CancelQueryContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ClearInput</summary>
		public override void ClearInput()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ClearInput", null);
				// ClearInput and ClearOutput below each take their own call index, so a pair of
				// them shows up as two separate entries.
				m_objInnerService.ClearInput();
				m_objHelper.ReturnFunction(lCallIndex, "ClearInput", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ClearOutput</summary>
		public override void ClearOutput()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ClearOutput", null);
				m_objInnerService.ClearOutput();
				m_objHelper.ReturnFunction(lCallIndex, "ClearOutput", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>EraseMedium</summary>
		public override void EraseMedium()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "EraseMedium", null);
				// Erasing is forwarded only after the call has been logged, so the attempt is in
				// the trace even if the inner service refuses it.
				m_objInnerService.EraseMedium();
				m_objHelper.ReturnFunction(lCallIndex, "EraseMedium", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>InitializeMedium</summary>
		public override void InitializeMedium(string mediumId)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "InitializeMedium", mediumId);
				// The medium identifier argument is logged before the medium is initialized.
				m_objInnerService.InitializeMedium(mediumId);
				m_objHelper.ReturnFunction(lCallIndex, "InitializeMedium", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>PrintContent</summary>
		public override void PrintContent(string fromMarker, string toMarker)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "PrintContent", fromMarker, toMarker);
				// Both markers are logged in the order they are passed to the inner service.
				m_objInnerService.PrintContent(fromMarker, toMarker);
				m_objHelper.ReturnFunction(lCallIndex, "PrintContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>PrintContentFile</summary>
		public override void PrintContentFile(string fileName)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "PrintContentFile", fileName);
				// The file name is logged and then forwarded unchanged.
				m_objInnerService.PrintContentFile(fileName);
				m_objHelper.ReturnFunction(lCallIndex, "PrintContentFile", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>QueryContent</summary>
		public override void QueryContent(string fileName, string fromMarker, string toMarker)
		{
			long lCallIndex = GetCallIndex();
			try {
				// All three query arguments are logged before the inner query starts.
				m_objHelper.CallMethod(lCallIndex, "QueryContent", fileName, fromMarker, toMarker);
				m_objInnerService.QueryContent(fileName, fromMarker, toMarker);
				m_objHelper.ReturnFunction(lCallIndex, "QueryContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ResumePrintContent</summary>
		public override void ResumePrintContent()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ResumePrintContent", null);
				// Resuming is forwarded only; this wrapper does not track whether printing was
				// suspended.
				m_objInnerService.ResumePrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "ResumePrintContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>ResumeQueryContent</summary>
		public override void ResumeQueryContent()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ResumeQueryContent", null);
				m_objInnerService.ResumeQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "ResumeQueryContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveCurrentMarker</summary>
		public override string RetrieveCurrentMarker(MarkerType markerType)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveCurrentMarker", markerType);
				// The marker type is logged, and the marker text that comes back is recorded as
				// the result.
				string strResult = m_objInnerService.RetrieveCurrentMarker(markerType);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveCurrentMarker", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveMarker</summary>
		public override string RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarker", markerType, sessionNumber, documentNumber);
				// The marker type and both numbers are logged together before the lookup.
				string strResult = m_objInnerService.RetrieveMarker(markerType, sessionNumber, documentNumber);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarker", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveMarkerByDateTime</summary>
		public override string RetrieveMarkerByDateTime(MarkerType markerType, string dateTime, string markerNumber)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarkerByDateTime", markerType, dateTime, markerNumber);
				// The date and time text and the marker number are logged exactly as received.
				string strResult = m_objInnerService.RetrieveMarkerByDateTime(markerType, dateTime, markerNumber);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarkerByDateTime", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>RetrieveMarkersDateTime</summary>
		public override string RetrieveMarkersDateTime(string marker)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarkersDateTime", marker);
				// The marker text is logged, and the date and time text from the inner service is
				// recorded as the result.
				string strResult = m_objInnerService.RetrieveMarkersDateTime(marker);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarkersDateTime", true, strResult);
				return strResult;
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>SuspendPrintContent</summary>
		public override void SuspendPrintContent()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "SuspendPrintContent", null);
				// Suspending is forwarded; the Suspended getter above reads the resulting state
				// from the inner service.
				m_objInnerService.SuspendPrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "SuspendPrintContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}

		/// <summary>SuspendQueryContent</summary>
		public override void SuspendQueryContent()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "SuspendQueryContent", null);
				// This is the last forwarded method, and it follows the same entry, call, return
				// and exception sequence as the rest.
				m_objInnerService.SuspendQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "SuspendQueryContent", false, null);
			}
			catch (System.Exception objException) {
				m_objHelper.ThrowException(lCallIndex, objException);
				throw objException;
			}
		}
#endregion 固有
	}
}
