namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.ej
{
	using System;
	using Microsoft.PointOfService;
	
	/// <summary>
	///	 Base class for the electronic journal tracing services.
	/// This class is abstract.
	/// </summary>
	public abstract class CommonElectronicJournalTraceService : ElectronicJournal
	{
		/// <summary>
		/// Electronic Journal reference
		/// </summary>
		protected ElectronicJournal m_objInnerService;
		
		/// <summary>
		/// Trace service helper reference
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper;

		/// <summary>
		/// Device category
		/// </summary>
		protected string m_strDeviceCategory;

		/// <summary>
		/// Device name
		/// </summary>
		protected string m_strDeviceName;
		
		/// <summary>
		/// Definition of the index of method
		/// </summary>
		protected static long g_lCallIndex = 0;

		/// <summary>
		/// Lock object for synchronizing threads.
		/// </summary>
		protected static object g_objCountLock = new Object();
		
		/// <summary>
		/// The method unique number is incremented and is returned.
		/// </summary>
		/// <returns>
		/// The method unique number
		/// </returns>
		protected static long GetCallIndexCount()
		{
			// The counter is static, so every trace service instance in the process shares one
			// numbering. The lock makes the increment and the read one step, so two threads never
			// get the same number. The first number handed out is 1.
			long lCallIndex;
			lock (g_objCountLock)
			{
				g_lCallIndex = g_lCallIndex + 1;
				lCallIndex = g_lCallIndex;
			}
			return lCallIndex;
		}
		
		/// <summary>
		///  constructor
		/// </summary>
		public CommonElectronicJournalTraceService()
			:base()
		{
			// Initializes the reference of the trace helper class.
			m_objHelper = new CommonTraceServiceHelper();

			// The category is fixed for this class and is passed to the helper in Open.
			m_strDeviceCategory = "ElectronicJournal";
		}
		
		/// <summary>
		///  destructor
		/// </summary>
		~CommonElectronicJournalTraceService()
		{
			// The references are only cleared here. The helper's trace is not ended, so tracing
			// relies on Close or a failed Open to end it.
			m_objInnerService = null;
			m_objHelper = null;
		}
		
		/// <summary>
		/// Method which acquires the method unique number when it is in the tracing mode.
		/// </summary>
		/// <returns>
		/// the method unique number
		/// </returns>
		protected long GetCallIndex()
		{
			// 0 marks a call made while tracing is off. Traced calls always get 1 or more, so 0
			// never clashes with a real number.
			long lCallIndex = 0;
			
			// Is it tracing right now?
			if (m_objHelper.IsTraceMode())
			{
				// Acquires the method unique number.
				lCallIndex = GetCallIndexCount();
			}

			return lCallIndex;
		}
		
		#region Public Property
		/// <summary>
		/// Indicates whether the CompareFirmwareVersion method is supported.
		/// </summary>
		public override bool CapCompareFirmwareVersion 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					// Every member follows the same order: call record, inner call, return record.
					// On an exception the exception record replaces the return record and the
					// exception is rethrown to the caller.
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					bool boCapCompareFirmwareVersion = m_objInnerService.CapCompareFirmwareVersion;
					// This getter and CapUpdateFirmware pass the value as a string, while the
					// other getters pass the value itself.
					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, boCapCompareFirmwareVersion.ToString());

					return boCapCompareFirmwareVersion;
				}
				catch (Exception e)
				{
					// The exception is written to the trace with the same call index as the call
					// record, so the two can be paired in the log.
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates how the device responds when the power is going into a suspend state.
		/// </summary>
		public override Microsoft.PointOfService.PowerReporting CapPowerReporting 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					Microsoft.PointOfService.PowerReporting enumCapPowerReporting = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, enumCapPowerReporting);

					return enumCapPowerReporting;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the reporting of statistical information is supported.
		/// </summary>
		public override bool CapStatisticsReporting 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
					bool boCapStatisticsReporting = m_objInnerService.CapStatisticsReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, boCapStatisticsReporting);

					return boCapStatisticsReporting;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the update of firmware is supported.
		/// </summary>
		public override bool CapUpdateFirmware 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					bool boCapUpdateFirmware = m_objInnerService.CapUpdateFirmware;
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, boCapUpdateFirmware.ToString());

					return boCapUpdateFirmware;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the UpdateStatistics method is supported.
		/// </summary>
		public override bool CapUpdateStatistics 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				 
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
					bool boCapUpdateStatistics = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, boCapUpdateStatistics);

					return boCapUpdateStatistics;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Interpretative information from the most recent CheckHealth call.
		/// </summary>
		public override string CheckHealthText 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
					string strCheckHealthText = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, strCheckHealthText);

					return strCheckHealthText;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the application has successfully gained claim to a device.
		/// </summary>
		public override bool Claimed 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Claimed");
					bool boClaimed = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, boClaimed);

					return boClaimed;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Device description.
		/// </summary>
		public override string DeviceDescription 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
					string strDeviceDescription = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, strDeviceDescription);

					return strDeviceDescription;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the device has been enabled.
		/// </summary>
		public override bool DeviceEnabled 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
					bool boDeviceEnabled = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, boDeviceEnabled);

					return boDeviceEnabled;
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
					// The set is recorded before it is passed on, so a value the device service
					// rejects still appears in the trace, followed by the exception record.
					m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
					m_objInnerService.DeviceEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Device name, selected during Open.
		/// </summary>
		public override string DeviceName 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
					string strDeviceName = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, strDeviceName);

					return strDeviceName;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether events are delivered in real time or queued for later delivery.
		/// </summary>
		public override bool FreezeEvents 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
					bool boFreezeEvents = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, boFreezeEvents);

					return boFreezeEvents;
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
		/// Enables and disables the processing of power state changes.
		/// </summary>
		public override Microsoft.PointOfService.PowerNotification PowerNotify 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					Microsoft.PointOfService.PowerNotification enumPowerNotify = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, enumPowerNotify);

					return enumPowerNotify;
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
		/// Indicates the current power state, as recognized by the Service Object.
		/// </summary>
		public override Microsoft.PointOfService.PowerState PowerState 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					Microsoft.PointOfService.PowerState enumPowerState = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, enumPowerState);

					return enumPowerState;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// The device service object description.
		/// </summary>
		public override string ServiceObjectDescription 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
					string strServiceObjectDescription = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, strServiceObjectDescription);

					return strServiceObjectDescription;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// The device service object version.
		/// </summary>
		public override System.Version ServiceObjectVersion 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
					System.Version ServiceObjectVersion = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, ServiceObjectVersion);

					return ServiceObjectVersion;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the state of claim and in which events may be processed.
		/// </summary>
		public override Microsoft.PointOfService.ControlState State 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "State");
					Microsoft.PointOfService.ControlState enumState = m_objInnerService.State;
					m_objHelper.ReturnFunction(lCallIndex, "State", true, enumState);

					return enumState;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion
		#region Event
		/// <summary>
		/// Event to notify the device another event.
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent 
		{
			add 
			{
				// The forwarding handler is attached to the inner service only when the first
				// application handler arrives. The inner event therefore carries at most one
				// forwarding handler, and each device event is traced once however many handlers
				// are added.
				if (TraceDirectIOEvent == null)
				{
					m_objInnerService.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				TraceDirectIOEvent += value;
			}
			remove 
			{
				TraceDirectIOEvent -= value;
				// When the last application handler is removed, the forwarder is detached. A new
				// delegate over the same method and target compares equal, so the removal matches
				// the one added above.
				if (TraceDirectIOEvent == null)
				{
					m_objInnerService.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}
		/// <summary>
		/// Event to notify the device another event.
		/// </summary>
		private event DirectIOEventHandler TraceDirectIOEvent;
		/// <summary>
		/// Event issued  after occurring DirectIOEvent, trace function acquires processing.
		/// </summary>
		/// <param name="sender">Parameters to events espAremetar1</param>
		/// <param name="e">Parameter to the event espAremetar2</param>
		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				// The fire record is written before the application handlers run and the end
				// record after them. The time between the two records is the time the handlers
				// took.
				m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
				if (TraceDirectIOEvent != null)
				{
					// An exception from an application handler is written to the trace and then
					// rethrown into the inner service's event dispatch. EndEvent is not written
					// for that event.
					this.TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}
		
		/// <summary>
		/// Event to notify the status change of the POS device to the application.
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent 
		{
			add 
			{
				// Same single subscription scheme as DirectIOEvent: the inner service is
				// subscribed only on the first application handler.
				if (TraceStatusUpdateEvent == null)
				{
					m_objInnerService.StatusUpdateEvent += new Microsoft.PointOfService.StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
				TraceStatusUpdateEvent += value;
			}
			remove 
			{
				TraceStatusUpdateEvent -= value;
				if (TraceStatusUpdateEvent == null)
				{
					m_objInnerService.StatusUpdateEvent -= new Microsoft.PointOfService.StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
		}
		/// <summary>
		/// Event to notify the status change of the POS device to the application.
		/// </summary>
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;
		/// <summary>
		/// Event issued  after occurring StatusUpdateEvent, trace function acquires processing.
		/// </summary>
		/// <param name="sender">Parameters to events espAremetar1</param>
		/// <param name="e">Parameter to the event espAremetar2</param>
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
				if (TraceStatusUpdateEvent != null)
				{
					this.TraceStatusUpdateEvent(sender, e);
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
		#region Public method
		/// <summary>
		/// Perform predefined self test operations.
		/// </summary>
		/// <param name="level">
		/// The level of health check to perform.
		/// </param>
		/// <returns>
		/// Text describing the results of the health check. 
		/// This text is available as both the return string 
		/// and via the CheckHealthText property.
		/// </returns>
		public override string CheckHealth(HealthCheckLevel level)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
				string strCheckHealth = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, strCheckHealth);

				return strCheckHealth;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// Gain exclusive-use access to the device.
		/// </summary>
		/// <param name="timeout">
		/// The length time to wait to gain access; 
		/// if not gained before expiration, 
		/// then an operation status is returned. 
		/// The timeout is in milliseconds. 
		/// To wait forever use the special value, PosControl.Forever.
		/// </param>
		public override void Claim(int timeout)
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
		/// Close communications with the device and free system resources
		/// </summary>
		public override void Close()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				// Calls without arguments pass null as the argument to trace.
				m_objHelper.CallMethod(lCallIndex, "Close", null);
				m_objInnerService.Close();
				m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
				// The trace is ended only after the Close return has been written, so the log ends
				// with that line. If the inner Close throws, this line is skipped and tracing
				// stays active.
				m_objHelper.EndTrace();
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// Compares a firmware file against the firmware version in the device. 
		/// </summary>
		/// <param name="firmwareFileName">
		/// Path and file name of firmware file (string)
		/// </param>
		/// <returns>
		/// Firmware file and firmware version comparison results.
		/// </returns>
		public override Microsoft.PointOfService.CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
				Microsoft.PointOfService.CompareFirmwareResult enumCompareFirmwareVersion = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// CallEndMethod is used instead of ReturnFunction, so both the file name and the
				// result appear in the end record.
				m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, enumCompareFirmwareVersion);
				
				return enumCompareFirmwareVersion;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method is the mechanism that enables access to extended 
		/// functionality that may be provided by the device.
		/// </summary>
		/// <param name="command">
		/// The command (integer)
		/// </param>
		/// <param name="data">
		/// Reference argument, normally used to send and receive the data (integer)
		/// </param>
		/// <param name="obj">
		/// Reference argument, normally used to handle arrays or 
		/// other structures that cannot be passed in the data parameter (object)
		/// </param>
		/// <returns>
		/// A DirectIOData object containing the returned data values.
		/// </returns>
		public override Microsoft.PointOfService.DirectIOData DirectIO(int command, int data, object obj)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				// The command, data and object are all recorded before the call, and the returned
				// DirectIOData after it.
				m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
				Microsoft.PointOfService.DirectIOData direct = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, direct);

				return direct;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method opens device communications.
		/// </summary>
		public override void Open()
		{
			// Acquire Configuration Property.
			string strTraceFile = this.GetConfigurationProperty("mivolix.trace.file");
			string strTraceMaxSize = this.GetConfigurationProperty("mivolix.trace.max.size");
			string strTracing = this.GetConfigurationProperty("mivolix.tracing");
			int iTraceMaxSize = 0;
			bool blTracing = false;
			// All three trace entries must be present. If any is missing, tracing stays off with a
			// size of 0 and the helper is still started.
			if (strTraceFile != null && strTraceMaxSize != null && strTracing != null)
			{
				try
				{
					// The configured size is multiplied by 1024, so "512" becomes 524288. If
					// either value fails to parse, tracing is turned off; the size may already
					// hold the parsed value, so it is not relied on.
					iTraceMaxSize = int.Parse(strTraceMaxSize) * 1024;
					// bool.Parse accepts only "true" or "false", in any case. A value such as "1"
					// or "yes" throws and turns tracing off.
					blTracing = bool.Parse(strTracing);
				}
				catch
				{
					blTracing = false;
				}
			}
			// The logical name comes from the same configuration as the trace settings, and may be
			// null if the entry is missing.
			string strLogicalName = null;
			strLogicalName = this.GetConfigurationProperty("LogicalName");

			// Initialize device information of the helper class.
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName,strLogicalName);
			
			// Start tracing.
			m_objHelper.StartTrace(blTracing, strTraceFile, iTraceMaxSize);
			
			// Acquires the method unique number.
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "Open", null);
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				// If Open fails, the trace started above is ended here. A failed Open therefore
				// leaves no trace running, and a later Open starts it again.
				m_objHelper.EndTrace();
				throw e;
			}
		}

		/// <summary>
		///  This method closes the claim on the device.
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
		/// This method resets the specified statistic to a device-dependent initial value.
		/// </summary>
		/// <param name="statistic">
		/// Statistics name of the object to reset (string)
		/// </param>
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

		/// <summary>
		/// This method resets the statistical values in the string array to their device-dependent initial values.
		/// </summary>
		/// <param name="statistics">
		/// Statistical string array name of the object to reset (string array)
		/// </param>
		public override void ResetStatistics(string[] statistics)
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

		/// <summary>
		/// This method resets statistical values of the specified the statistical category to their device-dependent initial values.
		/// </summary>
		/// <param name="statistics">
		/// Statistical category object to reset (StatisticCategories)
		/// </param>
		public override void ResetStatistics(Microsoft.PointOfService.StatisticCategories statistics)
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
		
		/// <summary>
		/// This method resets statistical values in all categories to their device-dependent initial values.
		/// </summary>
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
		/// This method retrieves the specified statistical value of the specified statistical name.
		/// </summary>
		/// <param name="statistic">
		/// Statistics name of the object to be retrieved (string)
		/// </param>
		/// <returns>
		/// Statistical value in XML format
		/// </returns>
		public override string RetrieveStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
				string strRetrieveStatistic = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, strRetrieveStatistic);

				return strRetrieveStatistic;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method returns the specified string array of the specified statistical name of statistical values.
		/// </summary>
		/// <param name="statistics">
		/// Statistical string array name of the object to be retrieved (string array)
		/// </param>
		/// <returns>
		/// Statistical value in XML format
		/// </returns>
		public override string RetrieveStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				string strRetrieveStatistics = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRetrieveStatistics);

				return strRetrieveStatistics;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// This method retrieves a statistical value for each statistical category.
		/// </summary>
		/// <param name="statistics">
		/// Statistical category object to be retrieved (StatisticCategories)
		/// </param>
		/// <returns>
		/// Statistical value in XML format
		/// </returns>
		public override string RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				string strRetrieveStatistics = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRetrieveStatistics);

				return strRetrieveStatistics;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method retrieves statistical values of all statistical categories.
		/// </summary>
		/// <returns>
		/// Statistical value in XML format
		/// </returns>
		public override string RetrieveStatistics()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
				string strRetrieveStatistics = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRetrieveStatistics);

				return strRetrieveStatistics;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method carries out updating of the firmware.
		/// </summary>
		/// <param name="firmwareFileName">
		/// Path and file name of firmware file (string)
		/// </param>
		public override void UpdateFirmware(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
				m_objInnerService.UpdateFirmware(firmwareFileName);
				// The end record repeats the file name, so the end of an update can be matched to
				// its file.
				m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method updates the specified statistical categories to the specified value.
		/// </summary>
		/// <param name="statistics">
		/// Statistical categories to be update (StatisticCategories)
		/// </param>
		/// <param name="value">
		/// Value to update the statistical category specified by the statistics parameter (object)
		/// </param>
		public override void UpdateStatistics(Microsoft.PointOfService.StatisticCategories statistics, object value)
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
		
		/// <summary>
		/// This method updates or adds one or more specified statistics.
		/// </summary>
		/// <param name="statistics">
		/// Column and a statistical value and an array of structures (Statistic[])
		/// </param>
		public override void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics);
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
		/// This method writes the statistic specified by the name parameter and with the value passed by the value parameter.
		/// </summary>
		/// <param name="name">
		/// Name of the statistic which will be updated (string)
		/// </param>
		/// <param name="value">
		/// Value to which updated (object)
		/// </param>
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
		#endregion

		#region Public Proerty (ElectronicJournal)
		/// <summary>
		/// Indicates whether the ElectronicJournal 
		/// responds synchronously or asynchronously when it outputs data.
		/// </summary>
