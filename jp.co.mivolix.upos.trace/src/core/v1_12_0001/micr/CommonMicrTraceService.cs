/*
 * Wraps another Microsoft.PointOfService.Micr instance held in m_objInnerService and forwards
 * every overridden property, method and event to it, with trace records written through a
 * CommonTraceServiceHelper around each forwarded call. A forwarded member takes a call number from
 * GetCallIndex, logs the call with its name and arguments, invokes the inner service, then logs
 * the return value or a no-value marker. If anything throws, it logs the exception and rethrows
 * the same exception object. Call numbers come from one static counter shared by every instance,
 * so log entries from several devices and threads can be paired by number. Open reads the trace
 * settings from configuration, hands device information to the helper and starts the trace, and
 * Close ends it after a successful inner Close. Events are relayed by one private handler per
 * event, which stays subscribed to the inner service while at least one outside subscriber exists.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.core.v1_12_0001;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.micr
{
	/// <summary>
	/// Abstract, so it is used through a derived type. Because it derives from the same Micr base
	/// as the object it wraps, callers can use it wherever the inner service itself would be used.
	/// </summary>
	public abstract class CommonMicrTraceService : Microsoft.PointOfService.Micr
	{
		#region Member

		/// <summary>
		/// The service every member forwards to. Nothing in this class assigns it, so it has to
		/// refer to the wrapped service before any property, method or event accessor below runs,
		/// because each of them dereferences it.
		/// </summary>
		protected Microsoft.PointOfService.Micr m_objInnerService;

		/// <summary>
		/// Created in the constructor and used by every member for trace output and for the
		/// trace-mode check in GetCallIndex.
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper;

		/// <summary>
		/// Fixed to "Micr" by the constructor and passed to InitializeDeviceInformation when Open
		/// runs.
		/// </summary>
		protected string m_strDeviceCategory;

		/// <summary>
		/// Nothing in this class assigns it. Whatever value it holds when Open runs goes to
		/// InitializeDeviceInformation along with the category and the logical name.
		/// </summary>
		protected string m_strDeviceName;


		/// <summary>
		/// Static, so one counter is shared by all instances of every type derived from this class.
		/// It starts at 0 and is only changed inside GetCallIndexCount, so the first traced call
		/// gets 1. The value 0 is thereby left for calls made while tracing is off.
		/// </summary>
		protected static long g_lCallIndex = 0;

		/// <summary>
		/// Guards g_lCallIndex. It is static as well, so every instance locks the same object.
		/// </summary>
		protected static object g_objCountLock = new object();

		#endregion Member

        #region Method

		/// <summary>
		/// The increment and the read both happen inside the lock. Reading after leaving the lock
		/// could return a value already advanced by another thread, so two calls could log the same
		/// number. For example, if two threads enter while the counter is 5, one receives 6 and the
		/// other 7, in whichever order they take the lock.
		/// </summary>
		protected static long GetCallIndexCount()
		{
			long lRetIndex;
			lock (g_objCountLock)
			{
				g_lCallIndex++;
				lRetIndex = g_lCallIndex;
			}
			return lRetIndex;
		}
        #endregion Method

		#region Constructor

		/// <summary>
		/// m_objHelper is created here, so it exists before Open or any traced member can use it.
		/// m_objInnerService is not set here.
		/// </summary>
		public CommonMicrTraceService()
		{
			m_objHelper = new CommonTraceServiceHelper();
			m_strDeviceCategory = "Micr";
		}

		/// <summary>
		/// Only drops the two references. It does not call Close or EndTrace, so a trace that is
		/// still open is not ended by finalization.
		/// </summary>
		~CommonMicrTraceService()
		{
			m_objInnerService = null;
			m_objHelper = null;

		}

		#endregion Constructor

		/// <summary>
		/// When the helper is not in trace mode, it returns 0 and leaves the shared counter
		/// untouched. The numbers therefore advance only for traced calls: three untraced calls
		/// followed by one traced call give 0, 0, 0 and then the next counter value.
		/// </summary>
		protected long GetCallIndex()
		{
			long lRetIndex = 0;

			if (m_objHelper.IsTraceMode()) 
			{
				lRetIndex = GetCallIndexCount();
			}
			return lRetIndex;
		}

		#region プロパティ

		#region Micr

	
		public override Boolean AutoDisable
		{
			get 
			{
				// The number is taken outside the try so that the catch block can log the
				// exception under the same number as the call record. Every forwarded member below
				// follows this order: call record, inner call, return record.
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "AutoDisable");
                    Boolean objRetVal = m_objInnerService.AutoDisable;
				    // true marks a value-returning call, and the value read from the inner service
				    // is logged before it is returned to the caller.
				    m_objHelper.ReturnFunction(lMethodIndex, "AutoDisable", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					// The exception is logged under this call's number, and then the same
					// exception object is thrown again, so callers see the inner service's
					// exception type and message.
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}

			set 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    // The new value is logged before it reaches the inner service. A value the
				    // inner service rejects still appears in the trace, followed by the exception
				    // record.
				    m_objHelper.CallSetProperty(lMethodIndex, "AutoDisable", value);
                    m_objInnerService.AutoDisable = value;
				    // false with null records that the setter returns nothing. The same pair is
				    // used by every void method below.
				    m_objHelper.ReturnFunction(lMethodIndex, "AutoDisable", false, null);
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		/// <summary>
		/// Only a getter is overridden, so the property stays read-only through this wrapper, as it
		/// is on the base type.
		/// </summary>
		public override String AccountNumber
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "AccountNumber");
                    String objRetVal = m_objInnerService.AccountNumber;
				    m_objHelper.ReturnFunction(lMethodIndex, "AccountNumber", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String Amount
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "Amount");
                    String objRetVal = m_objInnerService.Amount;
				    m_objHelper.ReturnFunction(lMethodIndex, "Amount", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String BankNumber
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "BankNumber");
                    String objRetVal = m_objInnerService.BankNumber;
				    m_objHelper.ReturnFunction(lMethodIndex, "BankNumber", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean CapValidationDevice
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "CapValidationDevice");
                    Boolean objRetVal = m_objInnerService.CapValidationDevice;
				    m_objHelper.ReturnFunction(lMethodIndex, "CapValidationDevice", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override CheckType CheckType
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "CheckType");
                    // The enum value is boxed to object for the log. The caller receives the
                    // unboxed value read from the inner service.
                    CheckType objRetVal = m_objInnerService.CheckType;
				    m_objHelper.ReturnFunction(lMethodIndex, "CheckType", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override CheckCountryCode CountryCode
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "CountryCode");
                    CheckCountryCode objRetVal = m_objInnerService.CountryCode;
				    m_objHelper.ReturnFunction(lMethodIndex, "CountryCode", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String Epc
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "Epc");
                    String objRetVal = m_objInnerService.Epc;
				    m_objHelper.ReturnFunction(lMethodIndex, "Epc", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String RawData
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "RawData");
                    String objRetVal = m_objInnerService.RawData;
				    m_objHelper.ReturnFunction(lMethodIndex, "RawData", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String SerialNumber
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "SerialNumber");
                    String objRetVal = m_objInnerService.SerialNumber;
				    m_objHelper.ReturnFunction(lMethodIndex, "SerialNumber", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String TransitNumber
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "TransitNumber");
                    String objRetVal = m_objInnerService.TransitNumber;
				    m_objHelper.ReturnFunction(lMethodIndex, "TransitNumber", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Int32 DataCount
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "DataCount");
                    // Read from the inner service on every access. Nothing is cached here, so two
                    // reads can differ if the inner service changes its count in between.
                    Int32 objRetVal = m_objInnerService.DataCount;
				    m_objHelper.ReturnFunction(lMethodIndex, "DataCount", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean DataEventEnabled
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "DataEventEnabled");
                    Boolean objRetVal = m_objInnerService.DataEventEnabled;
				    m_objHelper.ReturnFunction(lMethodIndex, "DataEventEnabled", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}

			set 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallSetProperty(lMethodIndex, "DataEventEnabled", value);
                    // Passed straight to the inner service. Any effect on event delivery happens
                    // there, and the relayed events reach this wrapper through the handlers at the
                    // end of the class.
                    m_objInnerService.DataEventEnabled = value;
				    m_objHelper.ReturnFunction(lMethodIndex, "DataEventEnabled", false, null);
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}

		#endregion Micr

		#region PosCommon


		public override PowerReporting CapPowerReporting
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "CapPowerReporting");
                    PowerReporting objRetVal = m_objInnerService.CapPowerReporting;
				    m_objHelper.ReturnFunction(lMethodIndex, "CapPowerReporting", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean CapStatisticsReporting
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "CapStatisticsReporting");
                    Boolean objRetVal = m_objInnerService.CapStatisticsReporting;
				    m_objHelper.ReturnFunction(lMethodIndex, "CapStatisticsReporting", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean CapUpdateStatistics
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "CapUpdateStatistics");
                    Boolean objRetVal = m_objInnerService.CapUpdateStatistics;
				    m_objHelper.ReturnFunction(lMethodIndex, "CapUpdateStatistics", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String CheckHealthText
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "CheckHealthText");
                    String objRetVal = m_objInnerService.CheckHealthText;
				    m_objHelper.ReturnFunction(lMethodIndex, "CheckHealthText", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean Claimed
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "Claimed");
                    Boolean objRetVal = m_objInnerService.Claimed;
				    m_objHelper.ReturnFunction(lMethodIndex, "Claimed", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String DeviceDescription
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "DeviceDescription");
                    String objRetVal = m_objInnerService.DeviceDescription;
				    m_objHelper.ReturnFunction(lMethodIndex, "DeviceDescription", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean DeviceEnabled
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "DeviceEnabled");
                    Boolean objRetVal = m_objInnerService.DeviceEnabled;
				    m_objHelper.ReturnFunction(lMethodIndex, "DeviceEnabled", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}

			set 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallSetProperty(lMethodIndex, "DeviceEnabled", value);
                    // Enable and disable requests go straight to the inner service. Any
                    // state-check exception it throws is logged and rethrown to the caller.
                    m_objInnerService.DeviceEnabled = value;
				    m_objHelper.ReturnFunction(lMethodIndex, "DeviceEnabled", false, null);
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String DeviceName
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "DeviceName");
                    String objRetVal = m_objInnerService.DeviceName;
				    m_objHelper.ReturnFunction(lMethodIndex, "DeviceName", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean FreezeEvents
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "FreezeEvents");
                    Boolean objRetVal = m_objInnerService.FreezeEvents;
				    m_objHelper.ReturnFunction(lMethodIndex, "FreezeEvents", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}

			set 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallSetProperty(lMethodIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
				    m_objHelper.ReturnFunction(lMethodIndex, "FreezeEvents", false, null);
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override PowerNotification PowerNotify
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "PowerNotify");
                    // PowerNotify is read and written through the inner service, so both accessors
                    // always reflect the inner service's own setting.
                    PowerNotification objRetVal = m_objInnerService.PowerNotify;
				    m_objHelper.ReturnFunction(lMethodIndex, "PowerNotify", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}

			set 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallSetProperty(lMethodIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
				    m_objHelper.ReturnFunction(lMethodIndex, "PowerNotify", false, null);
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override PowerState PowerState
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "PowerState");
                    PowerState objRetVal = m_objInnerService.PowerState;
				    m_objHelper.ReturnFunction(lMethodIndex, "PowerState", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override String ServiceObjectDescription
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "ServiceObjectDescription");
                    String objRetVal = m_objInnerService.ServiceObjectDescription;
				    m_objHelper.ReturnFunction(lMethodIndex, "ServiceObjectDescription", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Version ServiceObjectVersion
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "ServiceObjectVersion");
                    // The Version object from the inner service is logged and returned as it is.
                    // No new Version is built here.
                    Version objRetVal = m_objInnerService.ServiceObjectVersion;
				    m_objHelper.ReturnFunction(lMethodIndex, "ServiceObjectVersion", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override ControlState State
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
				    m_objHelper.CallGetProperty(lMethodIndex, "State");
                    ControlState objRetVal = m_objInnerService.State;
				    m_objHelper.ReturnFunction(lMethodIndex, "State", true, objRetVal);
				    return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		#endregion PosCommon
		#endregion プロパティ


		#region メソッド
		#region Micr

		public override void EndRemoval() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				// null stands for an empty argument list. Methods that take parameters pass an
				// object array instead.
				m_objHelper.CallMethod(lMethodIndex, "EndRemoval", null);

				m_objInnerService.EndRemoval();

				m_objHelper.ReturnFunction(lMethodIndex, "EndRemoval", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void EndInsertion() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "EndInsertion", null);

				m_objInnerService.EndInsertion();

				m_objHelper.ReturnFunction(lMethodIndex, "EndInsertion", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void BeginRemoval(Int32 timeout) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				// The timeout is boxed into a one-element array for the log only. The inner
				// service receives the original int.
				m_objHelper.CallMethod(lMethodIndex, "BeginRemoval", new object[] { timeout } );

				m_objInnerService.BeginRemoval(timeout);

				m_objHelper.ReturnFunction(lMethodIndex, "BeginRemoval", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void BeginInsertion(Int32 timeout) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "BeginInsertion", new object[] { timeout } );

				m_objInnerService.BeginInsertion(timeout);

				m_objHelper.ReturnFunction(lMethodIndex, "BeginInsertion", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void ClearInput() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "ClearInput", null);

				m_objInnerService.ClearInput();

				m_objHelper.ReturnFunction(lMethodIndex, "ClearInput", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void ClearInputProperties() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "ClearInputProperties", null);

				m_objInnerService.ClearInputProperties();

				m_objHelper.ReturnFunction(lMethodIndex, "ClearInputProperties", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}

		#endregion Micr

		#region PosCommon


		public override void UpdateStatistics(StatisticCategories statistics, object value) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				// Both arguments are logged in call order, with the category enum and the value
				// boxed as objects.
				m_objHelper.CallMethod(lMethodIndex, "UpdateStatistics", new object[] { statistics, value } );

				m_objInnerService.UpdateStatistics(statistics, value);

				m_objHelper.ReturnFunction(lMethodIndex, "UpdateStatistics", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void UpdateStatistics(Statistic[] statistics) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				// The whole array is wrapped as one element, so the log sees a single argument. A
				// null array becomes a one-element array holding null.
				m_objHelper.CallMethod(lMethodIndex, "UpdateStatistics", new object[] { statistics } );

				m_objInnerService.UpdateStatistics(statistics);

				m_objHelper.ReturnFunction(lMethodIndex, "UpdateStatistics", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void UpdateStatistic(String name, object value) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "UpdateStatistic", new object[] { name, value } );

				m_objInnerService.UpdateStatistic(name, value);

				m_objHelper.ReturnFunction(lMethodIndex, "UpdateStatistic", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override String RetrieveStatistic(String statistic) 
		{
			long lMethodIndex = this.GetCallIndex();
			String objRetVal;
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "RetrieveStatistic", new object[] { statistic } );

				// The result is captured first, so the return record shows exactly the string that
				// is handed back to the caller.
				objRetVal = m_objInnerService.RetrieveStatistic(statistic);

				m_objHelper.ReturnFunction(lMethodIndex, "RetrieveStatistic", true, objRetVal);

				return objRetVal;
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override String RetrieveStatistics(String[] statistics) 
		{
			long lMethodIndex = this.GetCallIndex();
			String objRetVal;
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "RetrieveStatistics", new object[] { statistics } );

				objRetVal = m_objInnerService.RetrieveStatistics(statistics);

				m_objHelper.ReturnFunction(lMethodIndex, "RetrieveStatistics", true, objRetVal);

				return objRetVal;
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override String RetrieveStatistics(StatisticCategories statistics) 
		{
			long lMethodIndex = this.GetCallIndex();
			String objRetVal;
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "RetrieveStatistics", new object[] { statistics } );

				objRetVal = m_objInnerService.RetrieveStatistics(statistics);

				m_objHelper.ReturnFunction(lMethodIndex, "RetrieveStatistics", true, objRetVal);

				return objRetVal;
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override String RetrieveStatistics() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "RetrieveStatistics", null);

				// Unlike the other overloads, this one declares the result inside the try. The
				// logging and return order is the same.
				String objRetVal = m_objInnerService.RetrieveStatistics();

				m_objHelper.ReturnFunction(lMethodIndex, "RetrieveStatistics", true, objRetVal);

				return objRetVal;
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void ResetStatistic(String statistic) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "ResetStatistic", new object[] { statistic } );

				m_objInnerService.ResetStatistic(statistic);

				m_objHelper.ReturnFunction(lMethodIndex, "ResetStatistic", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void ResetStatistics(String[] statistics) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "ResetStatistics", new object[] { statistics } );

				m_objInnerService.ResetStatistics(statistics);

				m_objHelper.ReturnFunction(lMethodIndex, "ResetStatistics", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void ResetStatistics(StatisticCategories statistics) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "ResetStatistics", new object[] { statistics } );

				m_objInnerService.ResetStatistics(statistics);

				m_objHelper.ReturnFunction(lMethodIndex, "ResetStatistics", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void ResetStatistics() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "ResetStatistics", null);

				m_objInnerService.ResetStatistics();

				m_objHelper.ReturnFunction(lMethodIndex, "ResetStatistics", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void Release() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "Release", null);

				// Release is logged and forwarded like any other call. It does not end the trace;
				// only Close and a failed Open do that.
				m_objInnerService.Release();

				m_objHelper.ReturnFunction(lMethodIndex, "Release", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override DirectIOData DirectIO(int command, int data, object obj) 
		{
			long lMethodIndex = this.GetCallIndex();
			DirectIOData objRetVal;
			try 
			{
				// command, data and obj are logged and then passed unchanged to the inner service.
				// The DirectIOData it returns is logged and returned as it is.
				m_objHelper.CallMethod(lMethodIndex, "DirectIO", new object[] { command, data, obj } );

				objRetVal = m_objInnerService.DirectIO(command, data, obj);

				m_objHelper.ReturnFunction(lMethodIndex, "DirectIO", true, objRetVal);

				return objRetVal;
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void Open() 
		{
			// The three trace settings are read before anything else, because the trace has to be
			// configured before the Open call itself can be numbered and logged.
			string sTraceFile = this.GetConfigurationProperty("mivolix.trace.file");
			string sSize = this.GetConfigurationProperty("mivolix.trace.max.size");
			string sTrace = this.GetConfigurationProperty("mivolix.tracing");
			int iSize = 0;
			bool bTrace = false;

			// All three settings must be present. If any is null, tracing stays off with a size of
			// 0.
			if ((sTraceFile != null) && (sSize != null) && (sTrace != null))
			{
				try
				{
					// The configured size is read in units of 1024. A setting of "100" gives
					// 102400. A non-numeric setting throws here and lands in the catch below.
					iSize = Convert.ToInt32(sSize) * 1024;
					// Convert.ToBoolean accepts "True" or "False" in any letter case. Any other
					// text throws a FormatException, which the catch turns into tracing off.
					bTrace = Convert.ToBoolean(sTrace);
				}
				catch (Exception)
				{
					//数値変換失敗、論理値変換失敗の場合はトレース出力しない
					bTrace = false;
				}
			}

			String sLogicalName = null;
			// May be null if the configuration has no LogicalName. It is passed on as it is.
			sLogicalName = this.GetConfigurationProperty("LogicalName");

			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, sLogicalName);
			// Called even when bTrace is false, so the helper always receives the file name and
			// the size it should use.
			m_objHelper.StartTrace(bTrace, sTraceFile, iSize);

			// GetCallIndex depends on the helper's trace mode, so the number is taken only after
			// StartTrace has been given bTrace. Taking it earlier would number the Open call by
			// the previous trace state.
			long lMethodIndex = this.GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lMethodIndex, "Open", null);

				m_objInnerService.Open();

				m_objHelper.ReturnFunction(lMethodIndex, "Open", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				// On failure, the exception is written first and the trace is ended afterwards, so
				// the failed Open is the last record before the trace stops.
				m_objHelper.EndTrace();
				throw e;
			}
		}



		public override void Close() 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "Close", null);

				m_objInnerService.Close();

				m_objHelper.ReturnFunction(lMethodIndex, "Close", false, null);
				// The trace is ended only after the inner Close succeeds and its return is logged.
				// If Close throws, the exception is logged and the trace stays active.
				m_objHelper.EndTrace();
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void Claim(int timeout) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "Claim", new object[] { timeout } );

				// The timeout is forwarded unchanged. Any failure to claim from the inner service
				// is logged and rethrown like any other exception.
				m_objInnerService.Claim(timeout);

				m_objHelper.ReturnFunction(lMethodIndex, "Claim", false, null);
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override String CheckHealth(HealthCheckLevel level) 
		{
			long lMethodIndex = this.GetCallIndex();
			String objRetVal;
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "CheckHealth", new object[] { level } );

				// The level enum is logged as an argument, and the health text from the inner
				// service is logged as the return value.
				objRetVal = m_objInnerService.CheckHealth(level);

				m_objHelper.ReturnFunction(lMethodIndex, "CheckHealth", true, objRetVal);

				return objRetVal;
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override Boolean CapCompareFirmwareVersion
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
					m_objHelper.CallGetProperty(lMethodIndex, "CapCompareFirmwareVersion");

					Boolean objRetVal = m_objInnerService.CapCompareFirmwareVersion;

					// Unlike the other Boolean getters, this one logs the value's string form,
					// "True" or "False", rather than the boxed Boolean. The caller still gets the
					// Boolean.
					string sReturnObject = objRetVal.ToString();
					m_objHelper.ReturnFunction(lMethodIndex, "CapCompareFirmwareVersion", true, sReturnObject);
					return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override Boolean CapUpdateFirmware
		{
			get 
			{
				long lMethodIndex = this.GetCallIndex();
				try 
				{
					m_objHelper.CallGetProperty(lMethodIndex, "CapUpdateFirmware");

					Boolean objRetVal = m_objInnerService.CapUpdateFirmware;

					string sReturnObject = objRetVal.ToString();
					m_objHelper.ReturnFunction(lMethodIndex, "CapUpdateFirmware", true, sReturnObject);
					return objRetVal;
				}
				catch(Exception e) 
				{
					m_objHelper.ThrowException(lMethodIndex, e);
					throw e;
				}
			}
		}


		public override CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName) 
		{
			long lMethodIndex = this.GetCallIndex();
			CompareFirmwareResult objRetVal;
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "CompareFirmwareVersion", new object[] { firmwareFileName } );

				objRetVal = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

				// Completion is recorded through CallEndMethod with the file name and the result,
				// rather than through ReturnFunction. The log entry therefore pairs the argument
				// with its outcome.
				m_objHelper.CallEndMethod(lMethodIndex, "CompareFirmwareVersion", new object[] { firmwareFileName, objRetVal } );

				return objRetVal;
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}


		public override void UpdateFirmware(String firmwareFileName) 
		{
			long lMethodIndex = this.GetCallIndex();
			try 
			{
				m_objHelper.CallMethod(lMethodIndex, "UpdateFirmware", new object[] { firmwareFileName } );

				m_objInnerService.UpdateFirmware(firmwareFileName);

				// Completion is logged through CallEndMethod with the file name again. It is
				// written only if the inner UpdateFirmware returns without throwing.
				m_objHelper.CallEndMethod(lMethodIndex, "UpdateFirmware", new object[] { firmwareFileName } );
			}
			catch(Exception e) 
			{
				m_objHelper.ThrowException(lMethodIndex, e);
				throw e;
			}
		}

		#endregion PosCommon
		#endregion メソッド


		#region イベント
		#region Micr
	

		public override event Microsoft.PointOfService.DataEventHandler DataEvent 
		{
			add
			{
				// The forwarding handler is attached to the inner service only when the first
				// outside subscriber arrives. Later subscribers are added to TraceDataEvent alone,
				// so the inner service holds at most one handler from this wrapper.
				if (TraceDataEvent == null)
				{
					m_objInnerService.DataEvent += new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
				}
				TraceDataEvent += value;
			}
			remove
			{
				// The subscriber is removed first; the inner handler is detached only once none
				// remain. The new delegate compares equal to the attached one because it has the
				// same target and method. For example, after two adds and one remove the handler
				// stays attached, and the second remove detaches it.
				TraceDataEvent -= value;
				if (TraceDataEvent == null)
				{
					m_objInnerService.DataEvent -= new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
				}
			}
		}

		/// <summary>
		/// Holds the outside subscribers. Tracing is inserted between the inner service's event and
		/// these handlers.
		/// </summary>
		private event Microsoft.PointOfService.DataEventHandler TraceDataEvent;

		/// <summary>
		/// Runs on whatever thread the inner service raises DataEvent on. It takes its own call
		/// number, so the event's begin and end records pair by number.
		/// </summary>
		private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
		{
			long lMethodIndex = this.GetCallIndex();
			try
			{
				m_objHelper.FireEvent(lMethodIndex, "DataEvent", e);
				if (TraceDataEvent != null)
				{
					// sender is forwarded unchanged, so subscribers receive whatever object the
					// inner service raised the event with, not this wrapper.
					TraceDataEvent(sender, e);
				}
				// Logged only after every subscriber has returned. If a subscriber throws, no end
				// record is written and the exception record takes its place.
				m_objHelper.EndEvent(lMethodIndex, "DataEvent", e);
			}
			catch (Exception te)
			{
				m_objHelper.ThrowException(lMethodIndex, te);
				// The exception is logged and then rethrown into the inner service's event-raising
				// code. How it is handled from there is up to the inner service.
				throw te;
			}
		}

		#endregion Micr

		#region PosCommon
	

		public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent 
		{
			add
			{
				if (TraceErrorEvent == null)
				{
					// Same first-subscriber rule as DataEvent. The inner ErrorEvent gets the relay
					// handler once, however many subscribers are added here.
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

		private event Microsoft.PointOfService.DeviceErrorEventHandler TraceErrorEvent;

		private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
		{
			long lMethodIndex = this.GetCallIndex();
			try
			{
				// The error arguments are logged before the subscribers run, so the logged state
				// is what the inner service reported, before any handler can change it.
				m_objHelper.FireEvent(lMethodIndex, "ErrorEvent", e);
				if (TraceErrorEvent != null)
				{
					TraceErrorEvent(sender, e);
				}
				m_objHelper.EndEvent(lMethodIndex, "ErrorEvent", e);
			}
			catch (Exception te)
			{
				m_objHelper.ThrowException(lMethodIndex, te);
				throw te;
			}
		}
	

		public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent 
		{
			add
			{
				if (TraceDirectIOEvent == null)
				{
					// The relay is attached once on the first subscriber and detached in the
					// remove accessor when the last subscriber leaves.
					m_objInnerService.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				TraceDirectIOEvent += value;
			}
			remove
			{
				TraceDirectIOEvent -= value;
				if (TraceDirectIOEvent == null)
				{
					m_objInnerService.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}

		private event Microsoft.PointOfService.DirectIOEventHandler TraceDirectIOEvent;

		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
		{
			long lMethodIndex = this.GetCallIndex();
			try
			{
				// The DirectIOEventArgs are logged before and after the subscribers run, so any
				// change a handler makes to them shows up in the end record.
				m_objHelper.FireEvent(lMethodIndex, "DirectIOEvent", e);
				if (TraceDirectIOEvent != null)
				{
					TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent(lMethodIndex, "DirectIOEvent", e);
			}
			catch (Exception te)
			{
				m_objHelper.ThrowException(lMethodIndex, te);
				throw te;
			}
		}
	

		public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent 
		{
			add
			{
				if (TraceStatusUpdateEvent == null)
				{
					// The relay follows the same attach-on-first and detach-on-last rule as the
					// other events.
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

		private event Microsoft.PointOfService.StatusUpdateEventHandler TraceStatusUpdateEvent;

		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
		{
			long lMethodIndex = this.GetCallIndex();
			try
			{
				// The status update is written to the trace before delivery, then passed to the
				// subscribers with its original sender, and closed by EndEvent under the same
				// number.
				m_objHelper.FireEvent(lMethodIndex, "StatusUpdateEvent", e);
				if (TraceStatusUpdateEvent != null)
				{
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(lMethodIndex, "StatusUpdateEvent", e);
			}
			catch (Exception te)
			{
				m_objHelper.ThrowException(lMethodIndex, te);
				throw te;
			}
		}

		#endregion PosCommon
		#endregion イベント
	}
}
