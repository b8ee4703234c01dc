using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.core.v1_14_0001m;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.micr {
	public abstract class CommonMicrTraceService : Micr {
		/// <summary>Inner device object</summary>
		protected Micr m_objInnerService;

		/// <summary>Helper object for tracing</summary>
		protected CommonTraceServiceHelper m_objHelper;

		/// <summary>This property shows category of device</summary>
		protected string m_strDeviceCategory;

		/// <summary>This property shows name of device</summary>
		protected string m_strDeviceName;

		#region count up and index of number of times of calls
		/// <summary>Number of times of function calls</summary>
		protected static long g_lCallIndex = 0;

		/// <summary>Lock object when counting</summary>
		protected static object g_objCountLock = new object();

		/// <summary>Increment index and get number of times of function calls</summary>
		protected static long GetCallIndexCount() {
			long lIndex = 0;
			lock (g_objCountLock) {
				g_lCallIndex ++;
				lIndex = g_lCallIndex;
			}
			return lIndex;
		}
		#endregion

		#region constructor and destructor

		/// <summary>Constructor of service object</summary>
		public CommonMicrTraceService() : base() {
			m_objHelper = new CommonTraceServiceHelper();

			m_strDeviceCategory = "Micr";
		}

		/// <summary>Destructor of service object</summary>
		~CommonMicrTraceService() {
			// Release device object
			m_objInnerService = null;
			m_objHelper = null;
		}
		#endregion

		#region utility methods
		/// <summary>Get number of times of function calls</summary>
		protected long GetCallIndex() {
			long lIndex = 0;

			if (m_objHelper.IsTraceMode()) {
				lIndex = GetCallIndexCount();
			}
			return lIndex;
		}
		#endregion

		#region public properties
		#region override properties
		/// <summary>Get or set the AutoDisable property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.AutoDisable</exception>
		public override bool AutoDisable {
			get {
				bool boolAutoDisable = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "AutoDisable");

					// Method execution
					boolAutoDisable = m_objInnerService.AutoDisable;

					// Record return value of function / on method call completion logging
					m_objHelper.ReturnFunction(lIndex, "AutoDisable", true, boolAutoDisable);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolAutoDisable;
			}
			set {
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallSetProperty(lIndex, "AutoDisable", value);

					// Method execution
					m_objInnerService.AutoDisable = value;

					// Record method end logging
					m_objHelper.ReturnFunction(lIndex, "AutoDisable", false, null);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}
			}
		}

		/// <summary>Get the AccountNumber property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.AccountNumber</exception>
		public override string AccountNumber {
			get {
				string strAccountNumber = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "AccountNumber");

					// Method execution
					strAccountNumber = m_objInnerService.AccountNumber;

					// Record method return value logging
					// scrambling
					m_objHelper.ReturnFunction(lIndex, "AccountNumber", true, Scramble(strAccountNumber.ToCharArray()));

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return strAccountNumber;
			}
		}

		/// <summary>Get the Amount property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.Amount</exception>
		public override string Amount {
			get {
				string strAmount = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "Amount");

					// Method execution
					strAmount = m_objInnerService.Amount;

					// Record method return value logging
					// scrambling
					m_objHelper.ReturnFunction(lIndex, "Amount", true, Scramble(strAmount.ToCharArray()));

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return strAmount;
			}
		}

		/// <summary>Get the BankNumber property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.BankNumber</exception>
		public override string BankNumber {
			get {
				string strBankNumber = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "BankNumber");

					// Method execution
					strBankNumber = m_objInnerService.BankNumber;

					// Record method return value logging
					// scrambling
					m_objHelper.ReturnFunction(lIndex, "BankNumber", true, Scramble(strBankNumber.ToCharArray()));

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return strBankNumber;
			}
		}

		/// <summary>Get the CapValidationDevice property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CapValidationDevice</exception>
		public override bool CapValidationDevice {
			get {
				bool boolCapValidationDevice = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CapValidationDevice");

					// Method execution
					boolCapValidationDevice = m_objInnerService.CapValidationDevice;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "CapValidationDevice", true, boolCapValidationDevice);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return boolCapValidationDevice;
			}
		}

		/// <summary>Get the CheckType property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CheckType</exception>
		public override CheckType CheckType {
			get {
				CheckType streamCheckType = CheckType.Unknown;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CheckType");

					// Method execution
					streamCheckType = m_objInnerService.CheckType;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "CheckType", true, streamCheckType);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return streamCheckType;
			}
		}

		/// <summary>Get the CountryCode property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CountryCode</exception>
		public override CheckCountryCode CountryCode {
			get {
				CheckCountryCode streamCountryCode = CheckCountryCode.None;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CountryCode");

					// Method execution
					streamCountryCode = m_objInnerService.CountryCode;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "CountryCode", true, streamCountryCode);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return streamCountryCode;
			}
		}

		/// <summary>Get the Epc property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.Epc</exception>
		public override string Epc {
			get {
				string strEpc = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "Epc");

					// Method execution
					strEpc = m_objInnerService.Epc;

					// Record method return value logging
					// scrambling
					m_objHelper.ReturnFunction(lIndex, "Epc", true, Scramble(strEpc.ToCharArray()));

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return strEpc;
			}
		}

		/// <summary>Get the RawData property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.RawData</exception>
		public override string RawData {
			get {
				string strRawData = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "RawData");

					// Method execution
					strRawData = m_objInnerService.RawData;

					// Record method return value logging
					// scrambling
					m_objHelper.ReturnFunction(lIndex, "RawData", true, Scramble(strRawData.ToCharArray()));

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return strRawData;
			}
		}

		/// <summary>Get the SerialNumber property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.SerialNumber</exception>
		public override string SerialNumber {
			get {
				string strSerialNumber = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "SerialNumber");

					// Method execution
					strSerialNumber = m_objInnerService.SerialNumber;

					// Record method return value logging
					// scrambling
					m_objHelper.ReturnFunction(lIndex, "SerialNumber", true, Scramble(strSerialNumber.ToCharArray()));

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return strSerialNumber;
			}
		}

		/// <summary>Get the TransitNumber property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.TransitNumber</exception>
		public override string TransitNumber {
			get {
				string strTransitNumber = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "TransitNumber");

					// Method execution
					strTransitNumber = m_objInnerService.TransitNumber;

					// Record method return value logging
					// scrambling
					m_objHelper.ReturnFunction(lIndex, "TransitNumber", true, Scramble(strTransitNumber.ToCharArray()));

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return strTransitNumber;
			}
		}

		/// <summary>Get the DataCount property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.DataCount</exception>
		public override int DataCount {
			get {
				int iDataCount = 0;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "DataCount");

					// Method execution
					iDataCount = m_objInnerService.DataCount;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "DataCount", true, iDataCount);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return iDataCount;
			}
		}

		/// <summary>Get or set the DataEventEnabled property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.DataEventEnabled</exception>
		public override bool DataEventEnabled {
			get {
				bool boolDataEventEnabled = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "DataEventEnabled");

					// Method execution
					boolDataEventEnabled = m_objInnerService.DataEventEnabled;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", true, boolDataEventEnabled);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolDataEventEnabled;
			}
			set {
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallSetProperty(lIndex, "DataEventEnabled", value);

					// Method execution
					m_objInnerService.DataEventEnabled = value;

					// Record method end logging
					m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", false, null);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}
			}
		}

		/// <summary>Get the CapPowerReporting property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CapPowerReporting</exception>
		public override Microsoft.PointOfService.PowerReporting CapPowerReporting {
			get {
				PowerReporting intCapPowerReporting = PowerReporting.None;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");

					// Method execution
					intCapPowerReporting = m_objInnerService.CapPowerReporting;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, intCapPowerReporting);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return intCapPowerReporting;
			}
		}

		/// <summary>Get the CapStatisticsReporting property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CapStatisticsReporting</exception>
		public override bool CapStatisticsReporting {
			get {
				bool boolCapStatisticsReporting = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");

					// Method execution
					boolCapStatisticsReporting = m_objInnerService.CapStatisticsReporting;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, boolCapStatisticsReporting);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolCapStatisticsReporting;
			}
		}

		/// <summary>Get the CapUpdateStatistics property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CapUpdateStatistics</exception>
		public override bool CapUpdateStatistics {
			get {
				bool boolCapUpdateStatistics = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");

					// Method execution
					boolCapUpdateStatistics = m_objInnerService.CapUpdateStatistics;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, boolCapUpdateStatistics);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolCapUpdateStatistics;
			}
		}

		/// <summary>Get the CheckHealthText property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CheckHealthText</exception>
		public override string CheckHealthText {
			get {
				string strCheckHealthText = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CheckHealthText");

					// Method execution
					strCheckHealthText = m_objInnerService.CheckHealthText;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, strCheckHealthText);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return strCheckHealthText;
			}
		}

		/// <summary>Get the Claimed property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.Claimed</exception>
		public override bool Claimed {
			get {
				bool boolClaimed = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "Claimed");

					// Method execution
					boolClaimed = m_objInnerService.Claimed;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "Claimed", true, boolClaimed);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolClaimed;
			}
		}

		/// <summary>Get the DeviceDescription property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.DeviceDescription</exception>
		public override string DeviceDescription {
			get {
				string strDeviceDescription = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "DeviceDescription");

					// Method execution
					strDeviceDescription = m_objInnerService.DeviceDescription;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, strDeviceDescription);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return strDeviceDescription;
			}
		}

		/// <summary>Get or set the DeviceEnabled property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.DeviceEnabled</exception>
		public override bool DeviceEnabled {
			get {
				bool boolDeviceEnabled = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");

					// Method execution
					boolDeviceEnabled = m_objInnerService.DeviceEnabled;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, boolDeviceEnabled);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolDeviceEnabled;
			}
			set {
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);

					// Method execution
					m_objInnerService.DeviceEnabled = value;

					// Record method end logging
					m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}
			}
		}

		/// <summary>Get the DeviceName property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.DeviceName</exception>
		public override string DeviceName {
			get {
				string strDeviceName = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "DeviceName");

					// Method execution
					strDeviceName = m_objInnerService.DeviceName;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "DeviceName", true, strDeviceName);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return strDeviceName;
			}
		}

		/// <summary>Get or set the FreezeEvents property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.FreezeEvents</exception>
		public override bool FreezeEvents {
			get {
				bool boolFreezeEvents = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "FreezeEvents");

					// Method execution
					boolFreezeEvents = m_objInnerService.FreezeEvents;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, boolFreezeEvents);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolFreezeEvents;
			}
			set {
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);

					// Method execution
					m_objInnerService.FreezeEvents = value;

					// Record method end logging
					m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}
			}
		}

		/// <summary>Get or set the PowerNotify property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.PowerNotify</exception>
		public override Microsoft.PointOfService.PowerNotification PowerNotify {
			get {
				PowerNotification intPowerNotify = PowerNotification.Disabled;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "PowerNotify");

					// Method execution
					intPowerNotify = m_objInnerService.PowerNotify;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, intPowerNotify);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return intPowerNotify;
			}
			set {
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);

					// Method execution
					m_objInnerService.PowerNotify = value;

					// Record method end logging
					m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}
			}
		}

		/// <summary>Get the PowerState property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.PowerState</exception>
		public override Microsoft.PointOfService.PowerState PowerState {
			get {
				PowerState intPowerState = PowerState.Unknown;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "PowerState");

					// Method execution
					intPowerState = m_objInnerService.PowerState;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "PowerState", true, intPowerState);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return intPowerState;
			}
		}

		/// <summary>Get the ServiceObjectDescription property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ServiceObjectDescription</exception>
		public override string ServiceObjectDescription {
			get {
				string strServiceObjectDescription = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");

					// Method execution
					strServiceObjectDescription = m_objInnerService.ServiceObjectDescription;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, strServiceObjectDescription);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return strServiceObjectDescription;
			}
		}

		/// <summary>Get the ServiceObjectVersion property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ServiceObjectVersion</exception>
		public override Version ServiceObjectVersion {
			get {
				Version objServiceObjectVersion = null;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");

					// Method execution
					objServiceObjectVersion = m_objInnerService.ServiceObjectVersion;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, objServiceObjectVersion);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return objServiceObjectVersion;
			}
		}

		/// <summary>Get the State property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.State</exception>
		public override Microsoft.PointOfService.ControlState State {
			get {
				ControlState intControlState = ControlState.Closed;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "State");

					// Method execution
					intControlState = m_objInnerService.State;

					// Record method return value logging
					m_objHelper.ReturnFunction(lIndex, "State", true, intControlState);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;

				}

				return intControlState;
			}
		}

		/// <summary>Get the CapCompareFirmwareVersion property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CapCompareFirmwareVersion</exception>
		public override bool CapCompareFirmwareVersion {
			get {
				bool boolCapCompareFirmwareVersion = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");

					// Method execution
					boolCapCompareFirmwareVersion = m_objInnerService.CapCompareFirmwareVersion;

					// Record method return value logging
					string strCapCompareFirmwareVersion = boolCapCompareFirmwareVersion.ToString();
					m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strCapCompareFirmwareVersion);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolCapCompareFirmwareVersion;
			}
		}

		/// <summary>Get the CapUpdateFirmware property value</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CapUpdateFirmware</exception>
		public override bool CapUpdateFirmware {
			get {
				bool boolCapUpdateFirmware = false;
				long lIndex = GetCallIndex();

				try {
					// Record function start logging
					m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");

					// Method execution
					boolCapUpdateFirmware = m_objInnerService.CapUpdateFirmware;

					// Record method return value logging
					string strCapUpdateFirmware = boolCapUpdateFirmware.ToString();
					m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strCapUpdateFirmware);

				} catch (Exception excep) {
					// Record exception event logging
					m_objHelper.ThrowException(lIndex, excep);

					throw excep;
				}

				return boolCapUpdateFirmware;
			}
		}
		#endregion
		#endregion

		#region public methods
		#region override methods
		/// <summary>Call the EndRemoval method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.EndRemoval</exception>
		public override void EndRemoval() {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "EndRemoval", null);

				// Method execution
				m_objInnerService.EndRemoval();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "EndRemoval", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the EndInsertion method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.EndInsertion</exception>
		public override void EndInsertion() {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "EndInsertion", null);

				// Method execution
				m_objInnerService.EndInsertion();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "EndInsertion", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the BeginRemoval method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.BeginRemoval</exception>
		public override void BeginRemoval(int timeout) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "BeginRemoval", timeout);

				// Method execution
				m_objInnerService.BeginRemoval(timeout);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "BeginRemoval", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the BeginInsertion method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.BeginInsertion</exception>
		public override void BeginInsertion(int timeout) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "BeginInsertion", timeout);

				// Method execution
				m_objInnerService.BeginInsertion(timeout);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "BeginInsertion", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;

			}
		}

		/// <summary>Call the ClearInput method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ClearInput</exception>
		public override void ClearInput() {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "ClearInput", null);

				// Method execution
				m_objInnerService.ClearInput();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "ClearInput", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;

			}
		}

		/// <summary>Call the ClearInputProperties method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ClearInputProperties</exception>
		public override void ClearInputProperties() {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "ClearInputProperties", null);

				// Method execution
				m_objInnerService.ClearInputProperties();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "ClearInputProperties", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;

			}
		}

		/// <summary>Call the UpdateStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.UpdateStatistics</exception>
		public override void UpdateStatistics(StatisticCategories statistics, object value) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "UpdateStatistics", statistics, value);

				// Method execution
				m_objInnerService.UpdateStatistics(statistics, value);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the UpdateStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.UpdateStatistics</exception>
		public override void UpdateStatistics(Statistic[] statistics) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[] { statistics });

				// Method execution
				m_objInnerService.UpdateStatistics(statistics);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the UpdateStatistic method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.UpdateStatistic</exception>
		public override void UpdateStatistic(string name, object value) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "UpdateStatistic", name, value);

				// Method execution
				m_objInnerService.UpdateStatistic(name, value);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the RetrieveStatistic method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.RetrieveStatistic</exception>
		public override string RetrieveStatistic(string statistic) {
			long lIndex = GetCallIndex();
			string strRetrieveStatistic = null;

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "RetrieveStatistic", statistic);

				// Method execution
				strRetrieveStatistic = m_objInnerService.RetrieveStatistic(statistic);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, strRetrieveStatistic);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

			return strRetrieveStatistic;
		}

		/// <summary>Call the RetrieveStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.RetrieveStatistics</exception>
		public override string RetrieveStatistics(string[] statistics) {
			long lIndex = GetCallIndex();
			string strRetrieveStatistics = null;

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[] { statistics });

				// Method execution
				strRetrieveStatistics = m_objInnerService.RetrieveStatistics(statistics);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strRetrieveStatistics);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

			return strRetrieveStatistics;
		}

		/// <summary>Call the RetrieveStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.RetrieveStatistics</exception>
		public override string RetrieveStatistics(StatisticCategories statistics) {
			long lIndex = GetCallIndex();
			string strRetrieveStatistics = null;

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "RetrieveStatistics", statistics);

				// Method execution
				strRetrieveStatistics = m_objInnerService.RetrieveStatistics(statistics);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strRetrieveStatistics);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

			return strRetrieveStatistics;
		}

		/// <summary>Call the RetrieveStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.RetrieveStatistics</exception>
		public override string RetrieveStatistics() {
			long lIndex = GetCallIndex();
			string strRetrieveStatistics = null;

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);

				// Method execution
				strRetrieveStatistics = m_objInnerService.RetrieveStatistics();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strRetrieveStatistics);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

			return strRetrieveStatistics;
		}

		/// <summary>Call the ResetStatistic method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ResetStatistic</exception>
		public override void ResetStatistic(string statistic) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "ResetStatistic", statistic);

				// Method execution
				m_objInnerService.ResetStatistic(statistic);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the ResetStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ResetStatistics</exception>
		public override void ResetStatistics(string[] statistics) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[] { statistics });

				// Method execution
				m_objInnerService.ResetStatistics(statistics);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the ResetStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ResetStatistics</exception>
		public override void ResetStatistics(StatisticCategories statistics) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "ResetStatistics", statistics);

				// Method execution
				m_objInnerService.ResetStatistics(statistics);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the ResetStatistics method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.ResetStatistics</exception>
		public override void ResetStatistics() {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "ResetStatistics", null);

				// Method execution
				m_objInnerService.ResetStatistics();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the Release method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.Release</exception>
		public override void Release() {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "Release", null);

				// Method execution
				m_objInnerService.Release();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "Release", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the DirectIO method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.DirectIO</exception>
		public override DirectIOData DirectIO(int command, int data, object obj) {
			long lIndex = GetCallIndex();
			DirectIOData objDirectIOData = new DirectIOData();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "DirectIO", command, data, obj);

				// Method execution
				objDirectIOData = m_objInnerService.DirectIO(command, data, obj);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "DirectIO", true, objDirectIOData);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

			return objDirectIOData;
		}
		#endregion

		#region default methods
		/// <summary>Call the Open method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.Open</exception>
		public override void Open() {
			// Obtain configuration property about tracing
			string strFileName = base.GetConfigurationProperty("mivolix.trace.file");
			string strMaxSize = base.GetConfigurationProperty("mivolix.trace.max.size");
			string strTracingMode = base.GetConfigurationProperty("mivolix.tracing");

			// The trace can be executed only if all setting values are obtained appropriately
			int iMaxSize = 0;
			bool boolTracingMode = false;
			if (strFileName != null && strMaxSize != null && strTracingMode != null) {
				try {
					iMaxSize = int.Parse(strMaxSize) * 1024;
					boolTracingMode = bool.Parse(strTracingMode);
				} catch (Exception) {
					boolTracingMode = false;
				}
			}

			// Obtain device information
			string strLogicalName = null;
			strLogicalName = base.GetConfigurationProperty("LogicalName");

			// Make settings whether to start tracing
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);
			m_objHelper.StartTrace(boolTracingMode, strFileName, iMaxSize);

			// Record start event logging
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "Open", null);

				// Method execution
				m_objInnerService.Open();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "Open", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				// Finish tracing
				m_objHelper.EndTrace();

				throw excep;
			}
		}

		/// <summary>Call the Close method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.Close</exception>
		public override void Close() {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "Close", null);

				// Method execution
				m_objInnerService.Close();

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "Close", false, null);

				// Finish tracing
				m_objHelper.EndTrace();

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the Claim method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.Claim</exception>
		public override void Claim(int timeout) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "Claim", timeout);

				// Method execution
				m_objInnerService.Claim(timeout);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "Claim", false, null);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}

		/// <summary>Call the CheckHealth method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CheckHealth</exception>
		public override string CheckHealth(HealthCheckLevel level) {
			long lIndex = GetCallIndex();
			string strCheckHealth = null;

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "CheckHealth", level);

				// Method execution
				strCheckHealth = m_objInnerService.CheckHealth(level);

				// Record method return value logging
				m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, strCheckHealth);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

			return strCheckHealth;
		}

		/// <summary>Call the CompareFirmwareVersion method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.CompareFirmwareVersion</exception>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName) {
			long lIndex = GetCallIndex();
			CompareFirmwareResult objCompareFirmwareResult;

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", firmwareFileName);

				// Method execution
				objCompareFirmwareResult = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

				// Record method end logging
				m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", new object[] { firmwareFileName, objCompareFirmwareResult });

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

			return objCompareFirmwareResult;
		}

		/// <summary>Call the UpdateFirmware method of the actual device service</summary>
		/// <exception cref="PosControlException">See Microsoft.PointOfService.Micr.UpdateFirmware</exception>
		public override void UpdateFirmware(string firmwareFileName) {
			long lIndex = GetCallIndex();

			try {
				// Record method start logging
				m_objHelper.CallMethod(lIndex, "UpdateFirmware", firmwareFileName);

				// Method execution
				m_objInnerService.UpdateFirmware(firmwareFileName);

				// Record method end logging
				m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", new object[] { firmwareFileName });

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}
		}
		#endregion
		#endregion

		#region event definition
		/// <summary>Actual service object event property</summary>
		public override event DataEventHandler DataEvent {
			add {
				if (TraceDataEvent == null) {
					m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
				}
				TraceDataEvent += value;
			}
			remove {
				TraceDataEvent -= value;
				if (TraceDataEvent == null) {
					m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
				}
			}
		}

		/// <summary>Property for event of the actual device service</summary>
		private event DataEventHandler TraceDataEvent;

		/// <summary>Call of DataEvent method of the actual device service</summary>
		private void m_objInnerService_DataEvent(object sender, DataEventArgs e) {
			long lIndex = GetCallIndex();

			try {
				// Record event start logging
				m_objHelper.FireEvent(lIndex, "DataEvent", e);

				// Execution of event method
				if (TraceDataEvent != null) {
					TraceDataEvent(sender, e);
				}

				// Record event end logging
				m_objHelper.EndEvent(lIndex, "DataEvent", e);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

		}

		/// <summary>Service object actual event property</summary>
		public override event DeviceErrorEventHandler ErrorEvent {
			add {
				if (TraceErrorEvent == null) {
					m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
				TraceErrorEvent += value;
			}
			remove {
				TraceErrorEvent -= value;
				if (TraceErrorEvent == null) {
					m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
			}
		}

		/// <summary>Property for event of the actual device service</summary>
		private event DeviceErrorEventHandler TraceErrorEvent;

		/// <summary>Call of ErrorEvent method of the actual device service</summary>
		private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e) {
			long lIndex = GetCallIndex();

			try {
				// Record event start logging
				m_objHelper.FireEvent(lIndex, "ErrorEvent", e);

				// Execution of event method
				if (TraceErrorEvent != null) {
					TraceErrorEvent(sender, e);
				}

				// Record event end logging
				m_objHelper.EndEvent(lIndex, "ErrorEvent", e);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

		}

		/// <summary>Actual service object event property</summary>
		public override event DirectIOEventHandler DirectIOEvent {
			add {
				if (TraceDirectIOEvent == null) {
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				TraceDirectIOEvent += value;
			}
			remove {
				TraceDirectIOEvent -= value;
				if (TraceDirectIOEvent == null) {
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}

		/// <summary>Property for event of the actual device service</summary>
		private event DirectIOEventHandler TraceDirectIOEvent;

		/// <summary>Call of DirectIOEvent method of the actual device service</summary>
		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e) {
			long lIndex = GetCallIndex();

			try {
				// Record event start logging
				m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);

				// Execution of event method
				if (TraceDirectIOEvent != null) {
					TraceDirectIOEvent(sender, e);
				}

				// Record event end logging
				m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

		}

		/// <summary>Actual service object event property</summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent {
			add {
				if (TraceStatusUpdateEvent == null) {
					m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
				TraceStatusUpdateEvent += value;
			}
			remove {
				TraceStatusUpdateEvent -= value;
				if (TraceStatusUpdateEvent == null) {
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
		}

		/// <summary>Property for event of the actual device service</summary>
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;

		/// <summary>Call of StatusUpdateEvent method of the actual device service</summary>
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e) {
			long lIndex = GetCallIndex();

			try {
				// Record event start logging
				m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);

				// Execution of event method
				if (TraceStatusUpdateEvent != null) {
					TraceStatusUpdateEvent(sender, e);
				}

				// Record event end logging
				m_objHelper.EndEvent(lIndex, "StatusUpdateEvent", e);

			} catch (Exception excep) {
				// Record exception event logging
				m_objHelper.ThrowException(lIndex, excep);

				throw excep;
			}

		}

		#endregion

		#region device control utility method
		/// <summary>This method performs scrambling the given data.</summary>
		protected virtual string Scramble(char[] micrData){

			for(int i = 0; i < micrData.Length; i++){
				micrData[i] = (char)(158 - micrData[i]);
			}

			return new string(micrData);
		}
		#endregion
	}
}
