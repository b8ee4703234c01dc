/*
 * Wraps another Scanner service object and forwards each property, method and event shown here to
 * it, recording each crossing through a CommonTraceServiceHelper. Each forwarding member takes a
 * call index from GetCallIndex and reports the call to the helper. It then delegates to
 * m_objInnerService and reports the result; on any exception it reports the exception with the
 * same index and rethrows it. Open reads trace settings from the configuration and starts the
 * trace before the inner Open, and Close ends it after the inner Close succeeds. Events from the
 * inner service pass through private events, and the relay is attached to the inner service only
 * while this object has at least one subscriber.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.scan
{
	/// <summary>
	/// Declared abstract, so only subclasses are instantiated; nothing in this class gives
	/// m_objInnerService a non-null value, so that is left to them.
	/// </summary>
	abstract public class CommonScannerTraceService : Scanner
	{
		/// <summary>
		/// Every forwarding member and event accessor dereferences this without a null check, so it
		/// must be set before any of them is used. Inside the try blocks a null here surfaces as an
		/// exception that is reported and rethrown; in the event accessors it is thrown directly.
		/// </summary>
		protected Scanner					m_objInnerService = null;
		/// <summary>
		/// Created in the constructor and used by every member of this instance; its trace mode
		/// decides whether calls are numbered (see GetCallIndex).
		/// </summary>
		protected CommonTraceServiceHelper	m_objHelper;
		
		/// <summary>
		/// Passed to InitializeDeviceInformation in Open together with the logical name read from
		/// the configuration; the constructor sets it to "Scanner".
		/// </summary>
		protected String					m_strDeviceCategory = null;
		/// <summary>
		/// Stays null unless something outside this class assigns it, and is passed on to the
		/// helper as it stands.
		/// </summary>
		protected String					m_strDeviceName		= null;

		/// <summary>
		/// Static, so one counter is shared by every instance of every subclass in the process:
		/// indices are unique and increasing across all devices, not per device.
		/// </summary>
		protected static long						g_lCallIndex		= 0;
		/// <summary>
		/// Created in the static constructor, so it exists before any instance can reach
		/// GetCallIndexCount.
		/// </summary>
		protected static System.Object				g_objCountLock		= null;
		
		static CommonScannerTraceService()
		{
			g_objCountLock		= new System.Object();
		}

		/// <summary>
		/// Increments and reads inside one lock, so two threads never receive the same index. With
		/// the counter at 41, two concurrent callers get 42 and 43 in some order, and neither sees
		/// the other's value.
		/// </summary>
		protected static long GetCallIndexCount() 
		{
			long lCnt;
			lock (g_objCountLock) {
				g_lCallIndex++;
				lCnt = g_lCallIndex;
			}
			return lCnt;
			
		}

		/// <summary>
		/// Only creates the helper and fixes the category; tracing is configured later, in Open.
		/// </summary>
		public CommonScannerTraceService() 
		{
			m_objHelper = new CommonTraceServiceHelper();
			m_strDeviceCategory = "Scanner";
		}

		~CommonScannerTraceService()
		{
			m_objInnerService   = null;
			m_objHelper			= null;
		}
		
		/// <summary>
		/// Returns 0 whenever the helper is not in trace mode, so the shared counter advances only
		/// for traced calls. With tracing on and no traced call made yet in the process, three
		/// calls in a row get 1, 2 and 3.
		/// </summary>
		protected long GetCallIndex() 
		{
			long	lCallIndex;
			lCallIndex = 0;
			if (m_objHelper.IsTraceMode()) {
				lCallIndex = GetCallIndexCount();
			}
			return lCallIndex;
		}

        #region プロパティ（ＰＯＳデバイスふぁ～みりー共通）
		/// <summary>
		/// Every getter follows one pattern: it takes an index, reports the read, reads the inner
		/// value, and reports that value with true before returning it. Setters and void methods
		/// make the report without the value. An exception from the helper or the inner service is
		/// reported with the same index and rethrown.
		/// </summary>
		public override bool AutoDisable
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
					bool ret = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Setters report the new value before assigning it to the inner service, then report
			// completion without a value. A rejected assignment therefore shows up as a set call
			// followed by an exception, with no completion entry.
			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "AutoDisable", value);
					m_objInnerService.AutoDisable = value;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable");
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool DecodeData
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DecodeData");
					bool ret = m_objInnerService.DecodeData;
					m_objHelper.ReturnFunction(lCallIndex, "DecodeData", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			set
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "DecodeData", value);
					m_objInnerService.DecodeData = value;
					m_objHelper.ReturnFunction(lCallIndex, "DecodeData");
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// The array reference from the inner service is passed to the helper and returned to the
		/// caller as the same reference.
		/// </summary>
		public override byte[] ScanData
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "ScanData");
					byte[] ret = m_objInnerService.ScanData;
					m_objHelper.ReturnFunction(lCallIndex, "ScanData", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override byte[] ScanDataLabel
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "ScanDataLabel");
					byte[] ret = m_objInnerService.ScanDataLabel;
					m_objHelper.ReturnFunction(lCallIndex, "ScanDataLabel", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override Microsoft.PointOfService.BarCodeSymbology ScanDataType
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "ScanDataType");
					Microsoft.PointOfService.BarCodeSymbology ret = m_objInnerService.ScanDataType;
					m_objHelper.ReturnFunction(lCallIndex, "ScanDataType", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

        #region プロパティ（Common.POSInterface）
		/// <summary>
		/// Only a getter is overridden, so the count is always read from the inner service.
		/// </summary>
		public override int DataCount 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DataCount");
					int ret = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// The getter and setter follow the same pattern as AutoDisable, so enabling data events is
		/// recorded before it reaches the inner service.
		/// </summary>
		public override bool DataEventEnabled 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
					bool ret = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			set {
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "DataEventEnabled", value);
					m_objInnerService.DataEventEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled");
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
        #endregion

		#region プロパティ（Microsoft.PointOfSerVice.PosCommon）
		public override PowerReporting CapPowerReporting
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					PowerReporting ret = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, ret);
					return ret;
				} catch (System.Exception e) {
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
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
					bool ret = m_objInnerService.CapStatisticsReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, ret);
					return ret;
				} catch (System.Exception e) {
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
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
					bool ret = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override string CheckHealthText
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
					string ret = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, ret);
					return ret;
				} catch (System.Exception e) {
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
				try {
					m_objHelper.CallGetProperty(lCallIndex, "Claimed");
					bool ret = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, ret);
					return ret;
				} catch (System.Exception e) {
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
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
					string ret = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Enabling or disabling the device is forwarded as is; this wrapper keeps no state of its
		/// own about it.
		/// </summary>
		public override bool DeviceEnabled
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
					bool ret = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			set 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
					m_objInnerService.DeviceEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled");
				} catch (System.Exception e) {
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
				try {
					m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
					string ret = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool FreezeEvents
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
					bool ret = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			set 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
					m_objInnerService.FreezeEvents = value;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents");
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override PowerNotification PowerNotify
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					PowerNotification ret = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			set 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
					m_objInnerService.PowerNotify = value;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify");
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override PowerState PowerState
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					PowerState ret = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, ret);
					return ret;
				} catch (System.Exception e) {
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
				try {
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
					string ret = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override Version ServiceObjectVersion
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
					Version ret = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override ControlState State
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				try {
					m_objHelper.CallGetProperty(lCallIndex, "State");
					ControlState ret = m_objInnerService.State;
					m_objHelper.ReturnFunction(lCallIndex, "State", true, ret);
					return ret;
				} catch (System.Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		#endregion

        #region メソッド（Common.POSInterface）

		/// <summary>
		/// Methods follow the property pattern through CallMethod, with null given when there are
		/// no arguments and ReturnFunction called without a value for void methods.
		/// </summary>
		public override void ClearInput()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ClearInput", null);
				m_objInnerService.ClearInput();
				m_objHelper.ReturnFunction(lCallIndex, "ClearInput");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		public override void ClearInputProperties()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ClearInputProperties", null);
				m_objInnerService.ClearInputProperties();
				m_objHelper.ReturnFunction(lCallIndex, "ClearInputProperties");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
        #endregion

        #region メソッド（Microsoft.PointOfSerVice.PosCommon）

		/// <summary>
		/// Both arguments reach the helper separately, in the same order the inner call receives
		/// them.
		/// </summary>
		public override void UpdateStatistics(StatisticCategories statistics, object value)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
				m_objInnerService.UpdateStatistics(statistics, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override void UpdateStatistics(Statistic[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				// Wrapped in a one-element object array, so the array reaches the helper as a
				// single argument rather than being taken as the argument list itself.
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });
				m_objInnerService.UpdateStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override void UpdateStatistic(string name, object value)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
				m_objInnerService.UpdateStatistic(name, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// Methods that produce a string report it with true, as getters do, before returning it
		/// unchanged.
		/// </summary>
		public override string RetrieveStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
				string ret = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, ret);
				return ret;
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override string RetrieveStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				// Wrapped for the same reason as in UpdateStatistics, so the name array stays one
				// argument.
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
				string ret = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
				return ret;
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override string RetrieveStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				string ret = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
				return ret;
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override string RetrieveStatistics()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
				string ret = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
				return ret;
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override void ResetStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
				m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override void ResetStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				// Wrapped in a one-element object array like the other array parameters.
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override void ResetStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override void ResetStatistics()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
				m_objInnerService.ResetStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// Release goes through the same pattern as the other methods and does not touch the
		/// trace's start or end.
		/// </summary>
		public override void Release()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "Release", null);
				m_objInnerService.Release();
				m_objHelper.ReturnFunction(lCallIndex, "Release");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// The command, data and object are reported before the inner call, and the DirectIOData
		/// from the inner service is reported and returned unchanged.
		/// </summary>
		public override DirectIOData DirectIO(int command, int data, object obj)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
				DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, ret);
				return ret;
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// Sets up tracing before forwarding Open, so the inner Open is itself recorded; the
		/// settings come from this object's own configuration through base, not from the inner
		/// service.
		/// </summary>
		public override void Open()
		{
			// All three settings must be present for tracing to be considered; if any of them is
			// null, tracing stays off with a maximum size of 0.
			String strTraceFileName = base.GetConfigurationProperty("mivolix.trace.file");
			String strTraceMaxSize  = base.GetConfigurationProperty("mivolix.trace.max.size");
			String strTraceMode		= base.GetConfigurationProperty("mivolix.tracing");
			int		nTraceMaxSize		= 0;
			bool	bTraceMode			= false;

			if ((strTraceFileName != null) &&
				(strTraceMaxSize  != null) &&
				(strTraceMode     != null)) {
				try {
					// The size setting is read in kilobytes: "512" becomes 524288. If the size
					// fails to parse it stays 0; if only the mode fails, the size already computed
					// is kept. In both cases tracing is turned off.
					nTraceMaxSize =  (int.Parse(strTraceMaxSize)) * 1024;
					bTraceMode    = bool.Parse(strTraceMode);
				} catch {
					bTraceMode = false;
				}
			}
			String strLogicalName = null;
			// Read through the same configuration lookup; it may be null and is passed on as it
			// is.
			strLogicalName = GetConfigurationProperty("LogicalName");
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);

			// Called even when tracing is off, with bTraceMode false, so the helper is told the
			// mode on each Open.
			m_objHelper.StartTrace(bTraceMode, strTraceFileName, nTraceMaxSize);

			// The index is taken after StartTrace, so whether Open itself is numbered depends on
			// the mode StartTrace leaves the helper in.
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "Open", null);
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(lCallIndex, "Open");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// The exception is reported before EndTrace, while the trace is still running, and
				// only then is the trace ended and the exception rethrown.
				m_objHelper.EndTrace();
				throw e;
			}
		}

		public override void Close()
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "Close", null);
				m_objInnerService.Close();
				m_objHelper.ReturnFunction(lCallIndex, "Close");
				// Reached only after the inner Close and its completion report both succeed. If
				// either throws, the exception is reported and rethrown, and the trace stays
				// running.
				m_objHelper.EndTrace();
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override void Claim(int timeout)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
				// The timeout is forwarded unchanged; how long the claim waits is up to the inner
				// service.
				m_objInnerService.Claim(timeout);
				m_objHelper.ReturnFunction(lCallIndex, "Claim");
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		public override string CheckHealth(HealthCheckLevel level)
		{
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
				string ret = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, ret);
				return ret;
			} catch (System.Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
        #endregion

        #region 1.13

        /// <summary>
        /// Unlike the other getters, the Boolean is turned into text with ToString, so the helper
        /// receives "True" or "False" rather than the bool, while the caller still gets the bool.
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
                    bool ret = m_objInnerService.CapCompareFirmwareVersion;
                    String strRet = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strRet);
                    return ret;
                }
                catch (System.Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Converted to text in the same way as CapCompareFirmwareVersion before it is reported.
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
                    bool ret = m_objInnerService.CapUpdateFirmware;
                    String strRet = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strRet);
                    return ret;
                }
                catch (System.Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Completion is reported through CallEndMethod, which receives the file name again
        /// together with the result, instead of the ReturnFunction used elsewhere.
        /// </summary>
        public override Microsoft.PointOfService.CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion",
                                        firmwareFileName, ret);
                return ret;
            }
            catch (System.Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Void, so CallEndMethod receives only the file name. As in the other members, an
        /// exception thrown by the inner service skips the end report.
        /// </summary>
        public override void UpdateFirmware(String firmwareFileName)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (System.Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// Attaches the relay to the inner service only when the first subscriber arrives, so the
        /// inner service holds at most one relay delegate however many handlers subscribe here. The
        /// null test has to come before the add, because after the add the field is never null.
        /// </summary>
        public override event Microsoft.PointOfService.DataEventHandler DataEvent
        {
            add
            {
                if (TraceDataEvent == null)
                {
                    m_objInnerService.DataEvent += new Microsoft.PointOfService.DataEventHandler(
                                        m_objInnerService_DataEvent);
                }
                TraceDataEvent += value;
            }
            // Detaches the relay once the last handler is gone. The fresh delegate compares equal
            // to the one added, because delegate equality compares target and method. Removing it
            // when it was never attached has no effect.
            remove
            {
                TraceDataEvent -= value;
                if (TraceDataEvent == null)
                {
                    m_objInnerService.DataEvent -= new Microsoft.PointOfService.DataEventHandler(
                                        m_objInnerService_DataEvent);
                }
            }
        }
        /// <summary>
        /// Holds the outside subscribers; the public accessors add to and remove from it, while the
        /// inner service only ever sees the relay method.
        /// </summary>
        private event Microsoft.PointOfService.DataEventHandler TraceDataEvent;
        /// <summary>
        /// Runs on whichever thread the inner service raises DataEvent on, and uses one index to
        /// report the event, invoke the subscribers and report its end. An exception from a
        /// subscriber skips EndEvent, is reported, and propagates back to the inner service's
        /// raising code.
        /// </summary>
        private void m_objInnerService_DataEvent(System.Object sender,
                                        Microsoft.PointOfService.DataEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DataEvent", e);
                // If no subscriber remains when the relay runs, FireEvent and EndEvent are still
                // reported but no handler is called.
                if (TraceDataEvent != null)
                {
                    TraceDataEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
            }
            catch (System.Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same first-subscriber attach and last-subscriber detach as DataEvent, applied to error
        /// events.
        /// </summary>
        public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler(
                                        m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
            }
            remove
            {
                TraceErrorEvent -= value;
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(
                                        m_objInnerService_ErrorEvent);
                }
            }
        }
        private event Microsoft.PointOfService.DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// Same relay as for DataEvent. EndEvent receives the same args object after the handlers
        /// have run, including any ErrorResponse a handler set on it.
        /// </summary>
        private void m_objInnerService_ErrorEvent(System.Object sender,
                                        Microsoft.PointOfService.DeviceErrorEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);
                if (TraceErrorEvent != null)
                {
                    TraceErrorEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
            }
            catch (System.Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same attach and detach logic as DataEvent, applied to the inner service's DirectIOEvent.
        /// </summary>
        public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent
        {
            add
            {
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler(
                                        m_objInnerService_DirectIOEvent);
                }
                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(
                                        m_objInnerService_DirectIOEvent);
                }
            }
        }
        private event Microsoft.PointOfService.DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// Same relay as for DataEvent; the sender from the inner service is passed to subscribers
        /// unchanged rather than replaced with this wrapper.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(System.Object sender,
                                        Microsoft.PointOfService.DirectIOEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch (System.Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same attach and detach logic as DataEvent, applied to status updates.
        /// </summary>
        public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += new Microsoft.PointOfService.StatusUpdateEventHandler(
                                        m_objInnerService_StatusUpdateEvent);
                }
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                TraceStatusUpdateEvent -= value;
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= new Microsoft.PointOfService.StatusUpdateEventHandler(
                                        m_objInnerService_StatusUpdateEvent);
                }
            }
        }
        private event Microsoft.PointOfService.StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// Same relay as for DataEvent. Each status update takes its own index, so with tracing on
        /// it is numbered in the same sequence as the method and property calls.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(System.Object sender,
                                        Microsoft.PointOfService.StatusUpdateEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (System.Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion
	}
}