public override bool AsyncMode 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "AsyncMode");
					bool boAsyncMode = m_objInnerService.AsyncMode;
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", true, boAsyncMode);

					return boAsyncMode;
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
					m_objHelper.CallSetProperty(lCallIndex, "AsyncMode", value);
					m_objInnerService.AsyncMode = value;
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal sets the DeviceEnabled property set to False when an error event occurs.
		/// </summary>
public override bool AutoDisable 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
					bool boAutoDisable = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, boAutoDisable);
					return boAutoDisable;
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
					m_objHelper.CallSetProperty(lCallIndex, "AutoDisable", value);
					m_objInnerService.AutoDisable = value;
					m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Indicates whether the AddMarker method is supported
		/// </summary>
public override bool CapAddMarker 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapAddMarker");
					bool boCapAddMarker = m_objInnerService.CapAddMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapAddMarker", true, boCapAddMarker);
					return boCapAddMarker;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal allows erasing a medium, that is, for Read/Write devices.
		/// </summary>
public override bool CapErasableMedium 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapErasableMedium");
					bool boCapErasableMedium = m_objInnerService.CapErasableMedium;
					m_objHelper.ReturnFunction(lCallIndex, "CapErasableMedium", true, boCapErasableMedium);
					return boCapErasableMedium;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal allows using the MediumId property to set a unique media identification, for Read/Write devices
		/// </summary>
