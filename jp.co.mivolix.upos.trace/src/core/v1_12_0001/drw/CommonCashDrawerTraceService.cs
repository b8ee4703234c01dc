/*
 * Wraps a Point of Service cash drawer service so that each property read or write, method call
 * and event passing through it is logged by a CommonTraceServiceHelper and forwarded to the inner
 * CashDrawer held in m_objInnerService. Each member takes a call index, reports the call to the
 * helper, forwards it to the inner service and reports the result. If an exception occurs, the
 * member reports it under the same index and throws it again. Call indices come from one static
 * counter shared by all instances, and they are nonzero only while the helper reports trace mode.
 * Open reads the trace settings from configuration and starts tracing before it forwards the call,
 * and Close ends tracing only after the inner close succeeds.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.drw
{
    using System;
    using Microsoft.PointOfService;

    /// <summary>
    /// Abstract base that overrides the CashDrawer members by delegating to m_objInnerService.
    /// Every member and event accessor dereferences that field without a check, so it must be
    /// non-null before any of them is used. m_objHelper is created in the instance constructor and
    /// used by every member. m_strDeviceName is never assigned in this class, so whatever value it
    /// holds when Open runs is the one passed to the helper.
    /// </summary>
    public abstract class CommonCashDrawerTraceService : CashDrawer
    {
        /// <summary>
        /// Hold device service instance
        /// </summary>
        protected Microsoft.PointOfService.CashDrawer m_objInnerService;
        
        /// <summary>
        /// Hold helper class instance
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;
        
        /// <summary>
        /// Device Category.
        /// </summary>
        protected string m_strDeviceCategory;
        
        /// <summary>
        /// Device Name.
        /// </summary>
        protected string m_strDeviceName;
        
        /// <summary>
        /// An unique number for CallIndex. This should be common in the program.
        /// </summary>
        protected static long g_lCallIndex;
        
        /// <summary>
        /// LCok object to be used to count CallIndex. This should be common in the program.
        /// </summary>
        protected static Object g_objCountLock;
        
        /// <summary>
        /// static constructor
        /// </summary>
        static CommonCashDrawerTraceService() {
            // The lock object is created once for the type before any static member is used, so
            // GetCallIndexCount can lock on it from any instance; g_lCallIndex itself starts at
            // its default of 0, so the first index handed out is 1.
            g_objCountLock = new Object();
        }
        
        /// <summary>
        /// increments g_lCallIndex
        /// </summary>
        /// <returns>new index for 'CallIndex'</returns>
        protected static long GetCallIndexCount() {
            long lResult;
            // The increment and the read happen inside one lock, so callers on different instances
            // or threads get distinct values: two threads racing from 0 receive 1 and 2 in some
            // order, never the same number.
            lock(g_objCountLock) {
                g_lCallIndex += 1;
                // The result is copied while the lock is still held, so an increment by another
                // thread after the lock is released cannot change what this call returns.
                lResult = g_lCallIndex;
            }
            return lResult;
        }
        
        /// <summary>
        /// Constructor of Non trace mode
        /// </summary>
        public CommonCashDrawerTraceService() {
            // The helper is created here, not in Open, because GetCallIndex and every member call
            // it; Open is the first place where device information and trace settings are handed
            // to it.
            m_objHelper = new CommonTraceServiceHelper();
            // This category string is what Open later passes to InitializeDeviceInformation as the
            // first argument.
            m_strDeviceCategory = "CashDrawer";
        }
        
        /// <summary>
        /// Destructor
        /// </summary>
        ~CommonCashDrawerTraceService() {
            // The finalizer only drops the two references; it does not close the inner service or
            // call EndTrace, so tracing is ended only through Close or a failed Open.
            m_objInnerService = null;
            m_objHelper = null;
        }
        
        /// <summary>
        /// Call GetCallIndexCount if trace mode. 
        /// </summary>
        /// <returns>new index by GetCallIndexCount in trace mode, or 0 </returns>
        protected long GetCallIndex() {
            // 0 means the call is not traced; outside trace mode the shared counter is left
            // untouched, so traced calls get consecutive indices even when untraced calls happen
            // in between.
            long lResult = 0;
            if (m_objHelper.IsTraceMode()) {
                lResult = GetCallIndexCount();
            }
            return lResult;
        }
        
        /// <summary>
        /// CapStatus
        /// </summary>
        /// <value>true if supported</value>
        public override bool CapStatus {
            // This getter sets the pattern the others follow. The index is taken before the try
            // block, so the exception record uses the same index as the call record.
            // CallGetProperty is logged before the inner read, and ReturnFunction gets true
            // together with the value read.
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CapStatus");
                    bool objResult = this.m_objInnerService.CapStatus;
                    this.m_objHelper.ReturnFunction(lIndex, "CapStatus", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    // The exception is recorded under the index of the failed call, and then the
                    // same exception object the inner service threw is thrown to the caller.
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// CapStatusMultiDrawerDetect
        /// </summary>
        /// <value>true if supported</value>
        public override bool CapStatusMultiDrawerDetect {
            get {
                // Each read takes a fresh index, so reading the same capability twice in trace
                // mode yields two separate call/return pairs.
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CapStatusMultiDrawerDetect");
                    // The value is not cached; every read reaches the inner service again.
                    bool objResult = this.m_objInnerService.CapStatusMultiDrawerDetect;
                    this.m_objHelper.ReturnFunction(lIndex, "CapStatusMultiDrawerDetect", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// DrawerOpened
        /// </summary>
        public override bool DrawerOpened {
            get {
                // Each poll of the drawer state is a separate traced call, so a loop that polls
                // this property writes one call record and one return record for every read.
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "DrawerOpened");
                    // The value comes straight from the inner service at the moment of the read.
                    bool objResult = this.m_objInnerService.DrawerOpened;
                    this.m_objHelper.ReturnFunction(lIndex, "DrawerOpened", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
		
        /// <summary>
        /// CapPowerReporting
        /// </summary>
        public override PowerReporting CapPowerReporting {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");
                    // The enum value is passed to ReturnFunction as an object, unlike the two
                    // firmware capability getters further down, which log a string.
                    Microsoft.PointOfService.PowerReporting objResult = this.m_objInnerService.CapPowerReporting;
                    this.m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// CapStatisticsReporting
        /// </summary>
        public override bool CapStatisticsReporting {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");
                    // The bool is boxed into the object argument of ReturnFunction.
                    bool objResult = this.m_objInnerService.CapStatisticsReporting;
                    this.m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// CapUpdateStatistics
        /// </summary>
        public override bool CapUpdateStatistics {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");
                    // The same forward-and-log sequence is used as for the other capability
                    // getters.
                    bool objResult = this.m_objInnerService.CapUpdateStatistics;
                    this.m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// CheckHealthText
        /// </summary>
        public override string CheckHealthText {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CheckHealthText");
                    // Whatever string the inner service returns, including null, is handed to
                    // ReturnFunction and returned unchanged.
                    string objResult = this.m_objInnerService.CheckHealthText;
                    this.m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// Claimed
        /// </summary>
        public override bool Claimed {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "Claimed");
                    // The claim state is read from the inner service, so it reflects Claim and
                    // Release calls made through this wrapper as well as any made on the inner
                    // object directly.
                    bool objResult = this.m_objInnerService.Claimed;
                    this.m_objHelper.ReturnFunction(lIndex, "Claimed", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// DeviceDescription
        /// </summary>
        public override string DeviceDescription {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "DeviceDescription");
                    // The returned string is logged and returned without any processing.
                    string objResult = this.m_objInnerService.DeviceDescription;
                    this.m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// DeviceEnabled
        /// </summary>
        public override bool DeviceEnabled {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");
                    // The getter reads the inner state on every access; nothing is mirrored in
                    // this wrapper.
                    bool objResult = this.m_objInnerService.DeviceEnabled;
                    this.m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
            // Setters log CallSetProperty with the new value before assigning it. ReturnFunction
            // then gets false and null, because a setter returns nothing.
            set {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);
                    // The assignment reaches the inner service only after the request has been
                    // logged. A failed enable therefore leaves a record of the attempted value,
                    // followed by the exception record.
                    this.m_objInnerService.DeviceEnabled = value;
                    this.m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// DeviceName
        /// </summary>
        public override string DeviceName {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "DeviceName");
                    // This value comes from the inner service, not from m_strDeviceName, which is
                    // used only for the helper's device information.
                    string objResult = this.m_objInnerService.DeviceName;
                    this.m_objHelper.ReturnFunction(lIndex, "DeviceName", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// FreezeEvents
        /// </summary>
        public override bool FreezeEvents {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "FreezeEvents");
                    // A read of the freeze flag is traced like any other property.
                    bool objResult = this.m_objInnerService.FreezeEvents;
                    this.m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
            set {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);
                    // The new flag is forwarded unchanged; if the inner setter throws, the
                    // exception record follows the logged request under the same index.
                    this.m_objInnerService.FreezeEvents = value;
                    this.m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
		
        /// <summary>
        /// PowerNotify
        /// </summary>
        public override PowerNotification PowerNotify {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "PowerNotify");
                    // The enum value read from the inner service is logged and returned as is.
                    Microsoft.PointOfService.PowerNotification objResult = this.m_objInnerService.PowerNotify;
                    this.m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
            set {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);
                    // The requested notification mode is logged before the inner service gets it.
                    this.m_objInnerService.PowerNotify = value;
                    this.m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// PowerState
        /// </summary>
        public override PowerState PowerState {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "PowerState");
                    // Each read forwards to the inner service; no state is kept here.
                    Microsoft.PointOfService.PowerState objResult = this.m_objInnerService.PowerState;
                    this.m_objHelper.ReturnFunction(lIndex, "PowerState", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// ServiceObjectDescription
        /// </summary>
        public override string ServiceObjectDescription {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");
                    // The description string is passed through as is.
                    string objResult = this.m_objInnerService.ServiceObjectDescription;
                    this.m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// ServiceObjectVersion
        /// </summary>
        public override System.Version ServiceObjectVersion {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");
                    // The Version object returned by the inner service is the one logged and
                    // returned.
                    System.Version objResult = this.m_objInnerService.ServiceObjectVersion;
                    this.m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// State
        /// </summary>
        public override ControlState State {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "State");
                    // The control state is read live from the inner service on each access.
                    Microsoft.PointOfService.ControlState objResult = this.m_objInnerService.State;
                    this.m_objHelper.ReturnFunction(lIndex, "State", true, objResult);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// WaitForDrawerClose
        /// </summary>
        /// <param name="beepTimeout"></param>
        /// <param name="beepFrequency"></param>
        /// <param name="beepDuration"></param>
        /// <param name="beepDelay"></param>
        /// <returns>''none''</returns>
        public override void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay) {
            // The four beep arguments are logged in call order and forwarded unchanged.
            // ReturnFunction is reached only after the inner call returns, so the time between the
            // two records spans the whole wait.
            long lIndex = this.GetCallIndex();
            try {
                this.m_objHelper.CallMethod(lIndex, "WaitForDrawerClose", beepTimeout, beepFrequency, beepDuration, beepDelay);
                this.m_objInnerService.WaitForDrawerClose(beepTimeout, beepFrequency, beepDuration, beepDelay);
                this.m_objHelper.ReturnFunction(lIndex, "WaitForDrawerClose", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// OpenDrawer
        /// </summary>
        /// <returns>''none''</returns>
        public override void OpenDrawer() {
            long lIndex = this.GetCallIndex();
            try {
                // Parameterless methods pass null to CallMethod in place of an argument list.
                this.m_objHelper.CallMethod(lIndex, "OpenDrawer", null);
                this.m_objInnerService.OpenDrawer();
                this.m_objHelper.ReturnFunction(lIndex, "OpenDrawer", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
		
        /// <summary>
        /// UpdateStatistics
        /// </summary>
        /// <param name="statistics"></param>
        /// <param name="value"></param>
        /// <returns>''none''</returns>
        public override void UpdateStatistics(StatisticCategories statistics, object value) {
            long lIndex = this.GetCallIndex();
            try {
                // The category value and the object value are logged as two separate arguments.
                this.m_objHelper.CallMethod(lIndex, "UpdateStatistics", statistics, value);
                this.m_objInnerService.UpdateStatistics(statistics, value);
                this.m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// UpdateStatistics
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns>''none''</returns>
        public override void UpdateStatistics(Statistic[] statistics) {
            long lIndex = this.GetCallIndex();
            try {
                // The array is wrapped in a one-element object array so that it stays one logged
                // argument. If CallMethod takes params object[], a bare reference-type array would
                // convert to object[] through array covariance and be read as the argument list
                // itself.
                this.m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[] { statistics });
                this.m_objInnerService.UpdateStatistics(statistics);
                this.m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// UpdateStatistic
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns>''none''</returns>
        public override void UpdateStatistic(string name, object value) {
            long lIndex = this.GetCallIndex();
            try {
                // The statistic name and its new value are logged before the inner update.
                this.m_objHelper.CallMethod(lIndex, "UpdateStatistic", name, value);
                this.m_objInnerService.UpdateStatistic(name, value);
                this.m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// RetrieveStatistic
        /// </summary>
        /// <param name="statistic"></param>
        /// <returns>Ouputs string</returns>
        public override string RetrieveStatistic(string statistic) {
            long lIndex = this.GetCallIndex();
            try {
                // The returned statistics string is logged with ReturnFunction's true flag and
                // then returned.
                this.m_objHelper.CallMethod(lIndex, "RetrieveStatistic", statistic);
                string strResult = this.m_objInnerService.RetrieveStatistic(statistic);
                this.m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, strResult);
                return strResult;
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// RetrieveStatistics
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns>Ouputs string</returns>
        public override string RetrieveStatistics(string[] statistics) {
            long lIndex = this.GetCallIndex();
            try {
                // The string array is wrapped for the same reason as in
                // UpdateStatistics(Statistic[]): to keep it as one logged argument.
                this.m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[] { statistics });
                string strResult = this.m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strResult);
                return strResult;
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// RetrieveStatistics
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns>Ouputs string</returns>
        public override string RetrieveStatistics(StatisticCategories statistics) {
            long lIndex = this.GetCallIndex();
            try {
                // An enum argument needs no wrapping, because it is passed as a single object.
                this.m_objHelper.CallMethod(lIndex, "RetrieveStatistics", statistics);
                string strResult = this.m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strResult);
                return strResult;
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// RetrieveStatistics
        /// </summary>
        /// <returns>Ouputs string</returns>
        public override string RetrieveStatistics() {
            long lIndex = this.GetCallIndex();
            try {
                // The overload with no argument passes null to CallMethod, like the other
                // parameterless calls.
                this.m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);
                string strResult = this.m_objInnerService.RetrieveStatistics();
                this.m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strResult);
                return strResult;
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// ResetStatistic
        /// </summary>
        /// <param name="statistic"></param>
        /// <returns>''none''</returns>
        public override void ResetStatistic(string statistic) {
            long lIndex = this.GetCallIndex();
            try {
                // The single name is logged as one argument and forwarded unchanged.
                this.m_objHelper.CallMethod(lIndex, "ResetStatistic", statistic);
                this.m_objInnerService.ResetStatistic(statistic);
                this.m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// ResetStatistics
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns>''none''</returns>
        public override void ResetStatistics(string[] statistics) {
            long lIndex = this.GetCallIndex();
            try {
                // The names array is wrapped so that the whole array is logged as one argument.
                this.m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[] { statistics });
                this.m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// ResetStatistics
        /// </summary>
        /// <param name="statistics"></param>
        /// <returns>''none''</returns>
        public override void ResetStatistics(StatisticCategories statistics) {
            long lIndex = this.GetCallIndex();
            try {
                // The category is logged, then forwarded; nothing is returned.
                this.m_objHelper.CallMethod(lIndex, "ResetStatistics", statistics);
                this.m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// ResetStatistics
        /// </summary>
        /// <returns>''none''</returns>
        public override void ResetStatistics() {
            long lIndex = this.GetCallIndex();
            try {
                // Resetting all statistics is logged with no arguments.
                this.m_objHelper.CallMethod(lIndex, "ResetStatistics", null);
                this.m_objInnerService.ResetStatistics();
                this.m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// Release
        /// </summary>
        /// <returns>''none''</returns>
        public override void Release() {
            long lIndex = this.GetCallIndex();
            try {
                // Release is logged like any other method, and tracing continues after it, because
                // EndTrace is called only by Close and by a failed Open.
                this.m_objHelper.CallMethod(lIndex, "Release", null);
                this.m_objInnerService.Release();
                this.m_objHelper.ReturnFunction(lIndex, "Release", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// DirectIO
        /// </summary>
        /// <param name="command"></param>
        /// <param name="data"></param>
        /// <param name="obj"></param>
        /// <returns>DirectIOData</returns>
        public override DirectIOData DirectIO(int command, int data, object obj) {
            long lIndex = this.GetCallIndex();
            try {
                // All three DirectIO arguments are logged before the inner call, and the
                // DirectIOData the inner service returns is handed to ReturnFunction.
                this.m_objHelper.CallMethod(lIndex, "DirectIO", command, data, obj);
                DirectIOData objResult = this.m_objInnerService.DirectIO(command, data, obj);
                this.m_objHelper.ReturnFunction(lIndex, "DirectIO", true, objResult);
                return objResult;
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// Open
        /// </summary>
        /// <returns>''none''</returns>
        public override void Open() {
            // Get configuration data
            string strTraceFile = base.GetConfigurationProperty("mivolix.trace.file");
            // trace file full path
            string strMaxSize = base.GetConfigurationProperty("mivolix.trace.max.size"); 
            // Maximum size of trace file (KBytes)
            string strTracing = base.GetConfigurationProperty("mivolix.tracing");
            // Trace flag
            int nMaxSize = 0;
            // Tracing defaults to off and the size to 0, so the defaults stand whenever a setting
            // is missing.
            bool bTracing = false;
            // convert string to int
            if (strTraceFile != null && strMaxSize != null && strTracing != null) {
                try {
                    // The size setting is in kilobytes and is converted to bytes here: "512" gives
                    // 524288.
                    nMaxSize = (int.Parse(strMaxSize) * 1024);
                    // bool.Parse accepts only true or false, ignoring case and surrounding white
                    // space. If it throws after the size has been parsed, nMaxSize keeps that
                    // value: "100" and "yes" give 102400 with tracing off.
                    bTracing = bool.Parse(strTracing);
                }
                catch {
                    // Any parse failure, for either value, turns tracing off instead of making
                    // Open fail.
                    bTracing = false;
                }
            }
            string strLogicalName = null;
            // initial device information
            strLogicalName = base.GetConfigurationProperty("LogicalName");
            // The logical name from configuration may be null and is passed through without a
            // check, together with the category and the device name field.
            this.m_objHelper.InitializeDeviceInformation(this.m_strDeviceCategory, this.m_strDeviceName, strLogicalName);
            // start trace
            this.m_objHelper.StartTrace(bTracing, strTraceFile, nMaxSize);
            // Warts get call index
            long lIndex = this.GetCallIndex();
            // The call index is taken only after StartTrace has been given bTracing, so
            // IsTraceMode is consulted after tracing has been started for this Open call.
            try {
                this.m_objHelper.CallMethod(lIndex, "Open", null);
                // The inner service is opened only after tracing has started, so its open is
                // itself bracketed by call and return records.
                this.m_objInnerService.Open();
                this.m_objHelper.ReturnFunction(lIndex, "Open", false, null);
            }
            catch (Exception oException) {
                // The exception is logged before EndTrace, so the failure record is written before
                // tracing ends. A failed Open is thus closed off with EndTrace, just as a
                // successful Close is.
                this.m_objHelper.ThrowException(lIndex, oException);
                // Stop Trace
                this.m_objHelper.EndTrace();
                // The exception is thrown again after tracing has ended, so the caller still sees
                // why Open failed.
                throw oException;
            }
        }
		
        /// <summary>
        /// Close
        /// </summary>
        /// <returns>''none''</returns>
        public override void Close() {
            // Close does not reconfigure anything; it uses whatever trace state Open set up.
            long lIndex = this.GetCallIndex();
            try {
                this.m_objHelper.CallMethod(lIndex, "Close", null);
                // EndTrace runs only after the inner Close and its return record have succeeded.
                // If the inner Close throws, the exception is logged and tracing is left running.
                this.m_objInnerService.Close();
                this.m_objHelper.ReturnFunction(lIndex, "Close", false, null);
                // Stop Trace
                this.m_objHelper.EndTrace();
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// Claim
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns>''none''</returns>
        public override void Claim(int timeout) {
            long lIndex = this.GetCallIndex();
            try {
                // The timeout is logged as given and forwarded unchanged, so the call and return
                // records bracket the whole time the inner service waits for the claim.
                this.m_objHelper.CallMethod(lIndex, "Claim", timeout);
                this.m_objInnerService.Claim(timeout);
                this.m_objHelper.ReturnFunction(lIndex, "Claim", false, null);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// CheckHealth
        /// </summary>
        /// <param name="level"></param>
        /// <returns>Ouputs string</returns>
        public override string CheckHealth(HealthCheckLevel level) {
            long lIndex = this.GetCallIndex();
            try {
                // The health check level is logged, and the text result is reported with
                // ReturnFunction before it is returned.
                this.m_objHelper.CallMethod(lIndex, "CheckHealth", level);
                string strResult = this.m_objInnerService.CheckHealth(level);
                this.m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, strResult);
                return strResult;
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// CapCompareFirmwareVersion
        /// </summary>
        public override bool CapCompareFirmwareVersion {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");
                    bool objResult = this.m_objInnerService.CapCompareFirmwareVersion;
                    // Unlike the other bool getters, this one logs the value in its string form,
                    // "True" or "False", while still returning the bool itself.
                    string strConvert = objResult.ToString();
                    this.m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strConvert);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// CapUpdateFirmware
        /// </summary>
        public override bool CapUpdateFirmware {
            get {
                long lIndex = this.GetCallIndex();
                try {
                    this.m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");
                    bool objResult = this.m_objInnerService.CapUpdateFirmware;
                    // The value is logged as text in the same way as CapCompareFirmwareVersion,
                    // and the bool is returned.
                    string strConvert = objResult.ToString();
                    this.m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strConvert);
                    return objResult;
                }
                catch (Exception oException) {
                    this.m_objHelper.ThrowException(lIndex, oException);
                    throw oException;
                }
            }
        }
        
        /// <summary>
        /// CompareFirmwareVersion
        /// </summary>
        /// <param name="firmwareFileName"></param>
        /// <returns>Ouputs CompareFirmwareResult</returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName) {
            long lIndex = this.GetCallIndex();
            try {
                this.m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult objResult = this.m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Completion is reported through CallEndMethod, with the file name and the
                // comparison result, instead of through ReturnFunction.
                this.m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", firmwareFileName, objResult);
                return objResult;
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// UpdateFirmware
        /// </summary>
        /// <param name="firmwareFileName"></param>
        /// <returns>''none''</returns>
        public override void UpdateFirmware(string firmwareFileName) {
            long lIndex = this.GetCallIndex();
            try {
                this.m_objHelper.CallMethod(lIndex, "UpdateFirmware", firmwareFileName);
                this.m_objInnerService.UpdateFirmware(firmwareFileName);
                // Completion is reported through CallEndMethod with the file name only, because
                // UpdateFirmware returns nothing.
                this.m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception oException) {
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// Hold event
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;
        
        /// <summary>
        /// DirectIOEvent
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent {
            // The inner handler is attached only when the first client subscribes. Later
            // subscribers reuse the existing inner subscription instead of adding another one.
            add {
                // The null test runs before the new delegate is added, which is why it detects the
                // first subscription.
                if (this.TraceDirectIOEvent == null) {
                    this.m_objInnerService.DirectIOEvent += new DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
                }
                this.TraceDirectIOEvent += value;
            }
            remove {
                this.TraceDirectIOEvent -= value;
                // Removing the last client detaches this wrapper from the inner service. The new
                // delegate matches the one attached earlier because delegates with the same target
                // and method compare equal.
                if (this.TraceDirectIOEvent == null) {
                    this.m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
                }
            }
        }
        
        /// <summary>
        /// Event
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e) {
            // Each event from the inner service takes its own call index from the same counter as
            // method calls, so in trace mode events and calls share one index sequence.
            long lIndex = this.GetCallIndex();
            try {
                // FireEvent is logged before any client handler runs, and EndEvent after all of
                // them return, so the pair brackets the time clients spend handling the event.
                this.m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);
                // The null check covers the case where no client handler remains when the inner
                // event arrives; FireEvent and EndEvent are still logged.
                if (this.TraceDirectIOEvent != null) {
                    // The inner service's sender is passed on rather than this wrapper, so client
                    // handlers see the inner object as the event source.
                    this.TraceDirectIOEvent(sender, e);
                }
                this.m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);
            }
            catch(Exception oException) {
                // An exception from a client handler is logged and thrown back to the inner
                // service's event raiser, and EndEvent is not logged in that case.
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
        
        /// <summary>
        /// Hold event
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        
        /// <summary>
        /// StatusUpdateEvent
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent {
            add {
                // As with DirectIOEvent, the inner subscription is created only for the first
                // client handler.
                if (this.TraceStatusUpdateEvent == null) {
                    this.m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
                }
                this.TraceStatusUpdateEvent += value;
            }
            remove {
                this.TraceStatusUpdateEvent -= value;
                // The inner subscription is dropped only once no client handler remains, relying
                // on delegate equality for the removal.
                if (this.TraceStatusUpdateEvent == null) {
                    this.m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
                }
            }
        }
        
        /// <summary>
        /// Event
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e) {
            // Status updates get an index from the shared counter, just as method calls do.
            long lIndex = this.GetCallIndex();
            try {
                // The event arguments are logged before dispatch and again after it, through
                // EndEvent.
                this.m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);
                if (this.TraceStatusUpdateEvent != null) {
                    // Handlers are invoked with the inner sender and the original arguments.
                    this.TraceStatusUpdateEvent(sender, e);
                }
                this.m_objHelper.EndEvent(lIndex, "StatusUpdateEvent", e);
            }
            catch(Exception oException) {
                // A failing handler's exception is recorded under this event's index and thrown
                // again to the inner service.
                this.m_objHelper.ThrowException(lIndex, oException);
                throw oException;
            }
        }
    }
}
