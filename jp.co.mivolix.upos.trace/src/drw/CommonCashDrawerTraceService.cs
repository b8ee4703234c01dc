/*
 * Wraps an inner CashDrawer service object and forwards the overridden properties, methods and
 * events to it, recording each call through a trace helper. Each member takes a call number, logs
 * the entry with its name and arguments, and calls the inner service. It then logs the result, or
 * on an exception logs that exception and rethrows it. A derived class supplies the inner service
 * and device name. Open reads the tracing settings from configuration and starts the trace before
 * forwarding, and Close ends it only after a successful forward. Inner events reach this object's
 * subscribers through private events, and the relay to the inner service is hooked only while
 * subscribers exist.
 */
using System;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
 
namespace jp.co.mivolix.upos.trace.drw
{
    /// <summary>
    /// トレース処理付き CashDrawer サービスオブジェクトの共通処理を提供するクラスです。
    /// </summary>
    public abstract class CommonCashDrawerTraceService : CashDrawer
    {
        /// <summary>
        /// Service object that does the real work. It stays null until a derived constructor
        /// assigns it, and every forwarding member dereferences it, so a subclass must set it in
        /// its constructor.
        /// </summary>
        protected  CashDrawer             m_objInnerService;
        /// <summary>
        /// Trace helper created in the base constructor. It already exists when a derived
        /// constructor body runs, so a subclass can use it to create the inner service.
        /// </summary>
        protected  CommonTraceServiceHelper m_objHelper;
        
        /// <summary>
        /// Category handed to the helper when Open initializes the device information; the
        /// constructor sets it to the device class name.
        /// </summary>
        protected string                 m_strDeviceCategory;
        /// <summary>
        /// Set by the derived class and passed at Open together with the configured logical name;
        /// it stays null if a subclass never assigns it.
        /// </summary>
        protected string                 m_strDeviceName;
        
        /// <summary>
        /// Call counter declared static, so one counter is shared by every instance of this class
        /// and of its subclasses. It advances only for calls made while the helper reports trace
        /// mode.
        /// </summary>
        protected static long               g_lCallIndex;
        /// <summary>
        /// Lock guarding the shared counter. The static constructor creates it, so it exists before
        /// any instance can number a call.
        /// </summary>
        protected static object             g_objCountLock;
        
        /// <summary>
        /// 関数呼び出しカウント
        /// </summary>
        static CommonCashDrawerTraceService()
        {
            g_objCountLock  = new Object();
        }
        
        /// <summary>
        /// 関数呼び出しカウントの取得を行います。
        /// </summary>
        /// <returns></returns>
        protected static long GetCallIndexCount()
        {
            // Incrementing and reading inside the lock makes them one step, so two threads tracing
            // at once get different numbers; a 64-bit increment on its own is not guaranteed
            // atomic on every platform.
            lock(g_objCountLock)
            {
                g_lCallIndex ++;
                // Starting from the default of zero, the first traced call anywhere in the process
                // gets 1, the next gets 2, and so on across all instances.
                return g_lCallIndex;
            }
        }
        //==============================================//
        // コンストラクタ                               // 
        //==============================================// 
        #region "コンストラクタ"
        /// <summary>
        /// デフォルトコンストラクタです。
        /// </summary>
        public CommonCashDrawerTraceService()
        {
            // The helper is created here because this constructor runs before the derived
            // constructor body, which needs the helper to build the inner service.
            m_objHelper = new CommonTraceServiceHelper();
            // Only the category is fixed here; the device name comes from the subclass and the
            // logical name from configuration at Open.
            m_strDeviceCategory = "CashDrawer";
        }
        #endregion
        
        //==============================================//
        // デストラクタ                                 // 
        //==============================================// 
        #region "デストラクタ"
        /// <summary>
        /// デフォルトの終了処理です。
        /// </summary>
        ~CommonCashDrawerTraceService()
        {
            // The finalizer only drops the two references; it closes nothing and does not end a
            // trace.
            m_objInnerService = null;
            m_objHelper = null;
        }
        #endregion
        
        //==============================================//
        // 内部メソッド                                 // 
        //==============================================// 
        #region "内部メソッド"
        /// <summary>
        /// 関数コールカウントを取得します。
        /// </summary>
        /// <returns></returns>
        protected long GetCallIndex()
        {
            // Zero stands for an unnumbered call. When the helper is not in trace mode, the shared
            // counter is left untouched, so calls made while tracing is off consume no numbers.
            long objIdx = 0;

            if (m_objHelper.IsTraceMode())
            {
                objIdx = GetCallIndexCount();
            }

            return objIdx;
        }
        #endregion 