public override bool CapInitializeMedium 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapInitializeMedium");
					bool boCapInitializeMedium = m_objInnerService.CapInitializeMedium;
					m_objHelper.ReturnFunction(lCallIndex, "CapInitializeMedium", true, boCapInitializeMedium);
					return boCapInitializeMedium;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the MediumFreeSpace, MediumId, MediumIsAvailable, and MediumSize properties are supported, for Read/Write devices.
		/// </summary>
public override bool CapMediumIsAvailable 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapMediumIsAvailable");
					bool boCapMediumIsAvailable = m_objInnerService.CapMediumIsAvailable;
					m_objHelper.ReturnFunction(lCallIndex, "CapMediumIsAvailable", true, boCapMediumIsAvailable);
					return boCapMediumIsAvailable;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal supports the PrintContent and CancelPrintContent methods, which are used to print the content of the medium.
		/// </summary>
public override bool CapPrintContent 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPrintContent");
					bool boCapPrintContent = m_objInnerService.CapPrintContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapPrintContent", true, boCapPrintContent);
					return boCapPrintContent;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the PrintContentFile method is supported, for Read/Write devices.
		/// </summary>
public override bool CapPrintContentFile 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPrintContentFile");
					bool boCapPrintContentFile = m_objInnerService.CapPrintContentFile;
					m_objHelper.ReturnFunction(lCallIndex, "CapPrintContentFile", true, boCapPrintContentFile);
					return boCapPrintContentFile;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the RetrieveCurrentMarker method is supported, for Read/Write devices.
		/// </summary>
