/*
 * Wraps another ElectronicJournal service object and forwards every property, method and event to
 * it, reporting each step to a CommonTraceServiceHelper. Each forwarded member takes a sequence
 * number from GetCallIndex, logs the call or property access, delegates to m_objInnerService, logs
 * the return value, and on any exception logs it and rethrows it to the caller. Open reads the
 * trace settings from the configuration properties and starts the trace before the inner Open
 * runs; Close ends the trace after the inner Close succeeds. Events are relayed through private
 * trace events, and the wrapper attaches to the inner service only while at least one outside
 * handler is registered. The call counter is static, so all instances share one numbering guarded
 * by a single lock.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.ej
{
	/// <summary>
	/// ElectronicJournalトレース機能 共通クラス
	/// </summary>
	public abstract class CommonElectronicJournalTraceService : ElectronicJournal
	{
		/// <summary>
		/// 親クラス
		/// </summary>
		protected ElectronicJournal m_objInnerService = null;

		/// <summary>
		/// トレースのヘルパ
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper = null;

		/// <summary>
		/// デバイスカテゴリ
		/// </summary>
		protected String m_strDeviceCategory = null;

		/// <summary>
		/// デバイス名
		/// </summary>
		protected String m_strDeviceName = null;

		/// <summary>
		/// メソッドコールのインデックス
		/// </summary>
		/// <remarks>static:スレッド対応でたくさんこの値が参照されることによる処理速度低下を抑止のためstatic化</remarks>
		protected static long g_lCallIndex = 0;

		/// <summary>
		/// コールインデックスカウントの排他を取るためのオブジェクト
		/// </summary>
		protected static Object g_objCountLock = null;


		/// <summary>
		/// 静的初期化処理(staticコンストラクタ)
		/// </summary>
		static CommonElectronicJournalTraceService()
		{
			// The lock object is created in the static constructor, which runs before any static
			// member is used, so GetCallIndexCount never locks on null.
			g_objCountLock = new Object();
		}


		/// <summary>
		/// メソッドのコール回数取得
		/// </summary>
		/// <remarks>排他を取りたいのでメソッド化する</remarks>
		/// <returns>メソッドのコール回数</returns>
		protected static long GetCallIndexCount() {
			// The increment and the read happen under one lock, so two threads tracing at once
			// never receive the same index. For example, two concurrent calls starting from 4 get
			// 5 and 6 in some order, never 5 twice.
			lock(g_objCountLock) {
				g_lCallIndex++;
				// Returning inside the lock hands back the value this caller produced, not a later
				// value written by another thread.
				return g_lCallIndex;
			}	
		}

		/// <summary>
		/// 標準コンストラクタ
		/// </summary>
		public CommonElectronicJournalTraceService()
		{
			// Each instance gets its own helper object, and Open later passes it this instance's
			// category, device name and logical name. The call counter, by contrast, is shared by
			// all instances.
			m_objHelper = new CommonTraceServiceHelper();
			// This fixed category is handed to the helper in Open. m_strDeviceName is not set in
			// this class and stays null unless it is assigned before Open runs.
			m_strDeviceCategory = "ElectronicJournal";
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~CommonElectronicJournalTraceService()
		{
			// This only drops the references. The finalizer does not call EndTrace, so a trace
			// started in Open is ended only by a successful Close or by a failed Open.
			m_objInnerService = null;
			m_objHelper = null;
		}

		/// <summary>
		/// メソッドのコール回数取得
		/// </summary>
		/// <returns>メソッドのコール回数</returns>
		protected long GetCallIndex()
		{
			long lCallIndex = 0;
			// When the helper is not in trace mode, the shared counter is left untouched and 0 is
			// returned, so untraced calls neither take the lock nor use up numbers. For example,
			// if one instance traces and another does not, only the traced instance's calls
			// advance the count.
			if(m_objHelper.IsTraceMode()){
				lCallIndex = GetCallIndexCount();
			}
			return lCallIndex;
		}

		#region プロパティ ～ CapCompareFirmwareVersion
		/// <summary>
		/// プロパティ ～ CapCompareFirmwareVersion【Get】
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			get
			{
				// The same index goes to the call entry, the return entry and any exception entry,
				// which lets them be matched in the trace output. Every property, method and event
				// handler below follows this pattern.
				long lCallIndex = GetCallIndex();
				try
				{
					// The access is logged before the inner read, so a read that throws still
					// leaves a call entry ahead of its exception entry.
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					// m_objInnerService is never assigned in this class and is used without a null
					// check, so it must be set before any member is called. Otherwise the
					// NullReferenceException is logged and rethrown like any other failure.
					bool cap = m_objInnerService.CapCompareFirmwareVersion;
					// This getter passes the text form of the bool, while most other getters pass
					// the value itself. The true flag marks that a return value accompanies the
					// entry.
					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, cap.ToString());
					return cap;
				}
				catch(Exception e)
				{
					// The exception is logged under the same index as the call entry and then
					// rethrown, so the caller still receives the inner service's exception object.
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapPowerReporting
		/// <summary>
		/// プロパティ ～ CapPowerReporting【Get】
		/// </summary>
		public override PowerReporting CapPowerReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					PowerReporting cap = m_objInnerService.CapPowerReporting;
					// The enum value is passed as an object, so ReturnFunction receives it boxed
					// rather than as text.
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, cap);
					return cap;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapStatisticsReporting
		/// <summary>
		/// プロパティ ～ CapStatisticsReporting【Get】
		/// </summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
					bool cap = m_objInnerService.CapStatisticsReporting;
					// Here the bool goes through unconverted, unlike the getters that call
					// ToString() first.
					m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, cap);
					return cap;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapUpdateFirmware
		/// <summary>
		/// プロパティ ～ CapUpdateFirmware【Get】
		/// </summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					bool cap = m_objInnerService.CapUpdateFirmware;
					// Like CapCompareFirmwareVersion, this getter logs the string form of the
					// flag.
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, cap.ToString());
					return cap;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapUpdateStatistics
		/// <summary>
		/// プロパティ ～ CapUpdateStatistics【Get】
		/// </summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
					bool cap = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, cap);
					return cap;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CheckHealthText
		/// <summary>
		/// プロパティ ～ CheckHealthText【Get】
		/// </summary>
		public override string CheckHealthText
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
					// Whatever string the inner service returns, including null, is passed to the
					// helper and then returned as is.
					string text = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, text);
					return text;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ Claimed
		/// <summary>
		/// プロパティ ～ Claimed【Get】
		/// </summary>
		public override bool Claimed
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Claimed");
					// The claim state is read from the inner service on every access and is never
					// cached in the wrapper, so the trace shows each query.
					bool claimed = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, claimed);
					return claimed;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ DeviceDescription
		/// <summary>
		/// プロパティ ～ DeviceDescription【Get】
		/// </summary>
		public override string DeviceDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
					string description = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, description);
					return description;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ DeviceEnabled
		/// <summary>
		/// プロパティ ～ DeviceEnabled【Get】
		/// </summary>
		public override bool DeviceEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
					// Reads of DeviceEnabled are logged like any other getter, so polling this
					// property adds one call entry and one return entry per read.
					bool enabled = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, enabled);
					return enabled;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Setters log the incoming value through CallSetProperty before assigning it. They
			// then report completion with false and null, because a setter has no return value.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
					// If the inner service rejects the value, the exception path runs and no
					// return entry is written for this index.
					m_objInnerService.DeviceEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ DeviceName
		/// <summary>
		/// プロパティ ～ DeviceName【Get】
		/// </summary>
		public override string DeviceName
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
					// The device name comes from the inner service and has no link to
					// m_strDeviceName, which is only passed to the helper in Open.
					string name = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, name);
					return name;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ FreezeEvents
		/// <summary>
		/// プロパティ ～ FreezeEvents【Get】
		/// </summary>
		public override bool FreezeEvents
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
					bool events = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, events);
					return events;
				}
				catch(Exception e)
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
					// The requested value is recorded before the inner service acts on it, so the
					// trace shows the requested setting even when the assignment fails.
					m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
					m_objInnerService.FreezeEvents = value;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ PowerNotify
		/// <summary>
		/// プロパティ ～ PowerNotify【Get】
		/// </summary>
		public override PowerNotification PowerNotify
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					PowerNotification notification = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, notification);
					return notification;
				}
				catch(Exception e)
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
					// The notification mode is logged as a boxed enum before it is forwarded.
					m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
					m_objInnerService.PowerNotify = value;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ PowerState
		/// <summary>
		/// プロパティ ～ PowerState【Get】
		/// </summary>
		public override PowerState PowerState
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					// The power state is read fresh from the inner service on each access.
					PowerState state = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, state);
					return state;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ ServiceObjectDescription
		/// <summary>
		/// プロパティ ～ ServiceObjectDescription【Get】
		/// </summary>
		public override string ServiceObjectDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
					string description = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, description);
					return description;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ ServiceObjectVersion
		/// <summary>
		/// プロパティ ～ ServiceObjectVersion【Get】
		/// </summary>
		public override System.Version ServiceObjectVersion
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
					// The Version object returned by the inner service is handed to the helper and
					// to the caller; this wrapper makes no copy of its own.
					System.Version version = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, version);
					return version;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ State
		/// <summary>
		/// プロパティ ～ State【Get】
		/// </summary>
		public override ControlState State
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "State");
					// The control state is logged as a boxed enum value.
					ControlState state = m_objInnerService.State;
					m_objHelper.ReturnFunction(lCallIndex, "State", true, state);
					return state;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region イベント ～ DirectIOEvent
		/// <summary>
		/// イベント ～ DirectIOEvent【add】
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent
		{
			// The forwarding handler is attached to the inner service only when the first outside
			// handler arrives. While nobody listens, the inner service raises nothing into this
			// wrapper.
			add
			{
				// This check runs before the add, so the forwarding handler is attached once and
				// not once per subscriber. A second add finds TraceDirectIOEvent non-null and
				// skips the attach.
				if(this.TraceDirectIOEvent == null){
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				this.TraceDirectIOEvent += value;
			}
			remove
			{
				// A new delegate for the same target and method compares equal to the one added
				// earlier, so the removal below detaches the forwarding handler. It runs only once
				// the last outside handler has gone.
				this.TraceDirectIOEvent -= value;
				// Removing a handler that was never added leaves the list unchanged. If no
				// handlers remain, the detach below still runs, and removing a handler that is not
				// attached has no effect.
				if(this.TraceDirectIOEvent == null){
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}
		/// <summary>
		/// トレース用のイベントハンドラ【DirectIOEvent】
		/// </summary>
		private event DirectIOEventHandler TraceDirectIOEvent;
		/// <summary>
		/// デバイスのイベントハンドラ【DirectIOEvent】
		/// </summary>
		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
		{
			// This handler runs on whichever thread the inner service raises the event on. The
			// event's index comes from the same shared counter as method calls, so calls and
			// events appear in one numbering.
			long lCallIndex = GetCallIndex();
			try
			{
				// FireEvent is logged before any outside handler runs and EndEvent after all of
				// them return, so the two entries bracket the application's handling.
				m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
				// The null check covers the case where the last outside handler was removed after
				// the inner service had started raising the event.
				if(this.TraceDirectIOEvent != null){
					// The inner service's sender is passed through unchanged, so outside handlers
					// see the inner object as the sender, not this wrapper.
					this.TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
			}
			catch(Exception exception)
			{
				// An exception from an outside handler is logged and rethrown into the inner
				// service's raise call, and no EndEvent entry is written for that event.
				m_objHelper.ThrowException(lCallIndex, exception);
				throw exception;
			}
		}
		#endregion

		#region イベント ～ StatusUpdateEvent
		/// <summary>
		/// イベント ～ StatusUpdateEvent【add】
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
		{
			// This event uses the same lazy attach and detach as DirectIOEvent, keyed on
			// TraceStatusUpdateEvent being null.
			add
			{
				if(this.TraceStatusUpdateEvent == null){
					m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
				this.TraceStatusUpdateEvent += value;
			}
			remove
			{
				this.TraceStatusUpdateEvent -= value;
				if(this.TraceStatusUpdateEvent == null){
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
		}
		/// <summary>
		/// トレース用のイベントハンドラ【StatusUpdateEvent】
		/// </summary>
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;
		/// <summary>
		/// デバイスのイベントハンドラ【StatusUpdateEvent】
		/// </summary>
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
		{
			// Status updates are numbered and bracketed exactly like DirectIO events, drawing from
			// the same shared counter.
			long lCallIndex = this.GetCallIndex();
			try
			{
				m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
				if(this.TraceStatusUpdateEvent != null){
					this.TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
			}
			catch(Exception exception)
			{
				m_objHelper.ThrowException(lCallIndex, exception);
				throw exception;
			}
		}
		#endregion

		#region メソッド ～ CheckHealth
		/// <summary>
		/// メソッド ～ CheckHealth
		/// </summary>
		public override string CheckHealth(HealthCheckLevel level)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The level argument goes to CallMethod, and the inner result string is both
				// logged and returned.
				m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
				string health = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, health);
				return health;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ Claim
		/// <summary>
		/// メソッド ～ Claim
		/// </summary>
		public override void Claim(Int32 timeout)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The timeout is logged exactly as given and forwarded unchanged; this wrapper
				// does not interpret special or negative values.
				m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
				m_objInnerService.Claim(timeout);
				m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ Close
		/// <summary>
		/// メソッド ～ Close
		/// </summary>
		public override void Close()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// No arguments are logged for Close; null is passed in their place.
				m_objHelper.CallMethod(lCallIndex, "Close", null);
				m_objInnerService.Close();
				m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
				// EndTrace runs only after the inner Close and its return entry succeed, so the
				// return entry is written before the trace ends. If the inner Close throws, the
				// exception is logged but EndTrace is not called.
				m_objHelper.EndTrace();
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ CompareFirmwareVersion
		/// <summary>
		/// メソッド ～ CompareFirmwareVersion
		/// </summary>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The firmware file name is logged on entry and passed again to CallEndMethod
				// together with the result.
				m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
				CompareFirmwareResult result = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// This method reports completion through CallEndMethod instead of ReturnFunction,
				// and the helper receives both the file name and the comparison result.
				m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, result);
				return result;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ DirectIO
		/// <summary>
		/// メソッド ～ DirectIO
		/// </summary>
		public override DirectIOData DirectIO(Int32 command, Int32 data, Object obj)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// All three arguments, including the untyped obj, go into the call entry, and the
				// returned DirectIOData is then logged as an object.
				m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
				DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, ret);
				return ret;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ Open
		/// <summary>
		/// メソッド ～ Open
		/// </summary>
		public override void Open()
		{
			// The trace settings come from this service's configuration properties. All three
			// entries must be present (non-null), or tracing stays off with size 0.
			string strTraceFile = base.GetConfigurationProperty("mivolix.trace.file");
			string strTraceFileMaxSize = base.GetConfigurationProperty("mivolix.trace.max.size");
			string strIsTracing = base.GetConfigurationProperty("mivolix.tracing");

			int iTraceSize = 0;
			bool isTracing = false;
			// A single missing entry is enough to skip parsing. For example, if the file name is
			// set but the size entry is absent, the helper gets isTracing false and size 0.
			if(strTraceFile != null && strTraceFileMaxSize != null && strIsTracing != null){
				try {
					// The size entry is multiplied by 1024, so "512" gives 524288. A non-numeric
					// value, or one outside the int range, throws and lands in the catch below.
					iTraceSize = int.Parse(strTraceFileMaxSize) * 1024;
					// bool.Parse accepts True or False in any letter case, with surrounding white
					// space; any other text, such as "1" or "yes", throws.
					isTracing = bool.Parse(strIsTracing);
				}
				catch{
					// Only isTracing is reset here. If the size parsed but the flag did not,
					// iTraceSize keeps its value: size "512" with flag "yes" gives tracing off
					// with size 524288.
					isTracing = false;
				}
			}

			string strLogicalName = null;
			// The logical name is read whether or not tracing is on, and it is passed with the
			// category and the device name.
			strLogicalName = base.GetConfigurationProperty("LogicalName");
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);
			// StartTrace is called before the index for Open is taken, so any trace mode it sets
			// already applies to that index. It receives the file name and size even when
			// isTracing is false.
			m_objHelper.StartTrace(isTracing, strTraceFile, iTraceSize);

			long lCallIndex = GetCallIndex();
			try
			{

				m_objHelper.CallMethod(lCallIndex, "Open", null);
				// The inner Open runs only after the trace has started, so a failure inside it is
				// written to the trace.
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				// A failed Open ends the trace it just started before rethrowing. A later call to
				// Open reads the configuration again and starts the trace anew.
				m_objHelper.EndTrace();
				throw e;
			}
		}
		#endregion

		#region メソッド ～ Release
		/// <summary>
		/// メソッド ～ Release
		/// </summary>
		public override void Release()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// Release passes no arguments; it is logged with null in their place, like Close
				// and Open.
				m_objHelper.CallMethod(lCallIndex, "Release", null);
				m_objInnerService.Release();
				m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ ResetStatistic
		/// <summary>
		/// メソッド ～ ResetStatistic
		/// </summary>
		public override void ResetStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The single statistic name is logged as one argument and forwarded unchanged.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
				m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// メソッド ～ ResetStatistics
		/// </summary>
		public override void ResetStatistics(String[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The array is wrapped in a one-element object[] so it is logged as a single
				// argument. If CallMethod takes params object[], a bare string[] would, through
				// array covariance, become the argument list itself, one entry per name.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[]{statistics});
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// メソッド ～ ResetStatistics
		/// </summary>
		public override void ResetStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The category flags are logged as one boxed enum argument.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// メソッド ～ ResetStatistics
		/// </summary>
		public override void ResetStatistics()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The overload without arguments logs null in place of an argument list, as Close
				// does.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
				m_objInnerService.ResetStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ RetrieveStatistic
		/// <summary>
		/// メソッド ～ RetrieveStatistic
		/// </summary>
		public override string RetrieveStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
				// The statistics string from the inner service is logged in full and returned
				// unchanged.
				string ret = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, ret);
				return ret;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// メソッド ～ RetrieveStatistics
		/// </summary>
		public override string RetrieveStatistics(String[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The names array is wrapped the same way as in ResetStatistics, keeping it as one
				// logged argument.
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[]{statistics});
				string ret = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
				return ret;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// メソッド ～ RetrieveStatistics
		/// </summary>
		public override string RetrieveStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The categories value goes to the helper boxed, as in the matching
				// ResetStatistics overload.
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				string ret = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
				return ret;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// メソッド ～ RetrieveStatistics
		/// </summary>
		public override string RetrieveStatistics()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// This overload requests all statistics without arguments, and the result is
				// logged like the other overloads.
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
				string ret = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
				return ret;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ UpdateFirmware
		/// <summary>
		/// メソッド ～ UpdateFirmware
		/// </summary>
		public override void UpdateFirmware(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
				m_objInnerService.UpdateFirmware(firmwareFileName);
				// Completion is reported through CallEndMethod with the file name and no result,
				// matching CompareFirmwareVersion rather than the ReturnFunction used elsewhere.
				m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ UpdateStatistics
		/// <summary>
		/// メソッド ～ UpdateStatistics
		/// </summary>
		public override void UpdateStatistics(StatisticCategories statistics, Object value)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The category flags and the value object are logged as two separate arguments
				// before being forwarded.
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
				m_objInnerService.UpdateStatistics(statistics, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// メソッド ～ UpdateStatistics
		/// </summary>
		public override void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The Statistic array is wrapped in an object[] for the same reason as the string
				// arrays above.
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[]{statistics});
				m_objInnerService.UpdateStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ UpdateStatistic
		/// <summary>
		/// メソッド ～ UpdateStatistic
		/// </summary>
		public override void UpdateStatistic(string name, Object value)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The statistic name and its value are logged as two arguments, in the order the
				// inner service receives them.
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
				m_objInnerService.UpdateStatistic(name, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region プロパティ ～ AsyncMode
		/// <summary>
		/// プロパティ ～ AsyncMode【Get】
		/// </summary>
		public override bool AsyncMode
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "AsyncMode");
					bool asyncMode = m_objInnerService.AsyncMode;
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", true, asyncMode);
					return asyncMode;
				}
				catch(Exception e)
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
					// From here on, the electronic-journal properties are wrapped the same way as
					// the common ones above, and each setter logs the value before forwarding it.
					m_objHelper.CallSetProperty(lCallIndex, "AsyncMode", value);
					m_objInnerService.AsyncMode = value;
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ AutoDisable
		/// <summary>
		/// プロパティ ～ AutoDisable【Get】
		/// </summary>
		public override bool AutoDisable
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
					bool bAutoDisable = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, bAutoDisable);
					return bAutoDisable;
				}
				catch(Exception e)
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
					// The new AutoDisable value is logged before the inner service applies it.
					m_objHelper.CallSetProperty(lCallIndex, "AutoDisable", value);
					m_objInnerService.AutoDisable = value;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapAddMarker
		/// <summary>
		/// プロパティ ～ CapAddMarker【Get】
		/// </summary>
		public override bool CapAddMarker
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapAddMarker");
					// Each capability getter below reads the inner service on every access and
					// never caches the value, so the trace shows one entry pair per read.
					bool bCapAddMarker = m_objInnerService.CapAddMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapAddMarker", true, bCapAddMarker);
					return bCapAddMarker;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapErasableMedium
		/// <summary>
		/// プロパティ ～ CapErasableMedium【Get】
		/// </summary>
		public override bool CapErasableMedium
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapErasableMedium");
					bool bCapErasableMedium = m_objInnerService.CapErasableMedium;
					m_objHelper.ReturnFunction(lCallIndex, "CapErasableMedium", true, bCapErasableMedium);
					return bCapErasableMedium;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapInitializeMedium
		/// <summary>
		/// プロパティ ～ CapInitializeMedium【Get】
		/// </summary>
		public override bool CapInitializeMedium
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapInitializeMedium");
					bool bCapInitializeMedium = m_objInnerService.CapInitializeMedium;
					m_objHelper.ReturnFunction(lCallIndex, "CapInitializeMedium", true, bCapInitializeMedium);
					return bCapInitializeMedium;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapMediumIsAvailable
		/// <summary>
		/// プロパティ ～ CapMediumIsAvailable【Get】
		/// </summary>
		public override bool CapMediumIsAvailable
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapMediumIsAvailable");
					bool bCapMediumIsAvailable = m_objInnerService.CapMediumIsAvailable;
					m_objHelper.ReturnFunction(lCallIndex, "CapMediumIsAvailable", true, bCapMediumIsAvailable);
					return bCapMediumIsAvailable;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapPrintContent
		/// <summary>
		/// プロパティ ～ CapPrintContent【Get】
		/// </summary>
		public override bool CapPrintContent
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPrintContent");
					bool bCapPrintContent = m_objInnerService.CapPrintContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapPrintContent", true, bCapPrintContent);
					return bCapPrintContent;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapPrintContentFile
		/// <summary>
		/// プロパティ ～ CapPrintContentFile【Get】
		/// </summary>
		public override bool CapPrintContentFile
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPrintContentFile");
					bool bCapPrintContentFile = m_objInnerService.CapPrintContentFile;
					m_objHelper.ReturnFunction(lCallIndex, "CapPrintContentFile", true, bCapPrintContentFile);
					return bCapPrintContentFile;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapRetrieveCurrentMarker
		/// <summary>
		/// プロパティ ～ CapRetrieveCurrentMarker【Get】
		/// </summary>
		public override bool CapRetrieveCurrentMarker
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveCurrentMarker");
					bool bCapRetrieveCurrentMarker = m_objInnerService.CapRetrieveCurrentMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveCurrentMarker", true, bCapRetrieveCurrentMarker);
					return bCapRetrieveCurrentMarker;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapRetrieveMarker
		/// <summary>
		/// プロパティ ～ CapRetrieveMarker【Get】
		/// </summary>
		public override bool CapRetrieveMarker
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarker");
					bool bCapRetrieveMarker = m_objInnerService.CapRetrieveMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarker", true, bCapRetrieveMarker);
					return bCapRetrieveMarker;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapRetrieveMarkerByDateTime
		/// <summary>
		/// プロパティ ～ CapRetrieveMarkerByDateTime【Get】
		/// </summary>
		public override bool CapRetrieveMarkerByDateTime
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarkerByDateTime");
					bool bCapRetrieveMarkerByDateTime = m_objInnerService.CapRetrieveMarkerByDateTime;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarkerByDateTime", true, bCapRetrieveMarkerByDateTime);
					return bCapRetrieveMarkerByDateTime;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapRetrieveMarkersDateTime
		/// <summary>
		/// プロパティ ～ CapRetrieveMarkersDateTime【Get】
		/// </summary>
		public override bool CapRetrieveMarkersDateTime
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarkersDateTime");
					bool bCapRetrieveMarkersDateTime = m_objInnerService.CapRetrieveMarkersDateTime;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarkersDateTime", true, bCapRetrieveMarkersDateTime);
					return bCapRetrieveMarkersDateTime;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapStation
		/// <summary>
		/// プロパティ ～ CapStation【Get】
		/// </summary>
		public override ElectronicJournalStations CapStation
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStation");
					// The stations enum is logged as a boxed value, not as text.
					ElectronicJournalStations eStation = m_objInnerService.CapStation;
					m_objHelper.ReturnFunction(lCallIndex, "CapStation", true, eStation);
					return eStation;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapStorageEnabled
		/// <summary>
		/// プロパティ ～ CapStorageEnabled【Get】
		/// </summary>
		public override bool CapStorageEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStorageEnabled");
					bool bCapStorageEnabled = m_objInnerService.CapStorageEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "CapStorageEnabled", true, bCapStorageEnabled);
					return bCapStorageEnabled;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapSuspendPrintContent
		/// <summary>
		/// プロパティ ～ CapSuspendPrintContent【Get】
		/// </summary>
		public override bool CapSuspendPrintContent
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapSuspendPrintContent");
					bool bCapSuspendPrintContent = m_objInnerService.CapSuspendPrintContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapSuspendPrintContent", true, bCapSuspendPrintContent);
					return bCapSuspendPrintContent;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapSuspendQueryContent
		/// <summary>
		/// プロパティ ～ CapSuspendQueryContent【Get】
		/// </summary>
		public override bool CapSuspendQueryContent
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapSuspendQueryContent");
					bool bCapSuspendQueryContent = m_objInnerService.CapSuspendQueryContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapSuspendQueryContent", true, bCapSuspendQueryContent);
					return bCapSuspendQueryContent;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ CapWatermark
		/// <summary>
		/// プロパティ ～ CapWatermark【Get】
		/// </summary>
		public override bool CapWatermark
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapWatermark");
					bool bCapWatermark = m_objInnerService.CapWatermark;
					m_objHelper.ReturnFunction(lCallIndex, "CapWatermark", true, bCapWatermark);
					return bCapWatermark;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ DataCount
		/// <summary>
		/// プロパティ ～ DataCount【Get】
		/// </summary>
		public override int DataCount
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DataCount");
					// The count is read fresh from the inner service, so two reads may log
					// different values as data arrives.
					int iDataCount = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, iDataCount);
					return iDataCount;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ DataEventEnabled
		/// <summary>
		/// プロパティ ～ DataEventEnabled【Get】
		/// </summary>
		public override bool DataEventEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
					bool bDataEventEnabled = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, bDataEventEnabled);
					return bDataEventEnabled;
				}
				catch(Exception e)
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
					// The requested DataEventEnabled value is logged before the inner service acts
					// on it, so the entry shows the request even if the assignment throws.
					m_objHelper.CallSetProperty(lCallIndex, "DataEventEnabled", value);
					m_objInnerService.DataEventEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ FlagWhenIdle
		/// <summary>
		/// プロパティ ～ FlagWhenIdle【Get】
		/// </summary>
		public override bool FlagWhenIdle
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FlagWhenIdle");
					bool bFlagWhenIdle = m_objInnerService.FlagWhenIdle;
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", true, bFlagWhenIdle);
					return bFlagWhenIdle;
				}
				catch(Exception e)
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
					// This setter is logged the same way as the other setters: value first, then a
					// return entry with no result.
					m_objHelper.CallSetProperty(lCallIndex, "FlagWhenIdle", value);
					m_objInnerService.FlagWhenIdle = value;
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ MediumFreeSpace
		/// <summary>
		/// プロパティ ～ MediumFreeSpace【Get】
		/// </summary>
		public override decimal MediumFreeSpace
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumFreeSpace");
					// Decimal sizes are passed to the helper boxed, with their full precision.
					decimal mfreespace = m_objInnerService.MediumFreeSpace;
					m_objHelper.ReturnFunction(lCallIndex, "MediumFreeSpace", true, mfreespace);
					return mfreespace;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ MediumId
		/// <summary>
		/// プロパティ ～ MediumId【Get】
		/// </summary>
		public override string MediumId
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumId");
					// The medium identifier string is logged and returned exactly as the inner
					// service gives it.
					string strMediumId = m_objInnerService.MediumId;
					m_objHelper.ReturnFunction(lCallIndex, "MediumId", true, strMediumId);
					return strMediumId;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ MediumIsAvailable
		/// <summary>
		/// プロパティ ～ MediumIsAvailable【Get】
		/// </summary>
		public override bool MediumIsAvailable
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumIsAvailable");
					bool bMediumIsAvailable = m_objInnerService.MediumIsAvailable;
					m_objHelper.ReturnFunction(lCallIndex, "MediumIsAvailable", true, bMediumIsAvailable);
					return bMediumIsAvailable;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ MediumSize
		/// <summary>
		/// プロパティ ～ MediumSize【Get】
		/// </summary>
		public override decimal MediumSize
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumSize");
					// The size is read on each access, like MediumFreeSpace, and never stored in
					// the wrapper.
					decimal mSize = m_objInnerService.MediumSize;
					m_objHelper.ReturnFunction(lCallIndex, "MediumSize", true, mSize);
					return mSize;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ OutputId
		/// <summary>
		/// プロパティ ～ OutputId【Get】
		/// </summary>
		public override int OutputId
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "OutputId");
					// The output id is read after the inner service has set it, so logging it here
					// shows the value current at the time of the read.
					int iOutputId = m_objInnerService.OutputId;
					m_objHelper.ReturnFunction(lCallIndex, "OutputId", true, iOutputId);
					return iOutputId;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ Station
		/// <summary>
		/// プロパティ ～ Station【Get】
		/// </summary>
		public override ElectronicJournalStations Station
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Station");
					ElectronicJournalStations iStation = m_objInnerService.Station;
					m_objHelper.ReturnFunction(lCallIndex, "Station", true, iStation);
					return iStation;
				}
				catch(Exception e)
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
					// The requested station is logged before the inner service validates it, so a
					// rejected value still appears in the call entry.
					m_objHelper.CallSetProperty(lCallIndex, "Station", value);
					m_objInnerService.Station = value;
					m_objHelper.ReturnFunction(lCallIndex, "Station", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ StorageEnabled
		/// <summary>
		/// プロパティ ～ StorageEnabled【Get】
		/// </summary>
		public override bool StorageEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "StorageEnabled");
					bool iStorageEnabled = m_objInnerService.StorageEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "StorageEnabled", true, iStorageEnabled);
					return iStorageEnabled;
				}
				catch(Exception e)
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
					// StorageEnabled is set only on the inner service; the wrapper keeps no copy
					// of the flag.
					m_objHelper.CallSetProperty(lCallIndex, "StorageEnabled", value);
					m_objInnerService.StorageEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "StorageEnabled", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ Suspended
		/// <summary>
		/// プロパティ ～ Suspended【Get】
		/// </summary>
		public override bool Suspended
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Suspended");
					// The suspended state is read fresh from the inner service on each access.
					bool bSuspended = m_objInnerService.Suspended;
					m_objHelper.ReturnFunction(lCallIndex, "Suspended", true, bSuspended);
					return bSuspended;
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region プロパティ ～ Watermark
		/// <summary>
		/// プロパティ ～ Watermark【Get】
		/// </summary>
		public override bool Watermark
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Watermark");
					bool bWatermark = m_objInnerService.Watermark;
					m_objHelper.ReturnFunction(lCallIndex, "Watermark", true, bWatermark);
					return bWatermark;
				}
				catch(Exception e)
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
					// The Watermark setter logs the value before assigning it, as the other
					// setters do.
					m_objHelper.CallSetProperty(lCallIndex, "Watermark", value);
					m_objInnerService.Watermark = value;
					m_objHelper.ReturnFunction(lCallIndex, "Watermark", false, null);
				}
				catch(Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region イベント ～ DataEvent
		/// <summary>
		/// イベント ～ DataEvent【add】
		/// </summary>
		public override event DataEventHandler DataEvent
		{
			// Data events use the same lazy attach and detach as the other events, keyed on
			// TraceDataEvent.
			add
			{
				if(this.TraceDataEvent == null){
					m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
				}
				this.TraceDataEvent += value;
			}
			remove
			{
				this.TraceDataEvent -= value;
				if(this.TraceDataEvent == null){
					m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
				}
			}
		}
		/// <summary>
		/// トレース用のイベントハンドラ【DataEvent】
		/// </summary>
		private event DataEventHandler TraceDataEvent;
		/// <summary>
		/// デバイスのイベントハンドラ【DataEvent】
		/// </summary>
		private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
		{
			long lCallIndex = this.GetCallIndex();
			try
			{
				// The outside handlers run between FireEvent and EndEvent, so the two entries
				// bracket the application's handling of each data event.
				m_objHelper.FireEvent(lCallIndex, "DataEvent", e);
				if(this.TraceDataEvent != null){
					this.TraceDataEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
			}
			catch(Exception exception)
			{
				m_objHelper.ThrowException(lCallIndex, exception);
				throw exception;
			}
		}
		#endregion

		#region イベント ～ ErrorEvent
		/// <summary>
		/// イベント ～ ErrorEvent【add】
		/// </summary>
		public override event DeviceErrorEventHandler ErrorEvent
		{
			add
			{
				// The error event forwarding handler is attached only when the first outside
				// ErrorEvent handler arrives.
				if(this.TraceErrorEvent == null){
					m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
				this.TraceErrorEvent += value;
			}
			remove
			{
				this.TraceErrorEvent -= value;
				if(this.TraceErrorEvent == null){
					m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
			}
		}
		/// <summary>
		/// トレース用のイベントハンドラ【ErrorEvent】
		/// </summary>
		private event DeviceErrorEventHandler TraceErrorEvent;
		/// <summary>
		/// デバイスのイベントハンドラ【ErrorEvent】
		/// </summary>
		private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
		{
			long lCallIndex = this.GetCallIndex();
			try
			{
				// FireEvent and EndEvent receive the same e instance, before and after the outside
				// handlers run, so anything a handler changes in e is visible when EndEvent is
				// called.
				m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);
				if(this.TraceErrorEvent != null){
					this.TraceErrorEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
			}
			catch(Exception exception)
			{
				m_objHelper.ThrowException(lCallIndex, exception);
				throw exception;
			}
		}
		#endregion

		#region イベント ～ OutputCompleteEvent
		/// <summary>
		/// イベント ～ OutputCompleteEvent【add】
		/// </summary>
		public override event OutputCompleteEventHandler OutputCompleteEvent
		{
			add
			{
				if(this.TraceOutputCompleteEvent == null){
					m_objInnerService.OutputCompleteEvent += new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
				this.TraceOutputCompleteEvent += value;
			}
			remove
			{
				this.TraceOutputCompleteEvent -= value;
				if(this.TraceOutputCompleteEvent == null){
					m_objInnerService.OutputCompleteEvent -= new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
			}
		}
		/// <summary>
		/// トレース用のイベントハンドラ【OutputCompleteEvent】
		/// </summary>
		private event OutputCompleteEventHandler TraceOutputCompleteEvent;
		/// <summary>
		/// デバイスのイベントハンドラ【OutputCompleteEvent】
		/// </summary>
		private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
		{
			long lCallIndex = this.GetCallIndex();
			try
			{
				// Output-complete events are numbered from the shared counter, so their index is
				// unrelated to the OutputId of the call that started the output.
				m_objHelper.FireEvent(lCallIndex, "OutputCompleteEvent", e);
				if(this.TraceOutputCompleteEvent != null){
					this.TraceOutputCompleteEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "OutputCompleteEvent", e);
			}
			catch(Exception exception)
			{
				m_objHelper.ThrowException(lCallIndex, exception);
				throw exception;
			}
		}
		#endregion

		#region メソッド ～ AddMarker
		/// <summary>
		/// メソッド ～ AddMarker
		/// </summary>
		public override void AddMarker(string marker)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The marker text is logged as one argument before the inner service handles it.
				m_objHelper.CallMethod(lCallIndex, "AddMarker", marker);
				m_objInnerService.AddMarker(marker);
				m_objHelper.ReturnFunction(lCallIndex, "AddMarker", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ CancelPrintContent
		/// <summary>
		/// メソッド ～ CancelPrintContent
		/// </summary>
		public override void CancelPrintContent()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "CancelPrintContent", null);
				// Methods without arguments, such as this one, log null in place of an argument
				// list.
				m_objInnerService.CancelPrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "CancelPrintContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ CancelQueryContent
		/// <summary>
		/// メソッド ～ CancelQueryContent
		/// </summary>
		public override void CancelQueryContent()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "CancelQueryContent", null);
				// This method is logged the same way as CancelPrintContent.
				m_objInnerService.CancelQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "CancelQueryContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ ClearInput
		/// <summary>
		/// メソッド ～ ClearInput
		/// </summary>
		public override void ClearInput()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ClearInput", null);
				// Clearing input is forwarded directly, and the return entry is written only if
				// the inner call succeeds.
				m_objInnerService.ClearInput();
				m_objHelper.ReturnFunction(lCallIndex, "ClearInput", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ ClearOutput
		/// <summary>
		/// メソッド ～ ClearOutput
		/// </summary>
		public override void ClearOutput()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ClearOutput", null);
				// ClearOutput is traced the same way as ClearInput.
				m_objInnerService.ClearOutput();
				m_objHelper.ReturnFunction(lCallIndex, "ClearOutput", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ EraseMedium
		/// <summary>
		/// メソッド ～ EraseMedium
		/// </summary>
		public override void EraseMedium()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "EraseMedium", null);
				// If the inner service throws while erasing, the exception path logs it and no
				// return entry is written.
				m_objInnerService.EraseMedium();
				m_objHelper.ReturnFunction(lCallIndex, "EraseMedium", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ InitializeMedium
		/// <summary>
		/// メソッド ～ InitializeMedium
		/// </summary>
		public override void InitializeMedium(string mediumId)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "InitializeMedium", mediumId);
				// The medium id argument is logged exactly as passed and forwarded unchanged.
				m_objInnerService.InitializeMedium(mediumId);
				m_objHelper.ReturnFunction(lCallIndex, "InitializeMedium", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ PrintContent
		/// <summary>
		/// メソッド ～ PrintContent
		/// </summary>
		public override void PrintContent(string fromMarker, string toMarker)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// Both markers are logged in order, from then to, matching the inner call.
				m_objHelper.CallMethod(lCallIndex, "PrintContent", fromMarker, toMarker);
				m_objInnerService.PrintContent(fromMarker, toMarker);
				m_objHelper.ReturnFunction(lCallIndex, "PrintContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ PrintContentFile
		/// <summary>
		/// メソッド ～ PrintContentFile
		/// </summary>
		public override void PrintContentFile(string fileName)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The file name is logged before the inner service opens or reads it.
				m_objHelper.CallMethod(lCallIndex, "PrintContentFile", fileName);
				m_objInnerService.PrintContentFile(fileName);
				m_objHelper.ReturnFunction(lCallIndex, "PrintContentFile", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ QueryContent
		/// <summary>
		/// メソッド ～ QueryContent
		/// </summary>
		public override void QueryContent(string fileName, string fromMarker, string toMarker)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The three string arguments are logged in the order the inner service receives
				// them: file name, from marker, to marker.
				m_objHelper.CallMethod(lCallIndex, "QueryContent", fileName, fromMarker, toMarker);
				m_objInnerService.QueryContent(fileName, fromMarker, toMarker);
				m_objHelper.ReturnFunction(lCallIndex, "QueryContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ ResumePrintContent
		/// <summary>
		/// メソッド ～ ResumePrintContent
		/// </summary>
		public override void ResumePrintContent()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ResumePrintContent", null);
				// Resuming is traced like any other call without arguments.
				m_objInnerService.ResumePrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "ResumePrintContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ ResumeQueryContent
		/// <summary>
		/// メソッド ～ ResumeQueryContent
		/// </summary>
		public override void ResumeQueryContent()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ResumeQueryContent", null);
				// This method is logged the same way as ResumePrintContent.
				m_objInnerService.ResumeQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "ResumeQueryContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ RetrieveCurrentMarker
		/// <summary>
		/// メソッド ～ RetrieveCurrentMarker
		/// </summary>
		public override string RetrieveCurrentMarker(MarkerType markerType)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveCurrentMarker", markerType);
				// The marker string returned by the inner service is logged and then handed back
				// unchanged.
				string strRet = m_objInnerService.RetrieveCurrentMarker(markerType);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveCurrentMarker", true, strRet);
				return strRet;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ RetrieveMarker
		/// <summary>
		/// メソッド ～ RetrieveMarker
		/// </summary>
		public override string RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The marker type and the two numbers are logged as three separate arguments.
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarker", markerType, sessionNumber, documentNumber);
				string strRet = m_objInnerService.RetrieveMarker(markerType, sessionNumber, documentNumber);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarker", true, strRet);
				return strRet;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ RetrieveMarkerByDateTime
		/// <summary>
		/// メソッド ～ RetrieveMarkerByDateTime
		/// </summary>
		public override string RetrieveMarkerByDateTime(MarkerType markerType, string dateTime, string markerNumber)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The dateTime argument is a string, so it is logged and forwarded without being
				// parsed here.
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarkerByDateTime", markerType, dateTime, markerNumber);
				string strRet = m_objInnerService.RetrieveMarkerByDateTime(markerType, dateTime, markerNumber);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarkerByDateTime", true, strRet);
				return strRet;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ RetrieveMarkersDateTime
		/// <summary>
		/// メソッド ～ RetrieveMarkersDateTime
		/// </summary>
		public override string RetrieveMarkersDateTime(string marker)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarkersDateTime", marker);
				// The result string is logged under the same index as the call, so the request and
				// the answer pair up in the trace.
				string strRet = m_objInnerService.RetrieveMarkersDateTime(marker);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarkersDateTime", true, strRet);
				return strRet;
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ SuspendPrintContent
		/// <summary>
		/// メソッド ～ SuspendPrintContent
		/// </summary>
		public override void SuspendPrintContent()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "SuspendPrintContent", null);
				// Suspending is traced like the other calls without arguments, with null in place
				// of an argument list.
				m_objInnerService.SuspendPrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "SuspendPrintContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion

		#region メソッド ～ SuspendQueryContent
		/// <summary>
		/// メソッド ～ SuspendQueryContent
		/// </summary>
		public override void SuspendQueryContent()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "SuspendQueryContent", null);
				// This method is logged the same way as SuspendPrintContent.
				m_objInnerService.SuspendQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "SuspendQueryContent", false, null);
			}
			catch(Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion
	}
}