        //==============================================//
        // プロパティ                                   // 
        //==============================================// 
        #region 共通I/F プロパティ
        public override bool CapStatus
        {
            get 
            {
                // The same number goes to the entry, return and exception records of this read,
                // which ties the records of one call together in the trace.
                long objIdx = GetCallIndex();

                try
                {
                    // The read is logged before the inner service is touched, so a read that
                    // throws still has an entry record ahead of its exception record.
                    m_objHelper.CallGetProperty(objIdx, "CapStatus");

                    bool ret = m_objInnerService.CapStatus;

                    // The true flag goes with a returned value; setters and void methods pass
                    // false and null instead.
                    m_objHelper.ReturnFunction(objIdx, "CapStatus", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    // The exception is recorded under this call's number and then rethrown, so the
                    // caller still receives the exception of the same type that the inner service
                    // threw.
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool CapStatusMultiDrawerDetect
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "CapStatusMultiDrawerDetect");

                    // Same get sequence as CapStatus: number, entry record, inner read, return
                    // record.
                    bool ret = m_objInnerService.CapStatusMultiDrawerDetect;

                    m_objHelper.ReturnFunction(objIdx, "CapStatusMultiDrawerDetect", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool DrawerOpened
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "DrawerOpened");

                    // Nothing is cached here, so each read goes to the inner service and produces
                    // its own pair of trace records.
                    bool ret = m_objInnerService.DrawerOpened;

                    m_objHelper.ReturnFunction(objIdx, "DrawerOpened", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        #region PosCommon I/F プロパティ
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "CapPowerReporting");

                    // The enum value is passed to the helper as an object, so it is boxed for the
                    // return record and returned unboxed to the caller.
                    PowerReporting ret = m_objInnerService.CapPowerReporting;

                    m_objHelper.ReturnFunction(objIdx, "CapPowerReporting", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool CapStatisticsReporting
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "CapStatisticsReporting");

                    bool ret = m_objInnerService.CapStatisticsReporting;

                    m_objHelper.ReturnFunction(objIdx, "CapStatisticsReporting", true, ret);
                    
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool CapUpdateStatistics
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "CapUpdateStatistics");

                    bool ret = m_objInnerService.CapUpdateStatistics;

                    m_objHelper.ReturnFunction(objIdx, "CapUpdateStatistics", true, ret);
                    
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override string CheckHealthText
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "CheckHealthText");

                    // A null string from the inner service is recorded and returned unchanged; no
                    // substitute text is supplied here.
                    string ret = m_objInnerService.CheckHealthText;

                    m_objHelper.ReturnFunction(objIdx, "CheckHealthText", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool Claimed
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "Claimed");

                    // The inner service's claim state is returned directly; this wrapper keeps no
                    // claim state of its own.
                    bool ret = m_objInnerService.Claimed;

                    m_objHelper.ReturnFunction(objIdx, "Claimed", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override string DeviceDescription
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "DeviceDescription");

                    string ret = m_objInnerService.DeviceDescription;

                    m_objHelper.ReturnFunction(objIdx, "DeviceDescription", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool DeviceEnabled
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "DeviceEnabled");

                    bool ret = m_objInnerService.DeviceEnabled;

                    m_objHelper.ReturnFunction(objIdx, "DeviceEnabled", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
            set
            {
                long objIdx = GetCallIndex();

                try
                {
                    // The setter logs the new value before assigning it, so if the inner service
                    // rejects the value, the trace still shows what was attempted.
                    m_objHelper.CallSetProperty(objIdx, "DeviceEnabled", value);

                    m_objInnerService.DeviceEnabled = value;

                    // The value is not read back after assignment, so the return record of a
                    // setter carries no value.
                    m_objHelper.ReturnFunction(objIdx, "DeviceEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override string DeviceName
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "DeviceName");

                    string ret = m_objInnerService.DeviceName;

                    m_objHelper.ReturnFunction(objIdx, "DeviceName", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool FreezeEvents
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "FreezeEvents");

                    bool ret = m_objInnerService.FreezeEvents;

                    m_objHelper.ReturnFunction(objIdx, "FreezeEvents", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
            set
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(objIdx, "FreezeEvents", value);

                    // As with DeviceEnabled, the value is logged, assigned to the inner service,
                    // and followed by an empty return record.
                    m_objInnerService.FreezeEvents = value;

                    m_objHelper.ReturnFunction(objIdx, "FreezeEvents", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override PowerNotification PowerNotify
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "PowerNotify");

                    PowerNotification ret = m_objInnerService.PowerNotify;

                    m_objHelper.ReturnFunction(objIdx, "PowerNotify", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
            set
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallSetProperty(objIdx, "PowerNotify", value);

                    // The notification setting is stored only on the inner service; this class
                    // keeps no copy.
                    m_objInnerService.PowerNotify = value;

                    m_objHelper.ReturnFunction(objIdx, "PowerNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override PowerState PowerState
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "PowerState");

                    // Read-only here: the power state is taken from the inner service on each
                    // read, and no setter is offered.
                    PowerState ret = m_objInnerService.PowerState;

                    m_objHelper.ReturnFunction(objIdx, "PowerState", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override string ServiceObjectDescription
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "ServiceObjectDescription");

                    string ret = m_objInnerService.ServiceObjectDescription;

                    m_objHelper.ReturnFunction(objIdx, "ServiceObjectDescription", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override Version  ServiceObjectVersion
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "ServiceObjectVersion");

                    // The Version object from the inner service is passed both to the return
                    // record and to the caller.
                    Version ret = m_objInnerService.ServiceObjectVersion;

                    m_objHelper.ReturnFunction(objIdx, "ServiceObjectVersion", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override ControlState State
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "State");

                    // The control state reported is the inner service's, so it reflects Open,
                    // Claim and Close as the inner service handled them.
                    ControlState ret = m_objInnerService.State;

                    m_objHelper.ReturnFunction(objIdx, "State", true, ret);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }
        #endregion
        #endregion
        
        //==============================================//
        // メソッド                                     // 
        //==============================================// 
        #region 共通I/F メソッド
        public override void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay)
        {
            long objIdx = GetCallIndex();

            try
            {
                // All four beep arguments are logged in call order. The inner call can wait until
                // the drawer is closed, so the return record may come much later than the entry
                // record.
                m_objHelper.CallMethod(objIdx, "WaitForDrawerClose", beepTimeout, beepFrequency, beepDuration, beepDelay);

                m_objInnerService.WaitForDrawerClose( beepTimeout, beepFrequency, beepDuration, beepDelay);

                m_objHelper.ReturnFunction(objIdx, "WaitForDrawerClose", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void OpenDrawer()
        {
            long objIdx = GetCallIndex();

            try
            {
                // A null argument list is passed for calls without parameters; the parameterless
                // RetrieveStatistics, ResetStatistics, Release, Open and Close do the same.
                m_objHelper.CallMethod(objIdx, "OpenDrawer", null);

                m_objInnerService.OpenDrawer();

                m_objHelper.ReturnFunction(objIdx, "OpenDrawer", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        #region PosCommon I/F メソッド
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long objIdx = GetCallIndex();

            try
            {
                // The category and value are logged as two separate arguments.
                m_objHelper.CallMethod(objIdx, "UpdateStatistics", statistics, value);

                m_objInnerService.UpdateStatistics(statistics, value);

                m_objHelper.ReturnFunction(objIdx, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void UpdateStatistics(Statistic[] statistics)
        {
            long objIdx = GetCallIndex();

            try
            {
                // The array is wrapped in a one-element object array so that it is logged as a
                // single argument instead of being taken as the argument list itself. The string[]
                // overloads below do the same.
                m_objHelper.CallMethod(objIdx, "UpdateStatistics", new object[] { statistics });

                m_objInnerService.UpdateStatistics(statistics);

                m_objHelper.ReturnFunction(objIdx, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void UpdateStatistic(string name, object value)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "UpdateStatistic", name, value);

                // The statistic name and value are forwarded unchecked; any rule about valid names
                // is left to the inner service.
                m_objInnerService.UpdateStatistic(name, value);

                m_objHelper.ReturnFunction(objIdx, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override string RetrieveStatistic(string statistic)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "RetrieveStatistic", statistic);

                // The returned string is recorded first and then given to the caller.
                string ret = m_objInnerService.RetrieveStatistic(statistic);

                m_objHelper.ReturnFunction(objIdx, "RetrieveStatistic", true, ret);
                
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override string RetrieveStatistics(string[] statistics)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "RetrieveStatistics", new object[] { statistics });

                string ret = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(objIdx, "RetrieveStatistics", true, ret);

                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "RetrieveStatistics", statistics);

                // This overload selects statistics by category, while the string[] overload above
                // selects them by name; both are traced under the same method name.
                string ret = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(objIdx, "RetrieveStatistics", true, ret);

                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override string RetrieveStatistics()
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "RetrieveStatistics", null);

                string ret = m_objInnerService.RetrieveStatistics();

                m_objHelper.ReturnFunction(objIdx, "RetrieveStatistics", true, ret);

                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void ResetStatistic(string statistic)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "ResetStatistic", statistic);

                m_objInnerService.ResetStatistic(statistic);

                m_objHelper.ReturnFunction(objIdx, "ResetStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void ResetStatistics(string[] statistics)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "ResetStatistics", new object[] { statistics });

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(objIdx, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void ResetStatistics(StatisticCategories statistics)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "ResetStatistics", statistics);

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(objIdx, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void ResetStatistics()
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "ResetStatistics", null);

                m_objInnerService.ResetStatistics();

                m_objHelper.ReturnFunction(objIdx, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void Release()
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "Release", null);

                // Release is traced like any other call. Unlike Close, it leaves the trace
                // running.
                m_objInnerService.Release();

                m_objHelper.ReturnFunction(objIdx, "Release", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }
        #endregion
        #endregion

        #region 共通I/F 拡張メソッド
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "DirectIO", command, data, obj);

                // The DirectIOData result is passed on exactly as the inner service returned it.
                // The command, data and obj values are logged before the call runs.
                DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);

                m_objHelper.ReturnFunction(objIdx, "DirectIO", true, ret);

                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }
        #endregion
        
        //==============================================//
        // 標準メソッド                                 // 
        //==============================================// 
        #region ライフサイクル制御 標準メソッド
        /// <summary>
        /// 指定された CashDrawer オブジェクトで、トレース処理をしながらオープンを行います。
        /// </summary>
        public override void Open()
        {
            // Tracing settings come from this service's configuration entries, and all three must
            // be present for tracing to be turned on.
            string strTraceFile  = GetConfigurationProperty("mivolix.trace.file");
            string strTraceSize  = GetConfigurationProperty("mivolix.trace.max.size");
            string strTraceMode  = GetConfigurationProperty("mivolix.tracing");

            int intTraceSize = 0;
            bool blnTraceMode = false;

            // For example, a size of "512" and a tracing value of "true" give a limit of 512 *
            // 1024 = 524288 with tracing on. If any entry is missing, the size stays 0 and tracing
            // stays off.
            if ((strTraceFile != null) && (strTraceSize != null) && (strTraceMode != null))
            {
                try
                {
                    // The configured size is scaled by 1024 before it reaches StartTrace.
                    intTraceSize = int.Parse(strTraceSize) * 1024;
                    blnTraceMode = bool.Parse(strTraceMode);
                }
                catch
                {
                    // A size or flag that fails to parse turns tracing off instead of failing
                    // Open. If only the flag is bad, the size already parsed is still passed on.
                    blnTraceMode = false;
                }
            }

            // デバイス名の取得
            string strDeviceName = null;

            // This logical name goes to the helper together with the fixed category and the
            // subclass device name. It is not checked for null.
            strDeviceName = GetConfigurationProperty("LogicalName");

            // デバイスの情報を再設定
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strDeviceName);

            // トレース開始
            m_objHelper.StartTrace(blnTraceMode, strTraceFile, intTraceSize);

            // The call number is taken only after StartTrace, because GetCallIndex asks the helper
            // whether tracing is on. Numbering earlier would use the mode that was in effect
            // before this Open.
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "Open", null);

                // Trace setup happens before the inner Open, so the Open call itself appears in
                // the trace.
                m_objInnerService.Open();

                m_objHelper.ReturnFunction(objIdx, "Open", false, null);
            }
            catch (Exception e)
            {
                // If the inner Open fails, the exception is recorded first and the trace is then
                // ended, so a failed Open leaves no trace running.
                m_objHelper.ThrowException(objIdx, e);

                // トレース停止
                m_objHelper.EndTrace();

                throw e;
            }
        }

        /// <summary>
        /// 指定された CashDrawer オブジェクトで、トレース処理をしながらクローズを行います。
        /// </summary>
        public override void Close()
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "Close", null);

                m_objInnerService.Close();

                // EndTrace runs only after a successful inner Close and its return record. If
                // Close throws, the exception is recorded and tracing continues.
                m_objHelper.ReturnFunction(objIdx, "Close", false, null);

                // トレース停止
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void Claim(int timeout)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "Claim", timeout);

                // The timeout is logged as given; its meaning and allowed range are left to the
                // inner service.
                m_objInnerService.Claim(timeout);

                m_objHelper.ReturnFunction(objIdx, "Claim", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }
        #endregion

        #region 診断メソッド 標準メソッド
        public override string CheckHealth(HealthCheckLevel level)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "CheckHealth", level);

                // The health report text from the inner service is recorded in the return record
                // and also returned.
                string ret = m_objInnerService.CheckHealth(level);

                m_objHelper.ReturnFunction(objIdx, "CheckHealth", true, ret);

                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }
        #endregion

        #region EPSON拡張 ライフサイクル制御 標準プロパティ
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "CapCompareFirmwareVersion");