public override bool CapRetrieveCurrentMarker 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveCurrentMarker");
					bool boCapRetrieveCurrentMarker = m_objInnerService.CapRetrieveCurrentMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveCurrentMarker", true, boCapRetrieveCurrentMarker);
					return boCapRetrieveCurrentMarker;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the RetrieveMarker method is supported, for Read/Write devices.
		/// </summary>
public override bool CapRetrieveMarker 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarker");
					bool boCapRetrieveMarker = m_objInnerService.CapRetrieveMarker;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarker", true, boCapRetrieveMarker);
					return boCapRetrieveMarker;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the RetrieveMarkerByDateTime method is supported, for Read/Write devices.
		/// </summary>
public override bool CapRetrieveMarkerByDateTime 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarkerByDateTime");
					bool boCapRetrieveMarkerByDateTime = m_objInnerService.CapRetrieveMarkerByDateTime;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarkerByDateTime", true, boCapRetrieveMarkerByDateTime);
					return boCapRetrieveMarkerByDateTime;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the RetrieveMarkersDateTime method is supported, for Read/Write devices.
		/// </summary>
public override bool CapRetrieveMarkersDateTime 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapRetrieveMarkersDateTime");
					bool boCapRetrieveMarkersDateTime = m_objInnerService.CapRetrieveMarkersDateTime;
					m_objHelper.ReturnFunction(lCallIndex, "CapRetrieveMarkersDateTime", true, boCapRetrieveMarkersDateTime);
					return boCapRetrieveMarkersDateTime;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the available stations for transmission of the ElectronicJournal output.
		/// </summary>
