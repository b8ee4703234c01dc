/*
 * Wraps an inner MICR service object and forwards each overridden property, method and event to
 * it, recording every crossing through a shared trace helper. Each forwarded member draws a
 * sequence number, logs the entry, calls the inner object, logs the result, and on an exception
 * logs it under the same number and rethrows it. The sequence counter is static, so numbers are
 * unique across every instance of this class and its subclasses, and it advances only while the
 * helper reports trace mode. Open reads configuration and starts tracing before it forwards, and
 * Close ends tracing after a successful inner Close. Event subscriptions attach one forwarding
 * handler to the inner object for the first subscriber and detach it after the last one leaves.
 */
using Microsoft.PointOfService;
using System;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.micr
{
    /// <summary>
    /// MicrTraceService クラス。
    /// MICR クラスに対するトレースを取得する。
    /// </summary>
    public abstract class CommonMicrTraceService : Micr
    {
        /// <summary>デバイスインスタンス格納変数</summary>
        protected Micr m_objInnerService;
        /// <summary>ヘルパー格納変数</summary>
        protected CommonTraceServiceHelper m_objHelper;
        /// <summary>デバイスのカテゴリ</summary>
        protected string m_strDeviceCategory;
        /// <summary>デバイス名</summary>
        protected string m_strDeviceName;
        /// <summary>内部通番格納変数</summary>
        protected static long g_lCallIndex = 0;
        /// <summary>内部通番用ロックオブジェクト</summary>
        protected static object g_objCountLock = new object();

        /// <summary>
        /// 内部通番（シーケンス番号）を生成します。
        /// </summary>
        /// <returns>内部通番</returns>
        protected static long GetCallIndexCount()
        {
            // The new value is copied into a local while the lock is held, so each caller returns
            // the number its own increment produced. Reading g_lCallIndex after the lock could
            // return a number another thread had just taken. The first call in the process returns
            // 1. Because the field and the lock are static, all instances of this class and of any
            // subclass draw from one sequence.
            long outValue;
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                outValue = g_lCallIndex;
            }
            return outValue;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonMicrTraceService() : base()
        {
            // 初期化
            this.m_objHelper = new CommonTraceServiceHelper();
            // The category is fixed here. Open later passes it to the helper together with
            // m_strDeviceName and the logical name, so it must still be set when Open is called.
            this.m_strDeviceCategory = "Micr";
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommonMicrTraceService()
        {
            // 初期化
            this.m_objInnerService = null;
            // Only drops the two references, on the finalizer thread. It neither closes the inner
            // service nor ends the trace, so Close is still needed for both.
            this.m_objHelper = null;
        }

        /// <summary>
        /// 通番を取得する
        /// </summary>
        /// <returns>通番</returns>
        protected long GetCallIndex()
        {
            long ret = 0;
            // A number is drawn only while tracing is on; otherwise 0 is returned and the shared
            // counter does not move. For example, after traced calls numbered 1 to 5, any number
            // of untraced calls all get 0, and the next traced call gets 6. Every member calls
            // this first, so m_objHelper must not be null when any member runs; the constructor
            // sets it.
            if (m_objHelper.IsTraceMode())
            {
                ret = GetCallIndexCount();
            }
            return ret;
        }

        #region Properties

        /// <summary>
        /// AutoDisableの工程を取得します。
        /// </summary>
        /// <returns>AutoDisableの値</returns>
        public override bool AutoDisable
        {
            get
            {
                // Each getter follows the same four steps under one sequence number: log the read,
                // read the inner property, log the value with the flag true, and return it.
                // m_objInnerService is used without a null check, so it must refer to the wrapped
                // service before any property is read.
                long lCallIndex = GetCallIndex();
                try
                {
                    // The try block also covers the helper's own logging calls. A failure while
                    // logging the entry or the return therefore takes the same ThrowException path
                    // as a failure inside the inner service.
                    m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
                    bool ret = m_objInnerService.AutoDisable;
                    m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    // The exception is recorded under the same number as its entry. In the trace,
                    // a failed call shows an entry followed by an exception record instead of a
                    // return record, and the same exception object then reaches the caller.
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                // Setters log the requested value before assigning it, then log a return with the
                // flag false and no value. If the inner setter rejects the value, the entry record
                // still shows what was attempted.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "AutoDisable", value);
                    m_objInnerService.AutoDisable = value;
                    m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// AccountNumberの工程を取得します。
        /// </summary>
        /// <returns>AccountNumberの値</returns>
        public override string AccountNumber
        {
            get
            {
                // This is read-only here. Whatever string the inner service holds, null included,
                // is passed to the helper and then returned unchanged.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "AccountNumber");
                    string ret = m_objInnerService.AccountNumber;
                    m_objHelper.ReturnFunction(lCallIndex, "AccountNumber", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Amountの工程を取得します。
        /// </summary>
        /// <returns>Amountの値</returns>
        public override string Amount
        {
            get
            {
                // Amount is a string, not a number, so the caller and the trace receive it exactly
                // as the inner service formats it; nothing here parses or checks it.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Amount");
                    string ret = m_objInnerService.Amount;
                    m_objHelper.ReturnFunction(lCallIndex, "Amount", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// BankNumberの工程を取得します。
        /// </summary>
        /// <returns>BankNumberの値</returns>
        public override string BankNumber
        {
            get
            {
                // This is a pure pass-through with no validation. An empty or null bank number
                // from the inner service reaches the caller as it is.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "BankNumber");
                    string ret = m_objInnerService.BankNumber;
                    m_objHelper.ReturnFunction(lCallIndex, "BankNumber", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CapValidationDeviceの工程を取得します。
        /// </summary>
        /// <returns>CapValidationDeviceの値</returns>
        public override bool CapValidationDevice
        {
            get
            {
                // Capability flags are not cached here. Every read reaches the inner service and
                // produces its own entry and return records, each pair under a fresh sequence
                // number while tracing is on.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapValidationDevice");
                    bool ret = m_objInnerService.CapValidationDevice;
                    m_objHelper.ReturnFunction(lCallIndex, "CapValidationDevice", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CheckTypeの工程を取得します。
        /// </summary>
        /// <returns>CheckTypeの値</returns>
        public override CheckType CheckType
        {
            get
            {
                // The enum value is handed to the helper as an object, so how it appears in the
                // trace depends on the helper. The caller gets the typed value.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckType");
                    CheckType ret = m_objInnerService.CheckType;
                    m_objHelper.ReturnFunction(lCallIndex, "CheckType", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CountryCodeの工程を取得します。
        /// </summary>
        /// <returns>CountryCodeの値</returns>
        public override CheckCountryCode CountryCode
        {
            get
            {
                // This works like CheckType but for the CheckCountryCode enum. No range check is
                // made, so any value the inner service returns is passed through, defined or not.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CountryCode");
                    CheckCountryCode ret = m_objInnerService.CountryCode;
                    m_objHelper.ReturnFunction(lCallIndex, "CountryCode", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Epcの工程を取得します。
        /// </summary>
        /// <returns>Epcの値</returns>
        public override string Epc
        {
            get
            {
                // This adds no checks of its own: the string read from the inner service is logged
                // and returned as it is.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Epc");
                    string ret = m_objInnerService.Epc;
                    m_objHelper.ReturnFunction(lCallIndex, "Epc", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// RawDataの工程を取得します。
        /// </summary>
        /// <returns>RawDataの値</returns>
        public override string RawData
        {
            get
            {
                // The wrapper keeps no copy between reads. Reading RawData after
                // ClearInputProperties returns whatever the inner service holds at that moment.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RawData");
                    string ret = m_objInnerService.RawData;
                    m_objHelper.ReturnFunction(lCallIndex, "RawData", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// SerialNumberの工程を取得します。
        /// </summary>
        /// <returns>SerialNumberの値</returns>
        public override string SerialNumber
        {
            get
            {
                // SerialNumber, like TransitNumber below, is a plain pass-through: one logged
                // read, one logged result, and the same value returned.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SerialNumber");
                    string ret = m_objInnerService.SerialNumber;
                    m_objHelper.ReturnFunction(lCallIndex, "SerialNumber", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// TransitNumberの工程を取得します。
        /// </summary>
        /// <returns>TransitNumberの値</returns>
        public override string TransitNumber
        {
            get
            {
                // This is the last MICR data field. It follows the same pattern as SerialNumber,
                // with no formatting or trimming applied.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "TransitNumber");
                    string ret = m_objInnerService.TransitNumber;
                    m_objHelper.ReturnFunction(lCallIndex, "TransitNumber", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// DataCountの工程を取得します。
        /// </summary>
        /// <returns>DataCountの値</returns>
        public override int DataCount
        {
            get
            {
                // The int count is logged as the return value. A read made while an event handler
                // runs takes its own sequence number, separate from the one the event forwarder
                // drew.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DataCount");
                    int ret = m_objInnerService.DataCount;
                    m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// DataEventEnabledの工程を取得します。
        /// </summary>
        /// <returns>DataEventEnabledの値</returns>
        public override bool DataEventEnabled
        {
            get
            {
                // The read reflects the inner service's current flag; this wrapper stores no copy
                // of it.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
                    bool ret = m_objInnerService.DataEventEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                // The set is logged before the inner assignment. A DataEvent forwarded after this
                // point draws a higher sequence number than this set, so the trace keeps the order
                // in which the numbers were taken.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DataEventEnabled", value);
                    m_objInnerService.DataEventEnabled = value;
                    m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CapPowerReportingの工程を取得します。
        /// </summary>
        /// <returns>CapPowerReportingの値</returns>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                // The PowerReporting enum comes straight from the inner service and is logged as
                // an object before it is returned.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
                    PowerReporting ret = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CapStatisticsReportingの工程を取得します。
        /// </summary>
        /// <returns>CapStatisticsReportingの値</returns>
        public override bool CapStatisticsReporting
        {
            get
            {
                // This is a capability read with nothing cached, like the other Cap properties.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
                    bool ret = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CapUpdateStatisticsの工程を取得します。
        /// </summary>
        /// <returns>CapUpdateStatisticsの値</returns>
        public override bool CapUpdateStatistics
        {
            get
            {
                // This is forwarded as it is. Whether UpdateStatistics below succeeds is left to
                // the inner service and not checked against this flag.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
                    bool ret = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CheckHealthTextの工程を取得します。
        /// </summary>
        /// <returns>CheckHealthTextの値</returns>
        public override string CheckHealthText
        {
            get
            {
                // Every read goes to the inner service. It reflects any CheckHealth call, whether
                // made through this wrapper or directly on the inner object.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
                    string ret = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Claimedの工程を取得します。
        /// </summary>
        /// <returns>Claimedの値</returns>
        public override bool Claimed
        {
            get
            {
                // No claim state is kept here. Claim and Release below only forward, so this value
                // always comes from the inner service.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");
                    bool ret = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// DeviceDescriptionの工程を取得します。
        /// </summary>
        /// <returns>DeviceDescriptionの値</returns>
        public override string DeviceDescription
        {
            get
            {
                // This read-only string is passed through unchanged, null included.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
                    string ret = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// DeviceEnabledの工程を取得します。
        /// </summary>
        /// <returns>DeviceEnabledの値</returns>
        public override bool DeviceEnabled
        {
            get
            {
                // The getter reads the inner state on every call. The wrapper never shadows the
                // enabled flag.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
                    bool ret = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                // The new value is logged before it is forwarded. If the inner service throws, for
                // example because the device is not claimed, the exception record follows this
                // entry under the same number.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// DeviceNameの工程を取得します。
        /// </summary>
        /// <returns>DeviceNameの値</returns>
        public override string DeviceName
        {
            get
            {
                // This returns the inner service's name. It is independent of the m_strDeviceName
                // field, which Open passes to the helper.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
                    string ret = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// FreezeEventsの工程を取得します。
        /// </summary>
        /// <returns>FreezeEventsの値</returns>
        public override bool FreezeEvents
        {
            get
            {
                // The wrapper has no freeze logic of its own. Its forwarding handlers run whenever
                // the inner service raises an event, so freezing acts only inside the inner
                // service.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
                    bool ret = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                // The set is logged before the inner assignment and gets a return record with the
                // flag false.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// PowerNotifyの工程を取得します。
        /// </summary>
        /// <returns>PowerNotifyの値</returns>
        public override PowerNotification PowerNotify
        {
            get
            {
                // The PowerNotification enum is read and logged like the other enum getters.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
                    PowerNotification ret = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                // The value goes to the helper first, then to the inner service. No range or state
                // check is made here.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// PowerStateの工程を取得します。
        /// </summary>
        /// <returns>PowerStateの値</returns>
        public override PowerState PowerState
        {
            get
            {
                // This is a read-only enum pass-through.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerState");
                    PowerState ret = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// ServiceObjectDescriptionの工程を取得します。
        /// </summary>
        /// <returns>ServiceObjectDescriptionの値</returns>
        public override string ServiceObjectDescription
        {
            get
            {
                // The description string comes from the inner service and is returned unchanged.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
                    string ret = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// ServiceObjectVersionの工程を取得します。
        /// </summary>
        /// <returns>ServiceObjectVersionの値</returns>
        public override Version ServiceObjectVersion
        {
            get
            {
                // The Version reference from the inner service is passed to the helper and
                // returned, so the caller gets the same instance the inner service returned.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
                    Version ret = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Stateの工程を取得します。
        /// </summary>
        /// <returns>Stateの値</returns>
        public override ControlState State
        {
            get
            {
                // The control state is read from the inner service on every call. It changes only
                // through the forwarded Open, Claim, Release and Close calls, or inside the inner
                // service.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");
                    ControlState ret = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lCallIndex, "State", true, ret);
                    
                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        #endregion // Properties

        #region Methods


        /// <summary>
        /// 指定アクセサリの抜き取りの終了を通知します。
        /// </summary>
        public override void EndRemoval()
        {
            // Parameterless methods pass null as the argument value to the helper, then log a
            // return with the flag false and no value.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "EndRemoval", null);
                m_objInnerService.EndRemoval();
                m_objHelper.ReturnFunction(lCallIndex, "EndRemoval", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 指定アクセサリの挿入の終了を通知します
        /// </summary>
        public override void EndInsertion()
        {
            // This is forwarded with no argument. It works the same way as EndRemoval, under its
            // own name.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "EndInsertion", null);
                m_objInnerService.EndInsertion();
                m_objHelper.ReturnFunction(lCallIndex, "EndInsertion", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 指定アクセサリの抜き取りを通知します。
        /// </summary>
        /// <param name="timeout">処理のタイムアウトを指定します。</param>
        public override void BeginRemoval(int timeout)
        {
            // The timeout is logged as given and forwarded unchanged. Any range check, including
            // on negative values, is left to the inner service.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "BeginRemoval", timeout);
                m_objInnerService.BeginRemoval(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "BeginRemoval", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 指定アクセサリの挿入を通知します。
        /// </summary>
        /// <param name="timeout">処理のタイムアウトを指定します。</param>
        public override void BeginInsertion(int timeout)
        {
            // This works like BeginRemoval, and the same timeout value reaches both the trace and
            // the inner service.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "BeginInsertion", timeout);
                m_objInnerService.BeginInsertion(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "BeginInsertion", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 未処理の入力 (既にバッファーに存在している入力、および実行中により近い将来入力装置によって
        /// 生成することが予想される入力の両方) を中止する。
        /// </summary>
        public override void ClearInput()
        {
            // Input is discarded by the inner service, not here. The wrapper holds no buffered
            // data to clear.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ClearInput", null);
                m_objInnerService.ClearInput();
                m_objHelper.ReturnFunction(lCallIndex, "ClearInput", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 入力プロパティを設定された値にクリアします。
        /// </summary>
        public override void ClearInputProperties()
        {
            // The data properties read earlier through this wrapper are not cached, so later reads
            // show whatever the inner service leaves after this call.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ClearInputProperties", null);
                m_objInnerService.ClearInputProperties();
                m_objHelper.ReturnFunction(lCallIndex, "ClearInputProperties", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスの使用統計を更新する
        /// </summary>
        /// <param name="statistics">統計情報のカテゴリを指定する。</param>
        /// <param name="value">指定された統計の新しい値を指定する。</param>
        public override void UpdateStatistics(Microsoft.PointOfService.StatisticCategories statistics, object value)
        {
            // The category and the value are logged as two separate arguments before the call, so
            // the trace shows what was requested even if the inner service rejects it.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスの使用統計を更新する
        /// </summary>
        /// <param name="statistics">統計情報を指定する。</param>
        public override void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics)
        {
            // The array is wrapped in a one-element object array so it stays a single argument. A
            // Statistic array converts to an object array by covariance, and a params parameter
            // would otherwise take it as the whole argument list.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスの使用統計を更新する
        /// </summary>
        /// <param name="name">統計名を指定する。</param>
        /// <param name="value">指定された統計の新しい値を指定する。</param>
        public override void UpdateStatistic(string name, object value)
        {
            // The statistic name and the new value are logged as two arguments, in the same order
            // as they are forwarded.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 指定された統計の値を含む XML 文字列を取得する。
        /// </summary>
        /// <param name="statistic">統計の名前を指定する。</param>
        /// <returns>UPOS 統計 XML スキーマ準拠の XML 文字列</returns>
        public override string RetrieveStatistic(string statistic)
        {
            // The XML string from the inner service is logged with the flag true and returned
            // unchanged.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
                string ret = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, ret);
                return ret;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 指定された統計の値を含む XML 文字列を取得する。
        /// </summary>
        /// <param name="statistics">統計の名前を指定する。</param>
        /// <returns>UPOS 統計 XML スキーマ準拠の XML 文字列</returns>
        public override string RetrieveStatistics(string[] statistics)
        {
            // This uses the same one-element wrapping as UpdateStatistics: the name array is
            // logged as one argument rather than being spread into separate ones.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// 指定された統計カテゴリを含む XML 文字列を取得する。
        /// </summary>
        /// <param name="statistics">検索する統計のカテゴリ（論理和の組み合わせを含む）を指定する。</param>
        /// <returns>UPOS 統計 XML スキーマ準拠の XML 文字列</returns>
        public override string RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statistics)
        {
            // A combined flags value is logged as one argument. The inner service decides which
            // categories the bits select.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// すべての統計情報を含む XML 文字列を取得する。
        /// </summary>
        /// <returns>UPOS 統計 XML スキーマ準拠の XML 文字列</returns>
        public override string RetrieveStatistics()
        {
            // All four overloads log under the same name, so trace records tell them apart only by
            // their logged arguments, here null.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                string ret = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスの使用統計を統計名に基づいて再設定する
        /// </summary>
        /// <param name="statistic">再設定対象の統計の名前を指定する。</param>
        public override void ResetStatistic(string statistic)
        {
            // A single name is logged and forwarded, and the void result is recorded with the flag
            // false.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスの使用統計を統計名に基づいて再設定する
        /// </summary>
        /// <param name="statistics">再設定対象の統計名を指定する。</param>
        public override void ResetStatistics(string[] statistics)
        {
            // The name array is wrapped so the helper receives it as one argument instead of one
            // argument per name.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスの使用統計を統計カテゴリごとに再設定する
        /// </summary>
        /// <param name="statistics">再設定対象の統計カテゴリを指定する。</param>
        public override void ResetStatistics(Microsoft.PointOfService.StatisticCategories statistics)
        {
            // The flags value is forwarded unchanged. It is logged under the same ResetStatistics
            // name as the other overloads.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスの使用統計を再設定する
        /// </summary>
        public override void ResetStatistics()
        {
            // Resetting everything passes null as the argument value. In the trace, this separates
            // it from the overloads that take names or categories.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスのハードウェアにアクセスせずに、アプリケーションにリソースを開放する権利を与える。
        /// </summary>
        public override void Release()
        {
            // Release only forwards. Claimed and State read the result from the inner service
            // afterwards.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイス固有のコマンドを送信するための主要な方法
        /// </summary>
        /// <param name="command">やるデータパラメータとobjectのパラメータによって予約されているコードを指すためにデータのパラメータの予約された値のいずれか以上に装置固有の値を持つことができます。</param>
        /// <param name="data">デバイスとの間で送受信し、整数型格納するために使用されます。</param>
        /// <param name="obj">参照型格納するために使用されます。</param>
        /// <returns>応答を返します。</returns>

        public override Microsoft.PointOfService.DirectIOData DirectIO(int command, int data, object obj)
        {
            // All three arguments are logged before the call, including obj, which may be null or
            // any reference. The DirectIOData result is logged as the return value and then
            // returned.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
                DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, ret);
                return ret;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスサービスのプライベート環境を開く
        /// </summary>
        public override void Open()
        {
            // Three configuration values control tracing: the trace file path, the maximum file
            // size and an on/off flag. All three must be present, or tracing stays off.
            String strFilePath = GetConfigurationProperty("mivolix.trace.file");
            String strFileSize = GetConfigurationProperty("mivolix.trace.max.size");
            String strTracing = GetConfigurationProperty("mivolix.tracing");

            int iFileSize = 0;
            bool bTracingValue = false;
            // A null value is treated as an absent property. If any of the three is null, both
            // parsing steps are skipped, so the size stays 0 and tracing stays false.
            if ((strFilePath != null) && (strFileSize != null) && (strTracing != null))
            {
                try
                {
                    // The size setting is in units of 1024. For example, a value of "512" becomes
                    // 524288. bool.Parse accepts "true" or "false" in any letter case.
                    iFileSize = int.Parse(strFileSize) * 1024;
                    bTracingValue = bool.Parse(strTracing);
                }
                catch
                {
                    // A parse failure turns tracing off without raising an error. If the size
                    // parsed but the flag did not, iFileSize keeps the computed size, and
                    // StartTrace still receives false.
                    bTracingValue = false;
                }
            }

            // The logical name is read separately and handed to the helper with the category and
            // device name. Unlike the trace settings, it is passed even if it is null.
            String strQh = null;
            strQh = GetConfigurationProperty("LogicalName");
            // 初期化
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strQh);

            // Tracing is set up before the sequence number is drawn below. GetCallIndex checks the
            // helper's trace mode, so whatever mode StartTrace sets already decides the number
            // that the Open entry gets.
            m_objHelper.StartTrace(bTracingValue, strFilePath, iFileSize);

            // Only after the helper is initialized is the Open call itself logged and forwarded to
            // the inner service.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                // When the inner Open fails, the trace started above is ended right after the
                // exception is recorded, so a failed Open does not leave tracing running.
                m_objHelper.EndTrace();
                throw ex;
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public override void Close()
        {
            // Close is logged and forwarded like the other void methods.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
                // EndTrace runs only after the inner Close returns and its return record is
                // written. If the inner Close throws, the catch records the exception but tracing
                // stays started.
                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);

                // トレース終了処理
                m_objHelper.EndTrace();
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// デバイスに対して、占有権（Claim）を取得する。
        /// </summary>
        /// <param name="timeout">占有権を獲得するタイムアウト時間をミリ秒単位で指定する</param>
        public override void Claim(Int32 timeout)
        {
            // The timeout is logged and forwarded as given. Waiting and claim rules are left
            // entirely to the inner service.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        ///デバイス固有のヘルスチェックを実行する
        /// </summary>
        /// <param name="level">ヘルスチェックの実行レベルを指定する。HealthCheckLevel列挙型参照</param>
        /// <returns>ヘルスチェック結果</returns>
        public override string CheckHealth(HealthCheckLevel level)
        {
            // The level enum is logged as the argument, and the result text from the inner service
            // is logged with the flag true before it is returned.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
                string ret = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, ret);
                return ret;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// CapCompareFirmwareVersionの工程を取得する。
        /// </summary>
        /// <returns>CapCompareFirmwareVersionの値</returns>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                // Unlike the other bool getters, this one logs the value as text rather than as
                // the bool itself.
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
                    bool ret = m_objInnerService.CapCompareFirmwareVersion;
                    string strRet;
                    // For example, a true result is logged as the string "True". The caller still
                    // receives the bool.
                    strRet = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strRet);

                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CapUpdateFirmwareの工程を取得する。
        /// </summary>
        /// <returns>CapUpdateFirmwareの値</returns>
        public override bool CapUpdateFirmware
        {
            get
            {
                // This uses the same text conversion as CapCompareFirmwareVersion, so the trace
                // shows "True" or "False".
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
                    bool ret = m_objInnerService.CapUpdateFirmware;
                    string strRet;
                    strRet = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strRet);

                    return ret;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CompareFirmwareVersionの工程を取得する
        /// </summary>
        /// <param name="firmwareFileName">最新のファームウェアファイル名を指定する。</param>
        /// <returns>CompareFirmwareVersionの値</returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // The file name is logged and forwarded unchanged; no existence or format check is
            // made here.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // This method ends with CallEndMethod instead of ReturnFunction. It logs the file
                // name again together with the comparison result.
                m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, ret);
                return ret;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        /// <summary>
        /// UpdateFirmwareの工程を取得する。
        /// </summary>
        /// <param name="firmwareFileName">最新のファームウェアファイル名を指定する。</param>
        public override void UpdateFirmware(string firmwareFileName)
        {
            // The firmware file name goes to the helper and then to the inner service, with no
            // check in between.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // The end record repeats the file name and carries no result, since the method
                // returns nothing.
                m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion // Methods
        #region Event

        /// <summary>
        /// m_objInnerService にイベントを登録するかどうかのフラグです。
        /// </summary>
        private event DataEventHandler TraceDataEvent;
        /// <summary>
        /// m_objInnerService にイベントを登録するかどうかのフラグです。
        /// </summary>
        private event DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// m_objInnerService にイベントを登録するかどうかのフラグです。
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// m_objInnerService にイベントを登録するかどうかのフラグです。
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// The private events above hold the application's handlers. The inner service only ever
        /// sees the one forwarding method per event, so each raise by the inner service passes
        /// through the trace once, however many handlers are attached.
        /// </summary>
        public override event Microsoft.PointOfService.DataEventHandler DataEvent
        {
            add
            {
                // The forwarding handler is attached to the inner service only when the first
                // application handler arrives. For example, two add calls subscribe the forwarder
                // once and leave two handlers in TraceDataEvent.
                if (TraceDataEvent == null)
                {
                    m_objInnerService.DataEvent += new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
                }
                TraceDataEvent += value;
            }
            remove
            {
                // The handler is removed first and the list is checked afterwards. The forwarder
                // is detached only when the last handler has gone, so removing one of two handlers
                // keeps events flowing.
                TraceDataEvent -= value;
                if (TraceDataEvent == null)
                {
                    // A new delegate instance can detach the forwarder because delegates compare
                    // equal by target and method. If the handler list was already empty, this
                    // removal does nothing.
                    m_objInnerService.DataEvent -= new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }

        /// <summary>
        /// ビジネスロジック側のデバイスイベントを発生させます。
        /// </summary>
        /// <param name="sender">イベント発生起源</param>
        /// <param name="e">イベント引数</param>
        private void m_objInnerService_DataEvent(object sender, Microsoft.PointOfService.DataEventArgs e)
        {
            // This draws its own sequence number, logs the event, calls the application handlers,
            // and then logs the end of the event, all under one number.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DataEvent", e);
                if (TraceDataEvent != null)
                {
                    // The sender from the inner service is passed on unchanged, so application
                    // handlers see the inner object as the sender, not this wrapper.
                    TraceDataEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "DataEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                // An exception from an application handler is recorded, and then it propagates
                // back into the inner service's raise of the event.
                throw ex;
            }
        }

        /// <summary>
        /// This uses the same lazy attach and detach scheme as DataEvent, applied to device error
        /// events.
        /// </summary>
        public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                // The forwarder is attached for the first handler only, so the inner service never
                // holds more than one copy of it.
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
            }
            remove
            {
                // The forwarder is detached only after the last application handler has been
                // removed.
                TraceErrorEvent -= value;
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        /// <summary>
        /// ビジネスロジック側のデバイスイベントを発生させます。
        /// </summary>
        /// <param name="sender">イベント発生起源</param>
        /// <param name="e">イベント引数</param>
        private void m_objInnerService_ErrorEvent(object sender, Microsoft.PointOfService.DeviceErrorEventArgs e)
        {
            // The same e instance goes to FireEvent, to the handlers and then to EndEvent. Any
            // change a handler makes to a settable member of e is therefore visible in the end
            // record and to the inner service that raised the event.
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
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// This uses the same subscription scheme for DirectIO events: one forwarder on the inner
        /// service, attached for the first handler and detached after the last.
        /// </summary>
        public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // This check and the one in remove both test the private event, which is null
                // exactly when no application handler is attached.
                if (TraceDirectIOEvent == null)
                {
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

        /// <summary>
        /// ビジネスロジック側のデバイスイベントを発生させます。
        /// </summary>
        /// <param name="sender">イベント発生起源</param>
        /// <param name="e">イベント引数</param>
        private void m_objInnerService_DirectIOEvent(object sender, Microsoft.PointOfService.DirectIOEventArgs e)
        {
            // The event is logged under a fresh number, the handlers run with the original sender
            // and arguments, and then the end record is written.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    // Handlers receive the same arguments object that EndEvent logs next, so
                    // values a handler sets in it appear in the end record.
                    TraceDirectIOEvent(sender, e);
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
        /// The same scheme is used for status updates: the inner service holds one forwarder for as
        /// long as any application handler is subscribed.
        /// </summary>
        public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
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
        /// ビジネスロジック側のデバイスイベントを発生させます。
        /// </summary>
        /// <param name="sender">イベント発生起源</param>
        /// <param name="e">イベント引数</param>
        private void m_objInnerService_StatusUpdateEvent(object sender, Microsoft.PointOfService.StatusUpdateEventArgs e)
        {
            // The status update is logged before the handlers run and again after they finish,
            // both under the number drawn here.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    // Handlers run in their subscription order on the thread that raised the event
                    // in the inner service, because the private event is invoked directly.
                    TraceStatusUpdateEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion // Event
    }
}