                    bool ret = m_objInnerService.CapCompareFirmwareVersion;

                    // Unlike the other bool getters, this one logs the result in its string form,
                    // "True" or "False", while returning the bool itself.
                    string strResult = ret.ToString();

                    m_objHelper.ReturnFunction(objIdx, "CapCompareFirmwareVersion", true, strResult);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }

        public override bool CapUpdateFirmware
        {
            get
            {
                long objIdx = GetCallIndex();

                try
                {
                    m_objHelper.CallGetProperty(objIdx, "CapUpdateFirmware");

                    bool ret = m_objInnerService.CapUpdateFirmware;

                    // Same string-form logging as CapCompareFirmwareVersion.
                    string strResult = ret.ToString();

                    m_objHelper.ReturnFunction(objIdx, "CapUpdateFirmware", true, strResult);

                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(objIdx, e);
                    throw e;
                }
            }
        }
        #endregion


        #region EPSON拡張 ライフサイクル制御 標準メソッド
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "CompareFirmwareVersion", firmwareFileName);

                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

                // Completion is recorded through CallEndMethod with the file name and the result,
                // instead of ReturnFunction as in the other methods.
                m_objHelper.CallEndMethod(objIdx, "CompareFirmwareVersion", firmwareFileName, ret);

                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }

        public override void UpdateFirmware(string firmwareFileName)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(objIdx, "UpdateFirmware", firmwareFileName);

                m_objInnerService.UpdateFirmware(firmwareFileName);

                // The end record repeats only the file name, because UpdateFirmware returns
                // nothing.
                m_objHelper.CallEndMethod(objIdx, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(objIdx, e);
                throw e;
            }
        }
        #endregion
        
        //==============================================//
        // 標準イベント                                 // 
        //==============================================// 
        #region 標準イベント
        #region EPSON拡張 イベント
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // The relay is hooked on the inner service only while this object has no
                // subscribers yet, so adding further subscribers does not add further relays.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }

                // Subscribers are stored in the private event, not on the inner service, so every
                // notification passes through the tracing relay.
                TraceDirectIOEvent += value;
            }

            remove
            {
                TraceDirectIOEvent -= value;

                // When the last subscriber leaves, the relay is detached. A new delegate to the
                // same method and target compares equal, so it removes the one added earlier.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// Holds this object's DirectIO subscribers; null means there are none.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// The inner service runs this relay. It records the event, forwards it with the original
        /// sender and arguments, then records the end under the same number.
        /// </summary>
        private void m_objInnerService_DirectIOEvent (object sender, DirectIOEventArgs e)
        {
            long objIdx = GetCallIndex();

            try
            {
                m_objHelper.FireEvent(objIdx, "DirectIOEvent", e);

                // The null check covers the case where no subscriber is left when the event
                // arrives; the event is still traced.
                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent (sender, e);
                }

                m_objHelper.EndEvent(objIdx, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                // An exception from a subscriber is recorded and rethrown into the inner service's
                // event raising, and the end record is skipped.
                m_objHelper.ThrowException(objIdx, ex);
                throw ex;
            }
        }
        #endregion
        #region EPSON拡張 ライフサイクル制御 標準イベント
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                // Same hookup rule as DirectIOEvent: the first subscriber attaches the single
                // relay to the inner service.
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }

                TraceStatusUpdateEvent += value;
            }

            remove
            {
                TraceStatusUpdateEvent -= value;

                if (TraceStatusUpdateEvent == null)
                {
                    // The relay is detached once no status subscribers remain, so the inner
                    // service stops calling into this object.
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long objIdx = GetCallIndex();

            try
            {
                // The status event is recorded before any subscriber sees it, so the trace shows
                // the event even if a subscriber throws.
                m_objHelper.FireEvent(objIdx, "StatusUpdateEvent", e);

                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }

                m_objHelper.EndEvent(objIdx, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(objIdx, ex);
                throw ex;
            }
        }
        #endregion
        #endregion
        }
}