public override Microsoft.PointOfService.ElectronicJournalStations CapStation 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStation");
					Microsoft.PointOfService.ElectronicJournalStations enumCapStation = m_objInnerService.CapStation;
					m_objHelper.ReturnFunction(lCallIndex, "CapStation", true, enumCapStation);
					return enumCapStation;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal supports the StorageEnabled property, for Read/Write devices.
		/// </summary>
public override bool CapStorageEnabled 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStorageEnabled");
					bool boCapStorageEnabled = m_objInnerService.CapStorageEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "CapStorageEnabled", true, boCapStorageEnabled);
					return boCapStorageEnabled;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal supports the SuspendPrintContent and ResumePrintContent methods.
		/// </summary>
public override bool CapSuspendPrintContent 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapSuspendPrintContent");
					bool boCapSuspendPrintContent = m_objInnerService.CapSuspendPrintContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapSuspendPrintContent", true, boCapSuspendPrintContent);
					return boCapSuspendPrintContent;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal supports the SuspendQueryContent and ResumeQueryContent methods.
		/// </summary>
public override bool CapSuspendQueryContent 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapSuspendQueryContent");
					bool boCapSuspendQueryContent = m_objInnerService.CapSuspendQueryContent;
					m_objHelper.ReturnFunction(lCallIndex, "CapSuspendQueryContent", true, boCapSuspendQueryContent);
					return boCapSuspendQueryContent;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal supports watermarking.
		/// </summary>
public override bool CapWatermark 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapWatermark");
					bool boCapWatermark = m_objInnerService.CapWatermark;
					m_objHelper.ReturnFunction(lCallIndex, "CapWatermark", true, boCapWatermark);
					return boCapWatermark;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the number of items that have been retrieved by ElectronicJournal but not yet passed to the application via the DataEvents.
		/// </summary>
public override int DataCount 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DataCount");
					int iDataCount = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, iDataCount);
					return iDataCount;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates if the device will accept new data.
		/// </summary>
public override bool DataEventEnabled 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
					bool boDataEventEnabled = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, boDataEventEnabled);
					return boDataEventEnabled;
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
					m_objHelper.CallSetProperty(lCallIndex, "DataEventEnabled", value);
					m_objInnerService.DataEventEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether a StatusUpdateEvent is fired when the device becomes idle.
		/// </summary>
