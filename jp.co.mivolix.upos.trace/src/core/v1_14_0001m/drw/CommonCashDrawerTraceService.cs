/*
 * Wraps an inner cash drawer service object and writes a trace entry around the property accesses,
 * method calls and events it forwards. Each property accessor and method takes a call index from a
 * counter shared by all instances in the process. It logs the call through the helper, delegates
 * to the inner service, then logs the return value or the exception before rethrowing it. Open
 * reads trace settings from configuration and starts the trace before forwarding, and Close ends
 * it after a successful inner Close. A derived class must assign the inner service and the device
 * name in its constructor. The two events subscribe to the inner service only while the
 * application has handlers attached.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.drw
{
    /// <summary>
    /// Abstract because the base constructor cannot create the inner service. A derived constructor
    /// must assign m_objInnerService and m_strDeviceName before any member is used. The base
    /// constructor has already created m_objHelper by then, so the derived constructor can use it.
    /// </summary>
    public abstract class CommonCashDrawerTraceService : CashDrawer 
    {
        /// <summary>
        /// The field is static, so one sequence of call indexes is shared by every instance of
        /// every derived trace service in the process. Indexes from two drawers therefore
        /// interleave rather than each starting at 1.
        /// </summary>
        protected static long g_lCallIndex;
        /// <summary>
        /// Guards g_lCallIndex. The static constructor creates it, so it exists before any instance
        /// can ask for an index.
        /// </summary>
        protected static Object g_objCountLock;

        /// <summary>
        /// Target of every forwarded call. It stays null until the derived constructor assigns it.
        /// A call made before then fails with a NullReferenceException inside the try, which is
        /// logged and rethrown like any other failure.
        /// </summary>
        protected CashDrawer m_objInnerService;
        /// <summary>
        /// Writes all trace entries. The base constructor creates it and the finalizer clears it.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// Fixed to "CashDrawer" by the constructor, while the device name comes from the derived
        /// class. Open passes both, with the logical name, to InitializeDeviceInformation.
        /// </summary>
        protected string m_strDeviceCategory;
        protected string m_strDeviceName;

        static CommonCashDrawerTraceService()
        {
            g_objCountLock = new object();
        }

		/// <summary>
		/// 呼出しインデックスのカウントを取得する。
		/// </summary>
        protected static long GetCallIndexCount()
        {
            // The increment and the read happen under the same lock, so two threads can never
            // receive the same index. The first index handed out is 1, because the counter starts
            // at 0.
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }

        public CommonCashDrawerTraceService()
        {
            // Created here rather than in a derived class, because the derived constructor body
            // runs after this one and needs the helper to create the inner service.
            m_objHelper = new CommonTraceServiceHelper();
            m_strDeviceCategory = "CashDrawer";
        }

        ~CommonCashDrawerTraceService()
        {
            // Drops the references to the inner service and helper when the wrapper is finalized;
            // nothing else is released here.
            m_objInnerService = null;
            m_objHelper = null;
        }

		/// <summary>
		/// コール毎に発行される呼出しインデックスを取得する。
		/// </summary>
		/// <returns></returns>
        protected long GetCallIndex()
        {
            long lIndex = 0;
            // The shared counter advances only while the helper reports trace mode. Otherwise
            // every call is logged with index 0. For example, if the counter stands at 7 and
            // tracing is off for ten calls, those calls all get 0, and the next traced call gets
            // 8.
            if (m_objHelper.IsTraceMode())
            {
                lIndex = GetCallIndexCount();
            }
            return lIndex;
        }

		/// <summary>
		/// 機能の搭載有無を表すプロパティです。
        /// 
        /// このプロパティは引き出し開閉のステータス監視機能を搭載しているかどうかの
        /// 一般情報を返します。これは特定の実装に独立しているので、アプリケーションは
        /// 実際のデバイスに関係なくこのプロパティをアクセスできます。
        /// 
        /// 値はデバイスがステータス監視をサポートしていればTrueです。
		/// </summary>
        public override bool CapStatus 
        { 
            get 
            {
                // Every getter follows this pattern: take an index, log the property request, read
                // the value from the inner service, then log the value returned. If the read
                // throws, the request entry has no matching return entry, only an exception entry.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatus");
                    bool bValue = m_objInnerService.CapStatus;
                    // The true flag marks that a value was returned. Setters and void methods pass
                    // false with null instead.
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatus", true, bValue);
                    return bValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    // After logging, the same exception object is rethrown, so the caller sees the
                    // inner service's exception type rather than a wrapper around it.
                    throw e;
                }
            }
        }

		/// <summary>
		/// 機能の搭載有無を表すプロパティです。
        /// 
        /// このプロパティは開閉マルチプルドロアーのステータス監視機能を搭載しているかどうかの
        /// 一般情報を返します。これは特定の実装に独立しているので、アプリケーションは
        /// 実際のデバイスに関係なくこのプロパティをアクセスできます。
        /// 
        /// 値はマルチプルドロアーのステータス監視をサポートしていればTrueです。
		/// </summary>
        public override bool CapStatusMultiDrawerDetect 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatusMultiDrawerDetect");
                    bool bValue = m_objInnerService.CapStatusMultiDrawerDetect;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatusMultiDrawerDetect", true, bValue);
                    return bValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// 引き出しの開閉状態を表すプロパティです。
        /// 
        /// 値が引き出し開でTrue、引き出し閉でFalseです。
        /// このプロパティはデバイスがCapStatus属性によりステータス監視をサポートしている場合のみ有効です。
		/// </summary>
        public override bool DrawerOpened 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DrawerOpened");
                    bool bValue = m_objInnerService.DrawerOpened;
                    m_objHelper.ReturnFunction(lCallIndex, "DrawerOpened", true, bValue);
                    return bValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// 機能の搭載有無を表すプロパティです。
        /// 
        /// このプロパティは、電源の管理方法を表す能力を記述します。
        /// 電源レポート情報がどの程度デバイスから入手可能なのかの
        /// 一般情報を返します。
        /// これは特定の実装に独立しているので、アプリケーションは
        /// 実際のデバイスに関係なくこのプロパティをアクセスできます。
        /// 
        /// 定義値
        /// PowerReporting.None        物理的なパワーデバイスがない。
        /// PowerReporting.Standard    物理的な雪?ーデバイスがあり、
        ///                                     プログラムによるON/OFFの制御が
        ///                                     可能。
        /// PowerReporting.Advanced    物理的な雪?ーデバイスがあり、
        ///                                     プログラムによるON/OFFの制御と
        ///                                     状態の遷移検査が可能。
		/// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
                    // The enum value is passed to the helper as an object, so the helper receives
                    // it boxed.
                    PowerReporting lValue = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, lValue);
                    return lValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// 機能の搭載有無を表すプロパティです。
        /// 
        /// このプロパティはこの実装が統計情報をサポートしているのかの一般情報を返します。
        /// 
        /// これは特定の実装に独立しているので、アプリケーションは
        /// 実際のデバイスに関係なくこのプロパティをアクセスできます。
        /// 
        /// 値は統計をサポートしていればTrueです。
		/// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
                    bool lValue = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, lValue);
                    return lValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// 機能の搭載有無を表すプロパティです。
        /// 
        /// このプロパティはUpdateStatisticsメソッドを使用して、
        /// デバイスに特定の統計を送信する機能をサポートするか
        /// の一般情報を返します。
        /// これは特定の実装に独立しているので、アプリケーションは
        /// 実際のデバイスに関係なくこのプロパティをアクセスできます。
        /// 
        /// 値はUpdateStatisticsメソッドによってデバイス情報の更新をサポートしていればTrueです。
		/// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
                    bool lValue = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, lValue);
                    return lValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// ユーザインタフェースに出力するための最後に実行したデバイスヘルスチェックに関する記述テキストを
		/// 格納したプロパティです。
		/// </summary>
        public override string CheckHealthText 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
                    // The inner service's string is logged and returned as it is, including null.
                    string strValue = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, strValue);
                    return strValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// クレームの状態を表すプロパティです。
		/// </summary>
        public override bool Claimed 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");
                    bool bValue = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, bValue);
                    return bValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// デバイスを記述した文字列を参照するプロパティ。
		/// </summary>
        public override string DeviceDescription 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
                    string strValue = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, strValue);
                    return strValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// デバイスを使用可能にするかどうかを表すプロパティ。
		/// </summary>
        public override bool DeviceEnabled 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
                    bool bValue = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, bValue);
                    return bValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            set 
            {
                // Setters use the same index pattern as getters. CallSetProperty records the
                // requested value before the inner service sees it, so a rejected value still
                // appears in the trace, followed by the exception entry.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    // No value flows back from a setter, hence false and null.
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
		/// デバイスの名前を参照するプロパティ。
		/// </summary>
        public override string DeviceName 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
                    string strValue = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, strValue);
                    return strValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// イベントコールバックをフリーズするかを指定するプロパティ。フリーズした後にデバイスが受信する
        /// データをイベントキューに集積し、フリーズが解除された後にアプリケーションに送信されます。
		/// </summary>
        public override bool FreezeEvents 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
                    bool bValue = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, bValue);
                    return bValue;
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
                    // Freezing is handled entirely by the inner service. Events it holds back
                    // reach the application later through the forwarding handlers at the end of
                    // this class.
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
		/// 電源遷移イベントをアプリケーションに返すか返さないかを表す電源通知状態を、
        /// 設定、取得するプロパティ。
        /// 値は Disabled:処理しない   Enabled:遷移処理する
		/// </summary>
        public override PowerNotification PowerNotify 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
                    PowerNotification lValue = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, lValue);
                    return lValue;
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
                    // The value is forwarded unchanged, so the inner service alone decides whether
                    // the requested notification mode is accepted.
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
		/// 物理デバイスの電源状態を示すプロパティ
        /// CapPowerReportingが「物理パワーデバイスなし」および「物理パワーデバイスあり、制御のみ可能」のいずれかである場合、
        /// このプロパティには常に「不明」が設定されます。
        /// CapPowerReportingが「物理パワーデバイスあり、制御および状態移行確認が可能」の場合、このプロパティには、物理パワーデバイスの電源状態が
        /// 反映されます。
        /// 
        /// Unknown      不明
        /// Online       オンライン
        /// Offline      オフライン
        /// Off          OFFステータス
        /// OffOffline   OFFステータス/オフライン
		/// </summary>
        public override PowerState PowerState 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerState");
                    PowerState lValue = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, lValue);
                    return lValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// Service　Objectの説明を参照するプロパティ。
		/// </summary>
        public override string ServiceObjectDescription 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
                    string strValue = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, strValue);
                    return strValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// Service　Objectのモジュールバージョンを参照するプロパティです。
		/// </summary>
        public override System.Version ServiceObjectVersion 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
                    Version oValue = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, oValue);
                    return oValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// デバイスの状態を参照するプロパティです。
		/// </summary>
        public override ControlState State 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");
                    ControlState lValue = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lCallIndex, "State", true, lValue);
                    return lValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }


		/// <summary>
		/// ドロアーを閉じたことを待つ関数です。
		/// </summary>
		/// <param name="beepTimeout"></param>
		/// <param name="beepFrequency"></param>
		/// <param name="beepDuration"></param>
		/// <param name="beepDelay"></param>
        public override void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Arguments are boxed into an object array in declaration order, so the trace
                // lists them in the same order as the signature.
                m_objHelper.CallMethod(lCallIndex, "WaitForDrawerClose", new object[] { beepTimeout, beepFrequency, beepDuration, beepDelay });
                m_objInnerService.WaitForDrawerClose(beepTimeout, beepFrequency, beepDuration, beepDelay);
                m_objHelper.ReturnFunction(lCallIndex, "WaitForDrawerClose", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// ドロアーを開く関数です。
		/// </summary>
        public override void OpenDrawer() 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // A method without parameters passes null rather than an empty array as its
                // argument list.
                m_objHelper.CallMethod(lCallIndex, "OpenDrawer", null);
                m_objInnerService.OpenDrawer();
                m_objHelper.ReturnFunction(lCallIndex, "OpenDrawer", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 指定した統計情報の値を更新する関数です。
		/// </summary>
		/// <param name="statistics"></param>
		/// <param name="value"></param>
        public override void UpdateStatistics(StatisticCategories statistics, object value) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The statistics category and value are logged before the update, so a value the
                // inner service rejects is still recorded.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics, value });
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
		/// 指定した統計情報の値を更新する関数です。
		/// </summary>
		/// <param name="statistics"></param>
        public override void UpdateStatistics(Statistic[] statistics) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The whole Statistic array is one element of the argument list, so the helper
                // receives the array reference itself rather than its items spread out.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });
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
		/// 名前を識別子として統計情報を更新する関数です。
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
        public override void UpdateStatistic(string name, object value) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", new object[] { name, value });
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 名前を識別子として統計情報を取得する関数です。
		/// </summary>
		/// <param name="statistic"></param>
		/// <returns></returns>
        public override string RetrieveStatistic(string statistic) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", new object[] { statistic });
                string strRet = m_objInnerService.RetrieveStatistic(statistic);
                // The string returned by the inner service is logged in full and returned
                // unchanged.
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, strRet);
                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 名前を識別子として統計情報を取得する関数です。
		/// </summary>
		/// <param name="statistics"></param>
		/// <returns></returns>
        public override string RetrieveStatistics(string[] statistics) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Same logging shape as the other RetrieveStatistics overloads. All of them log
                // under the same method name and differ only in the logged argument list.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
                string strRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRet);
                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 統計情報をカテゴリを指定して取得する関数です。
		/// </summary>
		/// <param name="statistics"></param>
		/// <returns></returns>
        public override string RetrieveStatistics(StatisticCategories statistics) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
                string strRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRet);
                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 全ての統計情報を取得する関数です。
		/// </summary>
		/// <returns></returns>
        public override string RetrieveStatistics() 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // With no arguments the trace entry carries null, which is how this overload can
                // be told apart from the others in the log.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                string strRet = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strRet);
                return strRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 名前を識別子として統計情報をリセットする関数です。
		/// </summary>
		/// <param name="statistic"></param>
        public override void ResetStatistic(string statistic) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Reset methods log only the request and a void return. Whatever the inner service
                // does with unknown names shows up only as an exception entry.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", new object[] { statistic });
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
		/// 名前を識別子として統計情報をリセットする関数です。
		/// </summary>
		/// <param name="statistics"></param>
        public override void ResetStatistics(string[] statistics) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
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
		/// カテゴリを指定して統計情報をリセットする関数です。
		/// </summary>
		/// <param name="statistics"></param>
        public override void ResetStatistics(StatisticCategories statistics) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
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
		/// 全ての統計情報をリセットする関数です。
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
		/// デバイスを占領しているサービスオブジェクトを解放する関数です。
		/// </summary>
        public override void Release() 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Release", null);
                // Release is forwarded without touching the trace state; only Close ends the
                // trace.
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
		/// ベンダー固有のコマンドをデバイスに送る直接I/Oのメソッドです。
		/// </summary>
		/// <param name="command"></param>
		/// <param name="data"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
        public override DirectIOData DirectIO(int command, int data, object obj) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Command, data and object are logged as given, and the DirectIOData the inner
                // service returns is logged and handed back as the same object.
                m_objHelper.CallMethod(lCallIndex, "DirectIO", new object[] { command, data, obj });
                DirectIOData oRet = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, oRet);
                return oRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// デバイスに接続するサービスオブジェクトの初期化を行うメソッドです。
		/// </summary>
        public override void Open() 
        {
            #region トレース開始

            // Each configuration lookup may return null when the property is absent. The three
            // values set the trace file, its size limit in kilobytes and whether tracing is on.
            string strFile = GetConfigurationProperty("mivolix.trace.file");		//トレースファイル名取得
            string strMaxss = GetConfigurationProperty("mivolix.trace.max.size");	//トレース最大サイズ取得
            string strTracing = GetConfigurationProperty("mivolix.tracing");		//トレース情報出力切換え取得

            int iMaxsize = 0;
            // Tracing stays off unless all three settings are present and both numbers parse.
            bool bTrEvent = false;		//トレース情報出力しない

            // One missing setting is enough to keep the defaults of size 0 and tracing off, even
            // if the other two are present.
            if (strFile != null && strMaxss != null && strTracing != null)
            {
                try
                {
                    // The setting is in kilobytes. For example, "512" becomes 512 × 1024 = 524288
                    // bytes.
                    iMaxsize = int.Parse(strMaxss) * 1024;		//キロバイトからバイトに変換
                    bTrEvent = bool.Parse(strTracing);
                }
                catch
                {
                    // Either parse failing turns tracing off, but a size that already parsed is
                    // kept. For example, size "100" with tracing "yes" gives iMaxsize 102400 and
                    // bTrEvent false, because bool.Parse accepts only "True" or "False" in any
                    // letter case.
                    bTrEvent = false;
                }
            }

            string strLogicalName = null;
            #endregion

            #region トレース基本情報設定
            // The logical name comes from configuration and may be null. It is passed on without
            // checks.
            strLogicalName = GetConfigurationProperty("LogicalName");

            // Device category, device name and logical name must be set on the helper before the
            // trace starts, so that the entries written by StartTrace and later calls carry them.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);

            // The trace is started before the call index is taken, so the Open call itself is
            // indexed according to the trace mode that StartTrace leaves the helper in.
            m_objHelper.StartTrace(bTrEvent, strFile, iMaxsize);
            #endregion

            long lCallIndex = GetCallIndex();
            try
            {
                // Unlike the other members, Open logs its call only after the configuration reads
                // and trace start above; those steps write no call entry of their own.
                m_objHelper.CallMethod(lCallIndex, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                // A failed inner Open ends the trace right after logging the exception, so a later
                // Open starts it again from the configuration.
                m_objHelper.EndTrace();
                throw e;
            }
        }

		/// <summary>
		/// デバイスのサービスオブジェクトの開放を行うメソッドです。
		/// </summary>
        public override void Close() 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
                // EndTrace runs only after the inner Close returns and its return is logged. If
                // the inner Close throws, the exception is logged and the trace stays open.
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// クレームするメソッドです。
		/// </summary>
		/// <param name="timeout"></param>
        public override void Claim(int timeout) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The timeout is forwarded unchanged; how negative or zero values behave is up to
                // the inner service.
                m_objHelper.CallMethod(lCallIndex, "Claim", new object[] { timeout });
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
		/// ユーザインタフェースに出力するためのデバイスヘルスチェックを開始するメソッド。
		/// </summary>
		/// <param name="level"></param>
		/// <returns></returns>
        public override string CheckHealth(HealthCheckLevel level) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", new object[] { level });
                // The health text is logged and returned as the inner service produced it.
                string strValue = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, strValue);
                return strValue;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 機能の搭載有無を表すプロパティです。
        /// 
        /// このプロパティは、CompareFirmwareVersionメソッドを使用して
        /// ファームウェアのバージョンを比較可能かどうかの情報を返します。
		/// </summary>
        public override bool CapCompareFirmwareVersion 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
                    bool bValue = m_objInnerService.CapCompareFirmwareVersion;
                    // This getter logs the flag in its string form, "True" or "False", while the
                    // value returned to the caller stays a bool.
                    string strValue = bValue.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strValue);
                    return bValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// 機能の搭載有無を表すプロパティです。
        /// 
        /// このプロパティはUpdateFirmwareメソッドを使用して
        /// ファームウェアを更新可能かどうか情報を返します。
		/// </summary>
        public override bool CapUpdateFirmware 
        { 
            get 
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
                    bool bValue = m_objInnerService.CapUpdateFirmware;
                    // Same as CapCompareFirmwareVersion: the trace receives the string form of the
                    // flag, not the bool itself.
                    string strValue = bValue.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strValue);
                    return bValue;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

		/// <summary>
		/// 指定されたファームウェアファイルのバージョンと
        /// デバイスに格納されているバージョンとを比較します。
		/// </summary>
		/// <param name="firmwareFileName">ファームウェアのバージョン比較を行うファイル名</param>
		/// <returns>firmwareFileNameに指定されたファイルに記録されているファームウェア・バージョンと、
		/// 現在デバイスにロードされているファームウェア・バージョンとの比較結果。</returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", new object[] { firmwareFileName });
                CompareFirmwareResult lRet = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // The end of this call is logged through CallEndMethod with the file name and the
                // comparison result, not through ReturnFunction.
                m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", new object[] { firmwareFileName, lRet });
                return lRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// 指定したファームウェアファイルで、デバイスのファームウェアバージョンを更新するメソッドです。
		/// </summary>
		/// <param name="firmwareFileName">ファームウェアの変更を行うファイル名</param>
        public override void UpdateFirmware(string firmwareFileName) 
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", new object[] { firmwareFileName });
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // The end entry repeats the file name, because this method has no return value to
                // record.
                m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", new object[] { firmwareFileName });
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

		/// <summary>
		/// デバイス固有のイベントを発行する場合に発生するイベント。
		/// </summary>
        public override event DirectIOEventHandler DirectIOEvent 
        {
            add
            {
                // The wrapper subscribes to the inner service only when the first application
                // handler arrives. However many handlers are added, the inner service holds one
                // forwarding subscription.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                // Adding the same handler twice adds it twice to the multicast delegate, so it
                // runs twice per event.
                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;
                // After the last application handler is removed, the forwarding handler is
                // detached, so the inner service no longer calls into this wrapper.
                if (TraceDirectIOEvent == null)
                {
                    // A new delegate instance works for removal, because delegates compare equal
                    // when they point to the same target object and method.
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

		/// <summary>
		/// デバイス固有のイベントを発行する場合に発生するイベント。
		/// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

		/// <summary>
		///  デバイス固有のイベントを発行する場合に発生するイベント。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Each forwarded event gets its own call index. Fire and end entries bracket the
                // application handlers, so anything those handlers call is logged between them.
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    // The sender passed in by the inner service is forwarded as is, so handlers
                    // receive the inner service as the sender, not this wrapper.
                    TraceDirectIOEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch (Exception oException)
            {
                m_objHelper.ThrowException(lCallIndex, oException);
                // An exception from an application handler is logged and rethrown into the inner
                // service's event-raising code. The end entry is then skipped.
                throw oException;
            }
        }

		/// <summary>
		/// アプリケーションにステータスを通知するイベント。
		/// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent 
        {
            add
            {
                // Same subscribe-on-first-handler scheme as DirectIOEvent, so the inner service
                // holds at most one forwarding subscription from this wrapper.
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
                    // Detaching happens only when the application's handler list becomes empty.
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

		/// <summary>
		/// アプリケーションにステータスを通知するイベント。
		/// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

		/// <summary>
		/// アプリケーションにステータスを通知するイベント。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Status updates are traced like DirectIO events: a fire entry, the application
                // handlers, then an end entry under the same index.
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception oException)
            {
                m_objHelper.ThrowException(lCallIndex, oException);
                throw oException;
            }
        }
    }
}
