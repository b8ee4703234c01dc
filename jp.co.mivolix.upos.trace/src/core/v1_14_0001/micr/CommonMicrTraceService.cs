/*
 * Wraps another Micr service object and forwards each overridden property, method and event to it,
 * logging a trace of the call through a CommonTraceServiceHelper. Each member takes a call index,
 * logs the call or property read, forwards to m_objInnerService, logs the return value, and on any
 * exception logs it and throws it again. Call indexes come from one static counter shared by every
 * instance and guarded by a lock. Open reads the trace settings from configuration and starts
 * tracing before it forwards, and Close ends tracing after a successful forward. String values
 * read from the check, such as the account, amount and raw data, go through Scramble before they
 * are written to the trace, while callers still get the unaltered value.
 */
using System;
using System.Security.Permissions;

using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.micr
{
	/// <summary>
	/// Abstract base for traced Micr wrappers; every override reads m_objInnerService, so that
	/// field must be set before any member is used, or the forward throws NullReferenceException,
	/// which the catch logs and throws again.
	/// </summary>
	public abstract class CommonMicrTraceService : Micr
	{
		/// <summary>
		/// Static, so one count runs across all instances of this class and its subclasses, and
		/// traced calls from different devices get distinct, increasing numbers.
		/// </summary>
		protected static long				g_lCallIndex;			// Service Object Call index count
		/// <summary>
		/// Created once in the static constructor, so the lock object exists before any call can
		/// reach GetCallIndexCount.
		/// </summary>
		protected static object				g_objCountLock;			// lock object
		static CommonMicrTraceService() {
			g_objCountLock = new object();
		}

		/// <summary>
		/// Increase the call index, and output it.
		/// </summary>
		/// <returns>The call index count that is increased.</returns>
		protected static long GetCallIndexCount() {
			// The lock makes the increment and the read one step, so two threads never get the
			// same index; the first index handed out is 1.
			lock (g_objCountLock) {
				g_lCallIndex ++;
				return g_lCallIndex;
			}
		}

		#region Variable members declaration

		//
		//	Variable members 
		//
		protected Micr	 					m_objInnerService;		// OPOS Common Service
		/// <summary>
		/// Receives every trace record; it is created in the constructor, so it is never null while
		/// the object is in use.
		/// </summary>
		protected CommonTraceServiceHelper	m_objHelper;			// Helper
		protected string					m_strDeviceCategory;	// Device category name
		protected string					m_strDeviceName;		// Device name
		#endregion

		#region Constructor and Destructor

		//
		//	Constructor and Destructor
		//
		public CommonMicrTraceService() {
			// Generate Trace Helper
			m_objHelper = new jp.co.mivolix.upos.trace.CommonTraceServiceHelper();

			// Passed to the helper in Open as the category of the traced device.
			m_strDeviceCategory = "Micr";
		}

		~CommonMicrTraceService() {
			m_objInnerService = null;
			m_objHelper = null;
		}

		#endregion

		#region Public and Internal Members


		/// <summary>
		/// The call index is acquired when the trace is output. 
		/// </summary>
		protected long GetCallIndex() {
			// Stays 0 while the helper reports trace mode off, so untraced calls do not advance
			// the shared counter and every traced index is 1 or more.
			long lCallIndex = 0;
			if (m_objHelper.IsTraceMode()) {
				lCallIndex = CommonMicrTraceService.GetCallIndexCount();
			}
			return lCallIndex;
		}
		#endregion

		#region Common Service Object common methods and properties

		/// <summary>
		/// Each getter follows the same order: call index, CallGetProperty, read from the inner
		/// service, ReturnFunction with true and the value read, then return. Each setter logs
		/// CallSetProperty with the new value first and passes false and null to ReturnFunction
		/// because there is no result.
		/// </summary>
		public override bool AutoDisable {
			get {
				long lCallIndex = GetCallIndex();

				// Everything after the index is inside the try, so a failure in the helper as well
				// as in the inner service is logged through ThrowException and reaches the caller.
				try {
					m_objHelper.CallGetProperty( lCallIndex, "AutoDisable" );
					bool objReturn = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction( lCallIndex, "AutoDisable", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
			// The value is logged before it is forwarded, so a setter the inner service rejects
			// still leaves a record of the attempted value next to the exception.
			set {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallSetProperty( lCallIndex, "AutoDisable", value );
					m_objInnerService.AutoDisable = value;
					m_objHelper.ReturnFunction( lCallIndex, "AutoDisable", false, null);
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string AccountNumber {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "AccountNumber" );
					string strReturn = m_objInnerService.AccountNumber;
					// The trace gets a scrambled copy and the caller gets the original:
					// ToCharArray makes a new array, so Scramble changing it in place leaves
					// strReturn untouched. A null value makes ToCharArray throw, and that goes
					// through the catch to the caller.
					m_objHelper.ReturnFunction( lCallIndex, "AccountNumber", true, Scramble( strReturn.ToCharArray() ) );
					return strReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		/// <summary>
		/// Same pattern as AccountNumber: only the traced copy of the value is scrambled.
		/// </summary>
		public override string Amount {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "Amount" );
					string strReturn = m_objInnerService.Amount;
					m_objHelper.ReturnFunction( lCallIndex, "Amount", true, Scramble( strReturn.ToCharArray() ) );
					return strReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string BankNumber {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "BankNumber" );
					string strReturn = m_objInnerService.BankNumber;
					m_objHelper.ReturnFunction( lCallIndex, "BankNumber", true, Scramble( strReturn.ToCharArray() ) );
					return strReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool CapValidationDevice {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CapValidationDevice" );
					bool objReturn = m_objInnerService.CapValidationDevice;
					m_objHelper.ReturnFunction( lCallIndex, "CapValidationDevice", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		/// <summary>
		/// Enum results such as this one are logged as they are, without scrambling.
		/// </summary>
		public override CheckType CheckType {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CheckType" );
					CheckType objReturn = m_objInnerService.CheckType;
					m_objHelper.ReturnFunction( lCallIndex, "CheckType", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override CheckCountryCode CountryCode {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CountryCode" );
					CheckCountryCode objReturn = m_objInnerService.CountryCode;
					m_objHelper.ReturnFunction( lCallIndex, "CountryCode", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		/// <summary>
		/// Scrambled in the trace like the other check data strings.
		/// </summary>
		public override string Epc {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "Epc" );
					string strReturn = m_objInnerService.Epc;
					m_objHelper.ReturnFunction( lCallIndex, "Epc", true, Scramble( strReturn.ToCharArray() ) );
					return strReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string RawData {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "RawData" );
					string strReturn = m_objInnerService.RawData;
					m_objHelper.ReturnFunction( lCallIndex, "RawData", true, Scramble( strReturn.ToCharArray() ) );
					return strReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string SerialNumber {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "SerialNumber" );
					string strReturn = m_objInnerService.SerialNumber;
					m_objHelper.ReturnFunction( lCallIndex, "SerialNumber", true, Scramble( strReturn.ToCharArray() ) );
					return strReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string TransitNumber {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "TransitNumber" );
					string strReturn = m_objInnerService.TransitNumber;
					m_objHelper.ReturnFunction( lCallIndex, "TransitNumber", true, Scramble( strReturn.ToCharArray() ) );
					return strReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override int DataCount {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "DataCount" );
					int objReturn = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction( lCallIndex, "DataCount", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool DataEventEnabled {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "DataEventEnabled" );
					bool objReturn = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction( lCallIndex, "DataEventEnabled", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
			set {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallSetProperty( lCallIndex, "DataEventEnabled", value );
					m_objInnerService.DataEventEnabled = value;
					m_objHelper.ReturnFunction( lCallIndex, "DataEventEnabled", false, null);
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override PowerReporting CapPowerReporting {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CapPowerReporting" );
					PowerReporting objReturn = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction( lCallIndex, "CapPowerReporting", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool CapStatisticsReporting {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CapStatisticsReporting" );
					bool objReturn = m_objInnerService.CapStatisticsReporting;
					m_objHelper.ReturnFunction( lCallIndex, "CapStatisticsReporting", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool CapUpdateStatistics {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CapUpdateStatistics" );
					bool objReturn = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction( lCallIndex, "CapUpdateStatistics", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		/// <summary>
		/// Plain text results are logged as they are; only the check data strings go through
		/// Scramble.
		/// </summary>
		public override string CheckHealthText {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CheckHealthText" );
					string objReturn = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction( lCallIndex, "CheckHealthText", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool Claimed {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "Claimed" );
					bool objReturn = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction( lCallIndex, "Claimed", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string DeviceDescription {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "DeviceDescription" );
					string objReturn = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction( lCallIndex, "DeviceDescription", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool DeviceEnabled {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "DeviceEnabled" );
					bool objReturn = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction( lCallIndex, "DeviceEnabled", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
			set {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallSetProperty( lCallIndex, "DeviceEnabled", value );
					m_objInnerService.DeviceEnabled = value;
					m_objHelper.ReturnFunction( lCallIndex, "DeviceEnabled", false, null);
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string DeviceName {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "DeviceName" );
					string objReturn = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction( lCallIndex, "DeviceName", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool FreezeEvents {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "FreezeEvents" );
					bool objReturn = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction( lCallIndex, "FreezeEvents", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
			set {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallSetProperty( lCallIndex, "FreezeEvents", value );
					m_objInnerService.FreezeEvents = value;
					m_objHelper.ReturnFunction( lCallIndex, "FreezeEvents", false, null);
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override PowerNotification PowerNotify {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "PowerNotify" );
					PowerNotification objReturn = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction( lCallIndex, "PowerNotify", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
			set {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallSetProperty( lCallIndex, "PowerNotify", value );
					m_objInnerService.PowerNotify = value;
					m_objHelper.ReturnFunction( lCallIndex, "PowerNotify", false, null);
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override PowerState PowerState {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "PowerState" );
					PowerState objReturn = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction( lCallIndex, "PowerState", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override string ServiceObjectDescription {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "ServiceObjectDescription" );
					string objReturn = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction( lCallIndex, "ServiceObjectDescription", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override Version ServiceObjectVersion {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "ServiceObjectVersion" );
					Version objReturn = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction( lCallIndex, "ServiceObjectVersion", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override ControlState State {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "State" );
					ControlState objReturn = m_objInnerService.State;
					m_objHelper.ReturnFunction( lCallIndex, "State", true, objReturn );
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		/// <summary>
		/// Parameterless methods pass null as the traced arguments and false with null to
		/// ReturnFunction, as they return nothing.
		/// </summary>
		public override void EndRemoval() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "EndRemoval", null );
				m_objInnerService.EndRemoval();
				m_objHelper.ReturnFunction( lCallIndex, "EndRemoval", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void EndInsertion() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "EndInsertion", null );
				m_objInnerService.EndInsertion();
				m_objHelper.ReturnFunction( lCallIndex, "EndInsertion", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		/// <summary>
		/// The timeout is logged before the forward, so the trace shows the value even when the
		/// inner service throws.
		/// </summary>
		public override void BeginRemoval(int timeout) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "BeginRemoval", timeout);
				m_objInnerService.BeginRemoval(timeout);
				m_objHelper.ReturnFunction( lCallIndex, "BeginRemoval", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void BeginInsertion(int timeout) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "BeginInsertion", timeout);
				m_objInnerService.BeginInsertion(timeout);
				m_objHelper.ReturnFunction( lCallIndex, "BeginInsertion", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void ClearInput() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "ClearInput", null );
				m_objInnerService.ClearInput();
				m_objHelper.ReturnFunction( lCallIndex, "ClearInput", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void ClearInputProperties() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "ClearInputProperties", null );
				m_objInnerService.ClearInputProperties();
				m_objHelper.ReturnFunction( lCallIndex, "ClearInputProperties", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		/// <summary>
		/// Both arguments go to CallMethod in the order they are forwarded.
		/// </summary>
		public override void UpdateStatistics(StatisticCategories statistics, object value) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "UpdateStatistics", statistics, value);
				m_objInnerService.UpdateStatistics(statistics, value);
				m_objHelper.ReturnFunction( lCallIndex, "UpdateStatistics", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void UpdateStatistics(Statistic[] statistics) {
			long lCallIndex = GetCallIndex();

			try {
				// The array is wrapped in a one-element object[] so it is handed to CallMethod as
				// a single argument instead of, through array covariance, becoming the argument
				// list itself.
				m_objHelper.CallMethod( lCallIndex, "UpdateStatistics", new object[] { statistics });
				m_objInnerService.UpdateStatistics(statistics);
				m_objHelper.ReturnFunction( lCallIndex, "UpdateStatistics", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void UpdateStatistic(string name, object value) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "UpdateStatistic", name, value);
				m_objInnerService.UpdateStatistic(name, value);
				m_objHelper.ReturnFunction( lCallIndex, "UpdateStatistic", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		/// <summary>
		/// Methods with a result pass true and the returned string to ReturnFunction, as the
		/// getters do.
		/// </summary>
		public override string RetrieveStatistic(string statistic) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "RetrieveStatistic", statistic);
				string lpReturn = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistic", true, lpReturn);
				return lpReturn;
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override string RetrieveStatistics(string[] statistics) {
			long lCallIndex = GetCallIndex();

			try {
				// Same one-element wrapping as in UpdateStatistics, so the string[] is traced as
				// one argument.
				m_objHelper.CallMethod( lCallIndex, "RetrieveStatistics", new object[] { statistics });
				string lpReturn = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistics", true, lpReturn);
				return lpReturn;
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override string RetrieveStatistics(StatisticCategories statistics) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "RetrieveStatistics", statistics);
				string lpReturn = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistics", true, lpReturn);
				return lpReturn;
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override string RetrieveStatistics() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "RetrieveStatistics", null);
				string lpReturn = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistics", true, lpReturn);
				return lpReturn;
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void ResetStatistic(string statistic) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "ResetStatistic", statistic);
				m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction( lCallIndex, "ResetStatistic", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void ResetStatistics(string[] statistics) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "ResetStatistics", new object[] { statistics });
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction( lCallIndex, "ResetStatistics", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void ResetStatistics(StatisticCategories statistics) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "ResetStatistics", statistics);
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction( lCallIndex, "ResetStatistics", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void ResetStatistics() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "ResetStatistics", null);
				m_objInnerService.ResetStatistics();
				m_objHelper.ReturnFunction( lCallIndex, "ResetStatistics", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		/// <summary>
		/// Forwarded like the other methods; tracing is not stopped here, only in Close.
		/// </summary>
		public override void Release() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "Release", null);
				m_objInnerService.Release();
				m_objHelper.ReturnFunction( lCallIndex, "Release", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		/// <summary>
		/// The DirectIOData returned by the inner service is logged and returned unchanged.
		/// </summary>
		public override DirectIOData DirectIO(int command, int data, object obj) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "DirectIO", command, data, obj);
				DirectIOData objReturn = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction( lCallIndex, "DirectIO", true, objReturn);
				return objReturn;
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		/// <summary>
		/// Tracing is set up here before the call is forwarded, so the helper is ready before the
		/// first record is written.
		/// </summary>
		public override void Open() {

			string strConfigFilePath = null;		// Trace File path
			string strConfigMaxSize = null;			// Max size
			string strConfigTracing = null;			// Trace mode flag

			//Get the configuration values.
			strConfigFilePath = GetConfigurationProperty("mivolix.trace.file");
			// All three keys must be present; if any is missing, tracing stays off and the size
			// stays 0.
			strConfigMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
			strConfigTracing = GetConfigurationProperty("mivolix.tracing");

			// Set the real value. 
			int nMaxSize = 0;
			bool bTracing = false;
			if ( (strConfigFilePath != null) && (strConfigMaxSize != null) && (strConfigTracing != null) ) {
				try {
					// The configured size is multiplied by 1024, so a setting of 512 gives 524288.
					nMaxSize = Int32.Parse(strConfigMaxSize) * 1024;
					bTracing = Boolean.Parse(strConfigTracing);
				} catch {
					// Any parse failure turns tracing off; nMaxSize keeps whatever was set before
					// the failure, so a valid size followed by an invalid flag still passes that
					// size to StartTrace.
					bTracing = false;
				}
			}

			// Initialize device information
			string strLogicalName = null;
			// The logical name read from configuration is given to the helper with the category
			// and device name before StartTrace.
			strLogicalName = GetConfigurationProperty("LogicalName");
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);

			// Start the trace
			m_objHelper.StartTrace( bTracing, strConfigFilePath, nMaxSize);

			// The index is taken only after StartTrace, so the Open call itself is numbered under
			// the tracing state just set.
			long lCallIndex = GetCallIndex();
			try {
				m_objHelper.CallMethod( lCallIndex, "Open", null);
				m_objInnerService.Open();
				m_objHelper.ReturnFunction( lCallIndex, "Open", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				// When the inner Open fails, the exception is logged first and tracing is then
				// ended, so the failure is still written.
				m_objHelper.EndTrace();
				throw e;
			}
		}
		/// <summary>
		/// Tracing ends only after the return has been logged; if the inner Close throws, EndTrace
		/// is skipped and tracing stays active.
		/// </summary>
		public override void Close() {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "Close", null);
				m_objInnerService.Close();
				m_objHelper.ReturnFunction( lCallIndex, "Close", false, null);
				// Placed after ReturnFunction so the final Close record is written before the
				// trace stops.
				m_objHelper.EndTrace();
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void Claim(int timeout) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "Claim", timeout);
				m_objInnerService.Claim(timeout);
				m_objHelper.ReturnFunction( lCallIndex, "Claim", false, null);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override string CheckHealth(HealthCheckLevel level) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "CheckHealth", level);
				string objReturn = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction( lCallIndex, "CheckHealth", true, objReturn);
				return objReturn;
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override bool CapCompareFirmwareVersion {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CapCompareFirmwareVersion");
					bool objReturn = m_objInnerService.CapCompareFirmwareVersion;
					// These two capability getters log the bool as its string form, "True" or
					// "False", instead of the bool itself.
					String strOutput = objReturn.ToString();
					m_objHelper.ReturnFunction( lCallIndex, "CapCompareFirmwareVersion", true, strOutput);
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override bool CapUpdateFirmware {
			get {
				long lCallIndex = GetCallIndex();

				try {
					m_objHelper.CallGetProperty( lCallIndex, "CapUpdateFirmware");
					bool objReturn = m_objInnerService.CapUpdateFirmware;
					String strOutput = objReturn.ToString();
					m_objHelper.ReturnFunction( lCallIndex, "CapUpdateFirmware", true, strOutput);
					return objReturn;
				}
				catch (Exception e) {
					m_objHelper.ThrowException( lCallIndex, e );
					throw e;
				}
			}
		}
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "CompareFirmwareVersion", firmwareFileName);
				CompareFirmwareResult objReturn = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// Ends with CallEndMethod, which takes the argument as well as the result, instead
				// of ReturnFunction.
				m_objHelper.CallEndMethod( lCallIndex, "CompareFirmwareVersion", firmwareFileName, objReturn);
				return objReturn;
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		public override void UpdateFirmware(string firmwareFileName) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.CallMethod( lCallIndex, "UpdateFirmware", firmwareFileName);
				m_objInnerService.UpdateFirmware(firmwareFileName);
				// Same as CompareFirmwareVersion but with no result to log.
				m_objHelper.CallEndMethod( lCallIndex, "UpdateFirmware", firmwareFileName);
			}
			catch (Exception e) {
				m_objHelper.ThrowException( lCallIndex, e );
				throw e;
			}
		}
		/// <summary>
		/// Holds the application's handlers; the public DataEvent only changes this list and, when
		/// needed, the single hook on the inner service.
		/// </summary>
		private event DataEventHandler TraceDataEvent;
		public override event DataEventHandler DataEvent {
			add {
				// Hooks the inner service only when the first handler arrives, so any number of
				// subscribers needs only one inner subscription and each event is traced once.
				if (TraceDataEvent == null) {
					m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
				}
				TraceDataEvent += value;
			}
			remove {
				// A new delegate for the same method on the same instance compares equal to the
				// one added, so removing it detaches the inner hook once the last handler is gone.
				TraceDataEvent -= value;
				if (TraceDataEvent == null) {
					m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
				}
			}
		}

		/// <summary>
		/// Logs the event, calls the application handlers, then logs the end; the pair brackets
		/// everything the handlers do under one call index.
		/// </summary>
		private void m_objInnerService_DataEvent(object sender, DataEventArgs e) {
			long lCallIndex = GetCallIndex();

			try {
				// The event arguments are logged before the handlers run, so the trace shows them
				// before any handler can change them.
				m_objHelper.FireEvent( lCallIndex, "DataEvent", e);
				if (TraceDataEvent != null) {
					TraceDataEvent(sender, e);
				}
				m_objHelper.EndEvent( lCallIndex, "DataEvent", e);
			}
			catch (Exception ex) {
				m_objHelper.ThrowException( lCallIndex, ex );
				// An exception from a handler is logged and then passed back to the inner service
				// that raised the event.
				throw ex;
			}
		}
		/// <summary>
		/// Same single-hook scheme as the data event, for error events.
		/// </summary>
		private event DeviceErrorEventHandler TraceErrorEvent;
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

		/// <summary>
		/// Traces and relays error events in the same order as data events.
		/// </summary>
		private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.FireEvent( lCallIndex, "ErrorEvent", e);
				if (TraceErrorEvent != null) {
					TraceErrorEvent(sender, e);
				}
				m_objHelper.EndEvent( lCallIndex, "ErrorEvent", e);
			}
			catch (Exception ex) {
				m_objHelper.ThrowException( lCallIndex, ex );
				throw ex;
			}
		}
		/// <summary>
		/// Same single-hook scheme for DirectIO events.
		/// </summary>
		private event DirectIOEventHandler TraceDirectIOEvent;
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

		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.FireEvent( lCallIndex, "DirectIOEvent", e);
				if (TraceDirectIOEvent != null) {
					TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent( lCallIndex, "DirectIOEvent", e);
			}
			catch (Exception ex) {
				m_objHelper.ThrowException( lCallIndex, ex );
				throw ex;
			}
		}
		/// <summary>
		/// Same single-hook scheme for status update events.
		/// </summary>
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;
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

		/// <summary>
		/// Traces and relays status updates in the same order as the other events.
		/// </summary>
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e) {
			long lCallIndex = GetCallIndex();

			try {
				m_objHelper.FireEvent( lCallIndex, "StatusUpdateEvent", e);
				if (TraceStatusUpdateEvent != null) {
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent( lCallIndex, "StatusUpdateEvent", e);
			}
			catch (Exception ex) {
				m_objHelper.ThrowException( lCallIndex, ex );
				throw ex;
			}
		}
        #endregion

		#region Micr Service Object specific methods and properties

		/*
		 * Output format trace log processing
		 */
		protected virtual String Scramble(char[] micrData) {
	        // Replaces each code in place with 0x9e minus that code, so '0' (0x30) becomes 0x6e,
	        // which is 'n'. Applying it twice gives back the original, as 0x9e minus (0x9e minus
	        // x) is x. Codes above 0x9e wrap around in the char cast, and this still reverses. An
	        // empty array gives an empty string.
	        for (int i = 0; i < micrData.Length; i++) {
                micrData[i] = (char)(0x9e - micrData[i]);
			}

			// A new string is built from the changed array; the caller's own string was never
			// touched.
			return new String(micrData);
		}

		#endregion
	}
}