public override bool FlagWhenIdle 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FlagWhenIdle");
					bool boFlagWhenIdle = m_objInnerService.FlagWhenIdle;
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", true, boFlagWhenIdle);
					return boFlagWhenIdle;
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
					m_objHelper.CallSetProperty(lCallIndex, "FlagWhenIdle", value);
					m_objInnerService.FlagWhenIdle = value;
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the remaining space on the medium, in bytes.
		/// </summary>
public override decimal MediumFreeSpace 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumFreeSpace");
					decimal decMediumFreeSpace = m_objInnerService.MediumFreeSpace;
					m_objHelper.ReturnFunction(lCallIndex, "MediumFreeSpace", true, decMediumFreeSpace);
					return decMediumFreeSpace;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the ID for the currently selected medium.
		/// </summary>
public override string MediumId 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumId");
					string strMediumId = m_objInnerService.MediumId;
					m_objHelper.ReturnFunction(lCallIndex, "MediumId", true, strMediumId);
					return strMediumId;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates if a medium is loaded and properly positioned for the device to perform I/O operations.
		/// </summary>
public override bool MediumIsAvailable 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumIsAvailable");
					bool boMediumIsAvailable = m_objInnerService.MediumIsAvailable;
					m_objHelper.ReturnFunction(lCallIndex, "MediumIsAvailable", true, boMediumIsAvailable);
					return boMediumIsAvailable;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the total size of the medium, in bytes.
		/// </summary>
public override decimal MediumSize 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MediumSize");
					decimal decMediumSize = m_objInnerService.MediumSize;
					m_objHelper.ReturnFunction(lCallIndex, "MediumSize", true, decMediumSize);
					return decMediumSize;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the unique ID passed with OutputCompleteEvent.
		/// </summary>
public override int OutputId 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "OutputId");
					int iOutputID = m_objInnerService.OutputId;
					m_objHelper.ReturnFunction(lCallIndex, "OutputId", true, iOutputID);
					return iOutputID;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates the station used for the ElectronicJournal output.
		/// </summary>
public override Microsoft.PointOfService.ElectronicJournalStations Station 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Station");
					Microsoft.PointOfService.ElectronicJournalStations enumStation = m_objInnerService.Station;
					m_objHelper.ReturnFunction(lCallIndex, "Station", true, enumStation);
					return enumStation;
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
					m_objHelper.CallSetProperty(lCallIndex, "Station", value);
					m_objInnerService.Station = value;
					m_objHelper.ReturnFunction(lCallIndex, "Station", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ElectronicJournal stores data on the medium or passes the data on to the application.
		/// </summary>
public override bool StorageEnabled 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "StorageEnabled");
					bool boStorageEnabled = m_objInnerService.StorageEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "StorageEnabled", true, boStorageEnabled);
					return boStorageEnabled;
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
					m_objHelper.CallSetProperty(lCallIndex, "StorageEnabled", value);
					m_objInnerService.StorageEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "StorageEnabled", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates whether PrintContent or QueryContent is suspended.
		/// </summary>
public override bool Suspended 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Suspended");
					bool boSuspended = m_objInnerService.Suspended;
					m_objHelper.ReturnFunction(lCallIndex, "Suspended", true, boSuspended);
					return boSuspended;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Indicates to the ElectronicJournal whether to print the watermark.
		/// </summary>
public override bool Watermark 
		{
			get 
			{
				long lCallIndex = GetCallIndex();
				
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Watermark");
					bool boWatermark = m_objInnerService.Watermark;
					m_objHelper.ReturnFunction(lCallIndex, "Watermark", true, boWatermark);
					return boWatermark;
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
					m_objHelper.CallSetProperty(lCallIndex, "Watermark", value);
					m_objInnerService.Watermark = value;
					m_objHelper.ReturnFunction(lCallIndex, "Watermark", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion		

		#region Event (ElectronicJournal)
		/// <summary>
		/// DataEventHandler：Event to notify the device that the data received during the RetrieveCurrentMarker, RetrieveMarker, and RetrieveMarkerByDateTime methods are executed that these methods.
		/// </summary>
public override event DataEventHandler DataEvent 
		{
			add 
			{
				// Same single subscription scheme as DirectIOEvent: the inner service is
				// subscribed only on the first application handler.
				if (TraceDataEvent == null)
				{
					m_objInnerService.DataEvent += new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
				}
				TraceDataEvent += value;
			}
			remove 
			{
				TraceDataEvent -= value;
				if (TraceDataEvent == null)
				{
					m_objInnerService.DataEvent -= new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
				}
			}
		}
		/// <summary>
		/// DataEventHandler：Event to notify the device that the data received during the RetrieveCurrentMarker, RetrieveMarker, and RetrieveMarkerByDateTime methods are executed that these methods.
		/// </summary>
private event DataEventHandler TraceDataEvent;
		/// <summary>
		/// Event issued  after occurring DataEvent, trace function acquires processing.
		/// </summary>
		/// <param name="sender">Parameters to events espAremetar1</param>
		/// <param name="e">Parameter to the event espAremetar2</param>
		private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// Records bracket the application handlers the same way as in the DirectIOEvent
				// forwarder.
				m_objHelper.FireEvent(lCallIndex, "DataEvent", e);
				if (TraceDataEvent != null)
				{
					this.TraceDataEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// DeviceErrorEventHandler：Event to notify asynchronous processing error to the application.
		/// </summary>
public override event DeviceErrorEventHandler ErrorEvent 
		{
			add 
			{
				// Same single subscription scheme as DirectIOEvent: the inner service is
				// subscribed only on the first application handler.
				if (TraceErrorEvent == null)
				{
					m_objInnerService.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
				TraceErrorEvent += value;
			}
			remove 
			{
				TraceErrorEvent -= value;
				if (TraceErrorEvent == null)
				{
					m_objInnerService.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
			}
		}
		/// <summary>
		/// DeviceErrorEventHandler：Event to notify asynchronous processing error to the application.
		/// </summary>
private event DeviceErrorEventHandler TraceErrorEvent;
		/// <summary>
		/// Event issued  after occurring ErrorEvent, trace function acquires processing.
		/// </summary>
		/// <param name="sender">Parameters to events espAremetar1</param>
		/// <param name="e">Parameter to the event espAremetar2</param>
		private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);
				if (TraceErrorEvent != null)
				{
					this.TraceErrorEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// OutputCompleteEventHandler：Event to notify that the output has been completed.
		/// </summary>
public override event OutputCompleteEventHandler OutputCompleteEvent 
		{
			add 
			{
				// Same single subscription scheme as DirectIOEvent: the inner service is
				// subscribed only on the first application handler.
				if (TraceOutputCompleteEvent == null)
				{
					m_objInnerService.OutputCompleteEvent += new Microsoft.PointOfService.OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
				TraceOutputCompleteEvent += value;
			}
			remove 
			{
				TraceOutputCompleteEvent -= value;
				if (TraceOutputCompleteEvent == null)
				{
					m_objInnerService.OutputCompleteEvent -= new Microsoft.PointOfService.OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				}
			}
		}
		/// <summary>
		/// OutputCompleteEventHandler：Event to notify that the output has been completed.
		/// </summary>
private event OutputCompleteEventHandler TraceOutputCompleteEvent;
		/// <summary>
		/// Event issued after occurring OutputCompleteEvent, trace function acquires processing.
		/// </summary>
		/// <param name="sender">Parameters to events espAremetar1</param>
		/// <param name="e">Parameter to the event espAremetar2</param>
		private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.FireEvent(lCallIndex, "OutputCompleteEvent", e);
				if (TraceOutputCompleteEvent != null)
				{
					this.TraceOutputCompleteEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "OutputCompleteEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}
		#endregion

		#region Public method (ElectronicJournal)
		/// <summary>
		/// This method writes the specified Marker to the medium and may include numbers assigned to the session and document.
		/// </summary>
		/// <param name="marker">
		/// Marker to write (string)
		/// </param>
public override void AddMarker(string marker)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "AddMarker", marker);
				m_objInnerService.AddMarker(marker);
				m_objHelper.ReturnFunction(lCallIndex, "AddMarker", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// This method cancels the printing of a medium.
		/// </summary>
public override void CancelPrintContent()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "CancelPrintContent", null);
				m_objInnerService.CancelPrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "CancelPrintContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method cancels a query to a medium.
		/// </summary>
public override void CancelQueryContent()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "CancelQueryContent", null);
				m_objInnerService.CancelQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "CancelQueryContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method clears all method calls that are queued for asynchronous processing on the device.
		/// </summary>
public override void ClearInput()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ClearInput", null);
				m_objInnerService.ClearInput();
				m_objHelper.ReturnFunction(lCallIndex, "ClearInput", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method terminates asynchronous output.
		/// </summary>
public override void ClearOutput()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ClearOutput", null);
				m_objInnerService.ClearOutput();
				m_objHelper.ReturnFunction(lCallIndex, "ClearOutput", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// Method which initializes a medium.
		/// </summary>
public override void EraseMedium()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "EraseMedium", null);
				m_objInnerService.EraseMedium();
				m_objHelper.ReturnFunction(lCallIndex, "EraseMedium", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method assigns a unique ID to the medium.
		/// </summary>
		/// <param name="mediumId">
		/// ID that is to be assigned to the medium (string)
		/// </param>
public override void InitializeMedium(string mediumId)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "InitializeMedium", mediumId);
				m_objInnerService.InitializeMedium(mediumId);
				m_objHelper.ReturnFunction(lCallIndex, "InitializeMedium", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method prints the content of a medium.
		/// </summary>
		/// <param name="fromMarker">
		/// Starting point for printing (string)
		/// </param>
		/// <param name="toMarker">
		/// Ending point for printing (string)
		/// </param>
public override void PrintContent(string fromMarker, string toMarker)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "PrintContent", fromMarker, toMarker);
				m_objInnerService.PrintContent(fromMarker, toMarker);
				m_objHelper.ReturnFunction(lCallIndex, "PrintContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method prints the file.
		/// </summary>
		/// <param name="fileName">
		/// File name (string)
		/// </param>
public override void PrintContentFile(string fileName)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "PrintContentFile", fileName);
				m_objInnerService.PrintContentFile(fileName);
				m_objHelper.ReturnFunction(lCallIndex, "PrintContentFile", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method checks the contents of the medium.
		/// </summary>
		/// <param name="fileName">
		/// PrintContent file (string)
		/// </param>
		/// <param name="fromMarker">
		/// Starting point for Query (string)
		/// </param>
		/// <param name="toMarker">
		///	Ending point for Query (string)
		/// </param>
public override void QueryContent(string fileName, string fromMarker, string toMarker)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "QueryContent", fileName, fromMarker, toMarker);
				m_objInnerService.QueryContent(fileName, fromMarker, toMarker);
				m_objHelper.ReturnFunction(lCallIndex, "QueryContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method resumes PrintContent that was halted by the SuspendPrintContent method.
		/// </summary>
public override void ResumePrintContent()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ResumePrintContent", null);
				m_objInnerService.ResumePrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "ResumePrintContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method resumes QueryPrintContent that was halted by the SuspendQueryContent method.
		/// </summary>
public override void ResumeQueryContent()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ResumeQueryContent", null);
				m_objInnerService.ResumeQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "ResumeQueryContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method reads the current marker via a DataEvent.
		/// </summary>
		/// <param name="markerType">
		/// Type of the marker which will be read (MarkerType)
		/// </param>
		/// <returns>
		/// The current location of the recording medium
		/// </returns>
public override string RetrieveCurrentMarker(Microsoft.PointOfService.MarkerType markerType)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveCurrentMarker", markerType);
				string strRetrieveCurrentMarker = m_objInnerService.RetrieveCurrentMarker(markerType);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveCurrentMarker", true, strRetrieveCurrentMarker);

				return strRetrieveCurrentMarker;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method reads the number of days, month, and year of markers generation via a DataEvent.
		/// </summary>
		/// <param name="markerType">
		/// Type of the marker which will be read (MarkerType)
		/// </param>
		/// <param name="sessionNumber">
		/// Read the session number (int)
		/// </param>
		/// <param name="documentNumber">
		/// Read the document number (int)
		/// </param>
		/// <returns>
		/// Text format: hours: minutes: seconds: day: month: year
		/// </returns>
public override string RetrieveMarker(Microsoft.PointOfService.MarkerType markerType, int sessionNumber, int documentNumber)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarker", markerType, sessionNumber, documentNumber);
				string strRetrieveMarker = m_objInnerService.RetrieveMarker(markerType, sessionNumber, documentNumber);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarker", true, strRetrieveMarker);

				return strRetrieveMarker;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method returns sessions or document markers of the specified time via a DataEvent.
		/// </summary>
		/// <param name="markerType">
		/// Type of the marker which will be read (MarkerType)
		/// </param>
		/// <param name="dateTime">
		/// Search time (string)
		/// </param>
		/// <param name="markerNumber">
		/// MarkerNumber to read (string)
		/// </param>
		/// <returns>
		/// Skipped to the end point of marker
		/// </returns>
public override string RetrieveMarkerByDateTime(Microsoft.PointOfService.MarkerType markerType, string dateTime, string markerNumber)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarkerByDateTime", markerType, dateTime, markerNumber);
				string strRetrieveMarkerByDateTime = m_objInnerService.RetrieveMarkerByDateTime(markerType, dateTime, markerNumber);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarkerByDateTime", true, strRetrieveMarkerByDateTime);

				return strRetrieveMarkerByDateTime;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method reads the number of days, month, and year of the markers in the string that was passed.
		/// </summary>
		/// <param name="marker">
		/// The marker (string)
		/// </param>
		/// <returns>
		/// Text format: hours: minutes: seconds: day: month: year
		/// </returns>
public override string RetrieveMarkersDateTime(string marker)
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveMarkersDateTime", marker);
				string strRetrieveMarkersDateTime = m_objInnerService.RetrieveMarkersDateTime(marker);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveMarkersDateTime", true, strRetrieveMarkersDateTime);

				return strRetrieveMarkersDateTime;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		
		/// <summary>
		/// This method pauses PrintContent method.
		/// </summary>
public override void SuspendPrintContent()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "SuspendPrintContent", null);
				m_objInnerService.SuspendPrintContent();
				m_objHelper.ReturnFunction(lCallIndex, "SuspendPrintContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// This method pauses QueryPrintContent method.
		/// </summary>
public override void SuspendQueryContent()
		{
			long lCallIndex = GetCallIndex();
			
			try
			{
				m_objHelper.CallMethod(lCallIndex, "SuspendQueryContent", null);
				m_objInnerService.SuspendQueryContent();
				m_objHelper.ReturnFunction(lCallIndex, "SuspendQueryContent", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion
	}
}
