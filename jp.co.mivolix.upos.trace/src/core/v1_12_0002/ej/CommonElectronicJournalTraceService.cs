/*
 * Wraps another ElectronicJournal service object and exposes the same Microsoft.PointOfService
 * electronic journal API. Every property, method and event is forwarded to that inner object, and
 * each interaction is recorded through a CommonTraceServiceHelper. Each forwarded member first
 * takes a call index from GetCallIndex. It then logs the call and its arguments, calls the inner
 * service, and logs the return; on any exception it logs the exception and rethrows it. Events are
 * relayed by subscribing to the inner service only while this object has subscribers of its own,
 * and each raised event is logged before and after those subscribers run. Open reads the trace
 * settings from configuration and starts the trace before forwarding, and Close forwards and then
 * ends it. This class only ever sets m_objInnerService to null, so it must be assigned before Open
 * or any other member is used.
 */
using Microsoft.PointOfService;
using System;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.ej
{
    /// <summary>
    /// トレースサービスクラス
    /// </summary>
    public abstract class CommonElectronicJournalTraceService : ElectronicJournal
    {
        #region メンバ変数
        /// <summary>
        /// 呼び出し先オブジェクト
        /// </summary>
        protected ElectronicJournal m_objInnerService;

        /// <summary>
        /// ヘルパークラス
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// デバイスのカテゴリ
        /// </summary>
        protected string m_strDeviceCategory;

        /// <summary>
        /// デバイス名
        /// </summary>
        protected string m_strDeviceName;


        #endregion

        #region 静的メンバ変数

        /// <summary>
        /// Sequence number behind every traced call index. Because it is static, it is shared by
        /// all instances of this class and of every derived class. It starts at 0 and is only
        /// touched under g_objCountLock, and GetCallIndexCount increments it before reading, so the
        /// first traced call in the process gets 1.
        /// </summary>
        static protected long g_lCallIndex = 0;
        /// <summary>
        /// Lock object for g_lCallIndex, so that the increment and the read in GetCallIndexCount
        /// act as one step when several threads or several wrapper instances trace at once.
        /// </summary>
        static protected object g_objCountLock = new object();
        #endregion

        #region コンストラクタ

        /// <summary>
        /// GetCallIndex のカウント用関数
        /// </summary>
        /// <returns>呼び出し通し番号</returns>
        protected static long GetCallIndexCount() {
            // The counter is copied into a local while the lock is held, so a concurrent call
            // cannot change g_lCallIndex between the increment and the read. Two threads racing
            // here always get two distinct numbers, for example 5 and 6, never 6 twice.
            long ret;
            lock (g_objCountLock) {
                g_lCallIndex++;
                ret = g_lCallIndex;
            }
            return ret;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonElectronicJournalTraceService()
            : base()
        {
            // The helper is created once per instance, and every traced member below dereferences
            // it. The inner service is not created here, so m_objInnerService stays null until it
            // is assigned from outside this constructor.
            this.m_objHelper = new CommonTraceServiceHelper();
            // The category is handed to InitializeDeviceInformation during Open together with
            // m_strDeviceName. This class never assigns m_strDeviceName, so it reaches the helper
            // as null unless it is set before Open.
            this.m_strDeviceCategory = "ElectronicJournal";
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommonElectronicJournalTraceService()
        {
            // The finalizer only drops the two references. It does not call Close or EndTrace, and
            // it does not touch the inner service.
            m_objInnerService = null;
            m_objHelper = null;
        }
        #endregion

        #region private メソッド

        /// <summary>
        /// 呼び出し通し番号を取得します
        /// </summary>
        /// <returns>呼び出し通し番号</returns>
        protected long GetCallIndex()
        {
            long ret = 0;
            // When the helper reports that trace mode is off, the shared counter is left alone and
            // the call gets index 0, so the counter advances only for traced calls. For example,
            // after ten untraced calls and then one traced call on a fresh process, the traced
            // call gets 1, not 11.
            if (m_objHelper.IsTraceMode()) {
                ret = GetCallIndexCount();
            }
            return ret;
        }


        #endregion
        #region プロパティ
        /// <summary>
        /// バージョン情報チェック可能か
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                // Pattern used by every forwarded getter. The index is taken first so that the
                // get, the return and any exception are filed under one number. The get is logged,
                // the inner value is read and logged with true to mark that a result is attached,
                // and that value is returned.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");
                    bool res = m_objInnerService.CapCompareFirmwareVersion;
                    // The result is converted to its string form, True or False, before it is
                    // logged, whereas most boolean getters below pass the bool itself.
                    // CapUpdateFirmware does the same, and the value returned to the caller is
                    // still the bool.
                    string strRes = res.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strRes);
                    return res;

                }
                catch (Exception e)
                {
                    // Every failure is written to the trace under the same index and then rethrown
                    // to the caller, so tracing never swallows an error. This includes a
                    // NullReferenceException when m_objInnerService is unset, or when the helper
                    // itself fails.
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 電源オフ通知降下状態変化要求能力
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                // The PowerReporting value is handed to ReturnFunction as it is, without the
                // string conversion used in CapCompareFirmwareVersion.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");
                    PowerReporting res = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 統計チェック可能か
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                // The name string passed to CallGetProperty and ReturnFunction is the only thing
                // that labels the trace entries. When copying this block for another member, both
                // strings must be changed to that member's name, or the trace will mislabel the
                // call.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");
                    bool res = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// F/Wダウンロード可能か
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                // As in CapCompareFirmwareVersion, only the logged copy is the string form; the
                // caller gets the inner service's bool unchanged.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");
                    bool res = m_objInnerService.CapUpdateFirmware;
                    string strRes = res.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strRes);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 統計更新可能か
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                // Read-only here: there is no setter, so the wrapper offers no way to change this
                // capability. The inner value is logged and returned as read.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");
                    bool res = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ヘルスチェック結果テキスト
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                // The health text comes straight from the inner service, and the wrapper keeps no
                // copy of the last CheckHealth result. Whatever string the inner object holds,
                // null included, is passed to ReturnFunction and returned as it is.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CheckHealthText");
                    string res = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ Claimed 
        /// </summary>
        public override bool Claimed
        {
            get
            {
                // The wrapper keeps no claim flag of its own. Claim and Release below only forward
                // to the same inner object, so this value always reflects the inner service's
                // state.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Claimed");
                    bool res = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lIndex, "Claimed", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ DeviceDescription 
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                // Nothing is cached, so every read goes to the inner service. With tracing on,
                // each read also adds a new call and return entry under a fresh index.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceDescription");
                    string res = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ DeviceEnabled 
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                // Reads the enabled state from the inner service. The value set through the setter
                // below lives only there as well.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");
                    bool res = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
            set
            {
                // Setter pattern. The new value is logged with CallSetProperty before it is
                // applied, so a value the inner service rejects still appears in the trace,
                // followed by the exception entry. On success ReturnFunction gets false and null,
                // because a setter has no result to record.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ DeviceName 
        /// </summary>
        public override string DeviceName
        {
            get
            {
                // Returns the inner service's device name. This value is not copied into
                // m_strDeviceName, the separate field used when the trace is initialised in Open.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceName");
                    string res = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lIndex, "DeviceName", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ FreezeEvents 
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                // Reads the inner service's freeze flag. This wrapper holds no frozen-event queue
                // of its own.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FreezeEvents");
                    bool res = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    // Freezing is carried out by the inner service. The relay handlers further
                    // down do not check FreezeEvents, so they log and pass on whatever the inner
                    // service raises, whenever it raises it.
                    m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 通知降下状態
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                // The PowerNotification value is read live from the inner service on each access.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerNotify");
                    PowerNotification res = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    // The requested PowerNotification is logged first and then applied to the
                    // inner service. If the inner service refuses it in its current state, that
                    // exception is traced and rethrown unchanged.
                    m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 電源状態
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                // The PowerState is the inner service's current value and is logged in the same
                // form in which it is returned.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerState");
                    PowerState res = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lIndex, "PowerState", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ ServiceObjectDescription 
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                // This describes the inner service object, not the wrapper, since it is read from
                // m_objInnerService.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");
                    string res = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ ServiceObjectVersion 
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                // The Version reference returned by the inner service is logged and then handed to
                // the caller as that same reference.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");
                    Version res = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// プロパティ State 
        /// </summary>
        public override ControlState State
        {
            get
            {
                // The ControlState is read at the moment of the call, so each trace entry shows
                // the state at the time of that query.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "State");
                    ControlState res = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lIndex, "State", true, res);
                    return res;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// OPOSオブジェクトで任意のデータを受信すると発生するイベント
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
			add
			{
				// The relay is subscribed to the inner service only when the private list is
				// empty. However many handlers are added, the inner service therefore holds
				// exactly one DirectIO relay from this object. Adding handler A and then handler B
				// subscribes once, on A.
				if (TraceDirectIOEvent == null)
				{
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                // External handlers are stored only in the private event, which
                // m_objInnerService_DirectIOEvent invokes. They are never attached to the inner
                // service directly, so every delivery passes through the logging relay.
                TraceDirectIOEvent += value;
			}
			remove
			{
				TraceDirectIOEvent -= value;
				// Once the last external handler is gone, the relay is detached. The new delegate
				// names the same method on this instance, and delegate equality treats it as
				// matching the one added earlier. Continuing the example, removing B keeps the
				// relay, and removing A then detaches it.
				if (TraceDirectIOEvent == null)
				{
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
			}
		}
        /// <summary>
        /// OPOSオブジェクトで任意のデータを受信すると発生するイベント
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// OPOSオブジェクトで任意のデータを受信すると発生するイベント
        /// </summary>
        /// <param name="sender">イベントの送信元のオブジェクト参照</param>
        /// <param name="e">イベントデータのクラス</param>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            // Each raised event gets its own call index. The FireEvent and EndEvent entries for
            // one occurrence can thus be paired in the trace even when other calls interleave with
            // it.
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);
                // The list is checked for null because it may be empty when the inner service
                // raises. The sender from the inner service is passed through unchanged, so
                // subscribers see the inner object as sender, not this wrapper.
                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent(sender, e);
                }
                // EndEvent is reached only when every subscriber returned normally. If one throws,
                // the trace records the exception instead, and the exception propagates back into
                // the inner service that raised the event.
                m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);

            }
            catch (Exception ee)
            {
                m_objHelper.ThrowException(lIndex, ee);
                throw ee;
            }
        }

        /// <summary>
        /// ステータス更新通知の発生を示すイベント(通知の有効/無効はStatusUpdateEventEnabled で設定)
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
			add
			{
				// Same single-subscription rule as DirectIOEvent: the relay is attached to the
				// inner service on the first add and detached again when the last handler is
				// removed.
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
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
			}
		}
        /// <summary>
        /// ステータス更新通知の発生を示すイベント(通知の有効/無効はStatusUpdateEventEnabled で設定)
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// ステータス更新通知の発生を示すイベント(通知の有効/無効はStatusUpdateEventEnabled で設定)
        /// </summary>
        /// <param name="sender">イベントの送信元のオブジェクト参照</param>
        /// <param name="e">イベントデータのクラス</param>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            // The StatusUpdateEventArgs object from the inner service is handed to FireEvent, to
            // the subscribers and to EndEvent as one and the same instance.
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
                m_objHelper.EndEvent(lIndex, "StatusUpdateEvent", e);

            }
            catch (Exception ee)
            {
                m_objHelper.ThrowException(lIndex, ee);
                throw ee;
            }
        }
        #endregion
        #region OPOSメソッド
        /// <summary>
        /// ヘルスチェックを行うメソッド
        /// </summary>
        /// <param name="level">HealthCheckLevel</param>
        /// <returns>ヘルスチェック結果を表すテキスト情報</returns>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Method pattern. The arguments are packed into an object array in parameter order
                // for CallMethod, so the trace shows the HealthCheckLevel requested. The text
                // result is then logged with true and returned.
                m_objHelper.CallMethod(lIndex, "CheckHealth", new object[]{level});
                string res = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// OPOSのClaimメソッド
        /// </summary>
        /// <param name="timeout">時間制限値</param>
        public override void Claim(int timeout)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The timeout is logged and forwarded unchanged. The wrapper adds no waiting of
                // its own, so all timing and all handling of zero or negative values is the inner
                // service's.
                m_objHelper.CallMethod(lIndex, "Claim", new object[]{timeout});
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lIndex, "Claim", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// OPOSのCloseメソッド
        /// </summary>
        public override void Close()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Passing null instead of an array marks a call with no arguments. Every
                // parameterless method below does the same.
                m_objHelper.CallMethod(lIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lIndex, "Close", false, null);
                // EndTrace comes after ReturnFunction so that the Close return is still written
                // before the trace stops. It runs only when the inner Close returned normally. If
                // Close throws, the exception is traced and rethrown and the trace is left
                // running, whereas Open ends the trace on failure.
                m_objHelper.EndTrace();

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 指定されたファームウェアのバージョン情報が最新かどうかを比較し返します。
        /// </summary>
        /// <param name="firmwareFileName"> ファームウェアファイル名</param>
        /// <returns>バージョン情報の検査結果</returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Only the file name is logged on entry; the comparison itself is done entirely by
                // the inner service.
                m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", new object[]{firmwareFileName});
                CompareFirmwareResult res = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Unlike most methods, completion is logged with CallEndMethod and an array of the
                // file name followed by the result. The trace thus links the outcome to the file
                // that was compared.
                m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", new object[]{firmwareFileName, res});
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// ドライバ拡張メソッド
        /// </summary>
        /// <param name="command">制御コード</param>
        /// <param name="data">数値</param>
        /// <param name="obj">文字列または配列</param>
        /// <returns>DirectIOData</returns>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The command, data and obj arguments are logged before forwarding. The
                // DirectIOData returned by the inner service is what ReturnFunction records and
                // what the caller gets, so anything the inner service reports back appears only in
                // that result.
                m_objHelper.CallMethod(lIndex, "DirectIO", new object[]{command, data, obj});
                DirectIOData res = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lIndex, "DirectIO", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// OPOSのOpenメソッド
        /// </summary>
        public override void Open()
        {
            //設定からトレースの情報を取得する
            string traceFile = GetConfigurationProperty("mivolix.trace.file");
            // All three trace settings must be present for tracing to be considered. If any of
            // them is null, tracing stays false and the size stays 0, though traceFile is still
            // passed to StartTrace as it was read.
            string strMaxTraceSize = GetConfigurationProperty("mivolix.trace.max.size");
            string strTracing = GetConfigurationProperty("mivolix.tracing");
            // These defaults apply whenever a setting is missing or cannot be parsed.
            int maxTraceSize = 0;
            bool tracing = false;
            if ((traceFile != null) && (strMaxTraceSize != null) && (strTracing != null))
            {
                try
                {
                    // The size setting is scaled by 1024 here. A setting of 512 reaches StartTrace
                    // as 524288, and a setting of 0 reaches it as 0.
                    maxTraceSize = int.Parse(strMaxTraceSize) * 1024;
                    // bool.Parse accepts true or false in any letter case, with surrounding white
                    // space. Anything else throws FormatException, which the catch below turns
                    // into tracing off.
                    tracing = bool.Parse(strTracing);
                }
                catch
                {
                    // Any parse failure disables tracing without failing Open. If the size parsed
                    // but the flag did not, maxTraceSize keeps its scaled value; if the size
                    // failed, it stays 0.
                    tracing = false;
                }
            }
            string logicalname = null;
            // The logical name is read from the same configuration source as the trace settings.
            // The helper receives it, with the category and m_strDeviceName, before the trace is
            // started.
            logicalname = GetConfigurationProperty("LogicalName");
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, logicalname);
            // The trace has to start before GetCallIndex runs, because GetCallIndex asks the
            // helper whether trace mode is on. Taking the index earlier would number Open by the
            // state that held before StartTrace.
            m_objHelper.StartTrace(tracing, traceFile, maxTraceSize);
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Open", null);
                // The inner Open runs only after the trace is set up, so anything the inner
                // service does during Open, such as a failure, can already be recorded.
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lIndex, "Open", false, null);

            }
            catch(Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                // On failure the exception is traced first and the trace is ended afterwards, so
                // the error is the last entry written. The original exception is then rethrown to
                // the caller.
                m_objHelper.EndTrace();
                throw e;
            }
        }
    
        /// <summary>
        /// OPOSのReleaseメソッド
        /// </summary>
        public override void Release()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Release is forwarded as it is. The claim state that Claimed reports afterwards
                // comes from the inner service.
                m_objHelper.CallMethod(lIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lIndex, "Release", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 個別の統計をリセットする
        /// </summary>
        /// <param name="statistic">個別の統計項目</param>
        public override void ResetStatistic(string statistic)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The single statistic name goes into a one-element argument array for the trace.
                m_objHelper.CallMethod(lIndex, "ResetStatistic", new object[]{statistic});
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 個別の統計をリセットする
        /// </summary>
        /// <param name="statistics">個別の統計</param>
        public override void ResetStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The string array becomes a single element of the argument array. The helper
                // therefore receives the array object itself, not its entries spread into separate
                // arguments.
                m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[]{statistics});
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 統計カテゴリで指定された統計をリセットする
        /// </summary>
        /// <param name="statistics">統計カテゴリ</param>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // All three ResetStatistics overloads log under the same method name, so in the
                // trace they are told apart only by their arguments: an array, a
                // StatisticCategories value, or none.
                m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[]{statistics});
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 全ての統計をリセットする
        /// </summary>
        public override void ResetStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                // No arguments are logged here, which marks the reset-all form in the trace.
                m_objHelper.CallMethod(lIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 個別の統計を取得するメソッド
        /// </summary>
        /// <param name="statistic">個別の統計項目</param>
        /// <returns>取得した統計情報</returns>
        public override string RetrieveStatistic(string statistic)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The text returned for the named statistic is logged in full with true before it
                // is returned.
                m_objHelper.CallMethod(lIndex, "RetrieveStatistic", new object[]{statistic});
                string res = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 個別の統計を取得するメソッド
        /// </summary>
        /// <param name="statistics">個別の統計</param>
        /// <returns>取得した統計情報</returns>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The requested names are logged as one array argument, the same way as in
                // ResetStatistics(string[]).
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[]{statistics});
                string res = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 統計カテゴリで指定された統計を取得する
        /// </summary>
        /// <param name="statistics">統計カテゴリ</param>
        /// <returns>取得した統計カテゴリの情報</returns>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The StatisticCategories value is logged as the single argument. The inner
                // service's text result is recorded and returned unchanged.
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[]{statistics});
                string res = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 全ての統計を取得する
        /// </summary>
        /// <returns>取得した統計情報</returns>
        public override string RetrieveStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                // The retrieve-all form logs null as its arguments, while the overloads above log
                // an array.
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);
                string res = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 指定されたファームウェアダウンロード用のデータ送信（ダウンロード&ベリファイ）を試みます。
        /// </summary>
        /// <param name="firmwareFileName"> ファームウェアファイル名</param>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                // On entry only the file name is logged. The inner call does the download and
                // verification, and this wrapper returns only when it returns.
                m_objHelper.CallMethod(lIndex, "UpdateFirmware", new object[]{firmwareFileName});
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // Completion is logged with CallEndMethod and the file name, as in
                // CompareFirmwareVersion, but without a result because this method returns
                // nothing.
                m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", new object[]{firmwareFileName});

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 統計情報を設定する
        /// </summary>
        /// <param name="statistics">統計カテゴリ</param>
        /// <param name="value">設定する情報</param>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The category and then the value are logged, in parameter order, before the inner
                // service applies them.
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[]{statistics, value});
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 統計情報を設定する
        /// </summary>
        /// <param name="statistics">統計情報配列</param>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The Statistic array is logged as one argument, in the same form the inner
                // service receives it.
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[]{statistics});
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
    
        /// <summary>
        /// 個別の統計を設定するメソッド
        /// </summary>
        /// <param name="name">個別の統計項目</param>
        /// <param name="value">設定する情報</param>
        public override void UpdateStatistic(string name, object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The name and the value are logged together, so the trace records exactly what
                // was asked to be set.
                m_objHelper.CallMethod(lIndex, "UpdateStatistic", new object[]{name, value});
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// 非同期出力を行っているかどうかを取得／設定する。
        /// </summary>
        public override bool AsyncMode
        {
            get
            {
                // The asynchronous mode is held only by the inner service; the wrapper reads it
                // fresh on each get.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "AsyncMode");
                    bool res = m_objInnerService.AsyncMode;
                    m_objHelper.ReturnFunction (lIndex, "AsyncMode", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
            set
            {
                // Changing the mode does not change the wrapper's own logging. Each method's
                // return entry is still written as soon as the inner call returns, whatever the
                // mode.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "AsyncMode", value);
                    m_objInnerService.AsyncMode = value;
                    m_objHelper.ReturnFunction (lIndex, "AsyncMode", false ,null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// エラーイベントによって、自動的にDeviceEnabled=false となるか を取得／設定する。
        /// </summary>
        public override bool AutoDisable
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "AutoDisable");
                    bool res = m_objInnerService.AutoDisable;
                    m_objHelper.ReturnFunction (lIndex, "AutoDisable", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
            set
            {
                // Applied by the inner service. The wrapper's ErrorEvent relay does not change
                // DeviceEnabled itself.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "AutoDisable", value);
                    m_objInnerService.AutoDisable = value;
                    m_objHelper.ReturnFunction (lIndex, "AutoDisable", false ,null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ページ区切りの追加の可能性を取得します。
        /// </summary>
        public override bool CapAddMarker
        {
            get
            {
                // Capability values are read on every access rather than cached at Open. With
                // tracing on, each read therefore adds its own pair of entries.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapAddMarker");
                    bool res = m_objInnerService.CapAddMarker;
                    m_objHelper.ReturnFunction (lIndex, "CapAddMarker", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// メディアの消去が出来るかどうかを取得します。
        /// </summary>
        public override bool CapErasableMedium
        {
            get
            {
                // The value is logged and returned as the inner service reports it.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapErasableMedium");
                    bool res = m_objInnerService.CapErasableMedium;
                    m_objHelper.ReturnFunction (lIndex, "CapErasableMedium", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// メディアの初期化が出来るかどうかを取得します。
        /// </summary>
        public override bool CapInitializeMedium
        {
            get
            {
                // The value is logged and returned as the inner service reports it. The wrapper
                // does not check it before InitializeMedium is forwarded.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapInitializeMedium");
                    bool res = m_objInnerService.CapInitializeMedium;
                    m_objHelper.ReturnFunction (lIndex, "CapInitializeMedium", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// メディアの有効状態を取得可能か取得します。
        /// </summary>
        public override bool CapMediumIsAvailable
        {
            get
            {
                // Capability for the MediumIsAvailable property further down. Both values come
                // independently from the inner service.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapMediumIsAvailable");
                    bool res = m_objInnerService.CapMediumIsAvailable;
                    m_objHelper.ReturnFunction (lIndex, "CapMediumIsAvailable", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ジャーナル内容の印刷が出来るかを取得します。
        /// </summary>
        public override bool CapPrintContent
        {
            get
            {
                // The wrapper does not consult this capability before forwarding PrintContent; the
                // inner service decides whether that call succeeds.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPrintContent");
                    bool res = m_objInnerService.CapPrintContent;
                    m_objHelper.ReturnFunction (lIndex, "CapPrintContent", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 指定したファイルをリダイレクト印刷できるかどうかを取得します。
        /// </summary>
        public override bool CapPrintContentFile
        {
            get
            {
                // The wrapper does not consult this before forwarding PrintContentFile.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPrintContentFile");
                    bool res = m_objInnerService.CapPrintContentFile;
                    m_objHelper.ReturnFunction (lIndex, "CapPrintContentFile", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 現セッション内で現在の先頭位置以降のジャーナルログを取り出すできるかどうかを取得します。
        /// </summary>
        public override bool CapRetrieveCurrentMarker
        {
            get
            {
                // The wrapper does not consult this before forwarding RetrieveCurrentMarker.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveCurrentMarker");
                    bool res = m_objInnerService.CapRetrieveCurrentMarker;
                    m_objHelper.ReturnFunction (lIndex, "CapRetrieveCurrentMarker", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// セッション番号で指定された任意のジャーナルログを取得できるかどうかを取得します。
        /// </summary>
        public override bool CapRetrieveMarker
        {
            get
            {
                // The wrapper does not consult this before forwarding RetrieveMarker.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarker");
                    bool res = m_objInnerService.CapRetrieveMarker;
                    m_objHelper.ReturnFunction (lIndex, "CapRetrieveMarker", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ジャーナルログとして保存されている任意の時刻のログを取得できるかを取得します。
        /// </summary>
        public override bool CapRetrieveMarkerByDateTime
        {
            get
            {
                // The wrapper does not consult this before forwarding RetrieveMarkerByDateTime.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarkerByDateTime");
                    bool res = m_objInnerService.CapRetrieveMarkerByDateTime;
                    m_objHelper.ReturnFunction (lIndex, "CapRetrieveMarkerByDateTime", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 指定したマーカ文字列がいつ印刷されたかを取得出来るかを取得します。
        /// </summary>
        public override bool CapRetrieveMarkersDateTime
        {
            get
            {
                // The wrapper does not consult this before forwarding RetrieveMarkersDateTime.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapRetrieveMarkersDateTime");
                    bool res = m_objInnerService.CapRetrieveMarkersDateTime;
                    m_objHelper.ReturnFunction (lIndex, "CapRetrieveMarkersDateTime", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 利用可能なステーションを取得します。
        /// </summary>
        public override ElectronicJournalStations CapStation
        {
            get
            {
                // The ElectronicJournalStations value, which may combine flags, is logged and
                // returned as it is.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStation");
                    ElectronicJournalStations res = m_objInnerService.CapStation;
                    m_objHelper.ReturnFunction (lIndex, "CapStation", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// 当サービスオブジェクトがジャーナルログ保存機能を提供するかどうかを取得します。
        /// </summary>
        public override bool CapStorageEnabled
        {
            get
            {
                // The wrapper does not consult this before forwarding the StorageEnabled setter.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStorageEnabled");
                    bool res = m_objInnerService.CapStorageEnabled;
                    m_objHelper.ReturnFunction (lIndex, "CapStorageEnabled", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ジャーナルの印刷を一時停止できるかを取得します。
        /// </summary>
        public override bool CapSuspendPrintContent
        {
            get
            {
                // The wrapper does not consult this before forwarding SuspendPrintContent.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapSuspendPrintContent");
                    bool res = m_objInnerService.CapSuspendPrintContent;
                    m_objHelper.ReturnFunction (lIndex, "CapSuspendPrintContent", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ジャーナルログ検索を一時停止できるかを取得します。
        /// </summary>
        public override bool CapSuspendQueryContent
        {
            get
            {
                // The wrapper does not consult this before forwarding SuspendQueryContent.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapSuspendQueryContent");
                    bool res = m_objInnerService.CapSuspendQueryContent;
                    m_objHelper.ReturnFunction (lIndex, "CapSuspendQueryContent", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ウォーターマークを印刷出来るかどうかを取得します。
        /// </summary>
        public override bool CapWatermark
        {
            get
            {
                // The wrapper does not consult this before forwarding the Watermark setter.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapWatermark");
                    bool res = m_objInnerService.CapWatermark;
                    m_objHelper.ReturnFunction (lIndex, "CapWatermark", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// キャッシュされているデータの件数を取得します。
        /// </summary>
        public override int DataCount
        {
            get
            {
                // The wrapper keeps no data queue of its own, so this count is read from the inner
                // service at the moment of the call.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DataCount");
                    int res = m_objInnerService.DataCount;
                    m_objHelper.ReturnFunction (lIndex, "DataCount", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// データイベントを許可するかどうかを取得／設定する。
        /// </summary>
        public override bool DataEventEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DataEventEnabled");
                    bool res = m_objInnerService.DataEventEnabled;
                    m_objHelper.ReturnFunction (lIndex, "DataEventEnabled", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
            set
            {
                // Only the inner service's flag is changed. DataEvents it delivers afterwards
                // still pass through m_objInnerService_DataEvent, which logs and relays them.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DataEventEnabled", value);
                    m_objInnerService.DataEventEnabled = value;
                    m_objHelper.ReturnFunction (lIndex, "DataEventEnabled", false ,null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// アイドル状態になったときに通知を行うかどうかを取得／設定する。
        /// </summary>
        public override bool FlagWhenIdle
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FlagWhenIdle");
                    bool res = m_objInnerService.FlagWhenIdle;
                    m_objHelper.ReturnFunction (lIndex, "FlagWhenIdle", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
            set
            {
                // The idle flag is set on the inner service only. The wrapper itself does nothing
                // when the inner service goes idle, apart from relaying any event the inner
                // service raises.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "FlagWhenIdle", value);
                    m_objInnerService.FlagWhenIdle = value;
                    m_objHelper.ReturnFunction (lIndex, "FlagWhenIdle", false ,null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// メディアの空き容量を取得します。
        /// </summary>
        public override decimal MediumFreeSpace
        {
            get
            {
                // The decimal value from the inner service is logged and returned without
                // conversion.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumFreeSpace");
                    decimal res = m_objInnerService.MediumFreeSpace;
                    m_objHelper.ReturnFunction (lIndex, "MediumFreeSpace", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// メディア識別子の文字列を取得します。
        /// </summary>
        public override string MediumId
        {
            get
            {
                // The identifier string is read fresh each time. It can differ after
                // InitializeMedium has been forwarded, because the inner service holds the value.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumId");
                    string res = m_objInnerService.MediumId;
                    m_objHelper.ReturnFunction (lIndex, "MediumId", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// メディアが有効（記録可能）であるかどうかを取得します。
        /// </summary>
        public override bool MediumIsAvailable
        {
            get
            {
                // Availability is decided and held by the inner service. This value is logged and
                // returned as read.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumIsAvailable");
                    bool res = m_objInnerService.MediumIsAvailable;
                    m_objHelper.ReturnFunction (lIndex, "MediumIsAvailable", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// メディアの初期総量を取得します。
        /// </summary>
        public override decimal MediumSize
        {
            get
            {
                // The decimal total is logged and returned without conversion, like
                // MediumFreeSpace.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MediumSize");
                    decimal res = m_objInnerService.MediumSize;
                    m_objHelper.ReturnFunction (lIndex, "MediumSize", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// StatusUpdateEvent、ErrorEvent、OutputCompleteEventで返すOutputID を取得します。
        /// </summary>
        public override int OutputId
        {
            get
            {
                // Read from the inner service on each access; the wrapper keeps no id counter of
                // its own.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "OutputId");
                    int res = m_objInnerService.OutputId;
                    m_objHelper.ReturnFunction (lIndex, "OutputId", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// レシート／ジャーナルのどちらのジャーナルログを取り出すか を取得／設定する。
        /// </summary>
        public override ElectronicJournalStations Station
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Station");
                    ElectronicJournalStations res = m_objInnerService.Station;
                    m_objHelper.ReturnFunction (lIndex, "Station", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
            set
            {
                // The station value is logged and then set on the inner service. If the inner
                // service rejects it, the exception is traced and rethrown.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "Station", value);
                    m_objInnerService.Station = value;
                    m_objHelper.ReturnFunction (lIndex, "Station", false ,null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ジャーナルログ保存機能を動作させるかどうかを取得／設定します。
        /// </summary>
        public override bool StorageEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "StorageEnabled");
                    bool res = m_objInnerService.StorageEnabled;
                    m_objHelper.ReturnFunction (lIndex, "StorageEnabled", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
            set
            {
                // The value is logged before it is applied. The inner service alone decides
                // whether it accepts the value given its current state.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "StorageEnabled", value);
                    m_objInnerService.StorageEnabled = value;
                    m_objHelper.ReturnFunction (lIndex, "StorageEnabled", false ,null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ジャーナルの印刷が一時停止状態かどうかを取得します。
        /// </summary>
        public override bool Suspended
        {
            get
            {
                // Read live; the wrapper does not track suspend or resume calls itself.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Suspended");
                    bool res = m_objInnerService.Suspended;
                    m_objHelper.ReturnFunction (lIndex, "Suspended", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// ウォーターマークを印刷するかを取得／設定します。
        /// </summary>
        public override bool Watermark
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Watermark");
                    bool res = m_objInnerService.Watermark;
                    m_objHelper.ReturnFunction (lIndex, "Watermark", true, res);
                    return res ;

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
            set
            {
                // The requested watermark setting is logged before the inner service applies it.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "Watermark", value);
                    m_objInnerService.Watermark = value;
                    m_objHelper.ReturnFunction (lIndex, "Watermark", false ,null);

                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIndex,e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// PrintContent、CancelPrintContent、ResumePrintContent、SuspendPrintContentの各メソッドの処理完了通知を受け取るイベント
        /// </summary>
        public override event DataEventHandler DataEvent
        {
			add
			{
				// As with the other events, the relay is attached when the number of handlers goes
				// from none to one and detached when it goes back to none. The inner service
				// therefore never sees an external handler directly.
				if (TraceDataEvent == null)
				{
					m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }
                TraceDataEvent += value;
			}
			remove
			{
				TraceDataEvent -= value;
				if (TraceDataEvent == null)
				{
					m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
			}
		}
        /// <summary>
        /// PrintContent、CancelPrintContent、ResumePrintContent、SuspendPrintContentの各メソッドの処理完了通知を受け取るイベント
        /// </summary>
        private event DataEventHandler TraceDataEvent;
        /// <summary>
        /// PrintContent、CancelPrintContent、ResumePrintContent、SuspendPrintContentの各メソッドの処理完了通知を受け取るイベント
        /// </summary>
        /// <param name="sender">イベントの送信元のオブジェクト参照</param>
        /// <param name="e">イベントデータのクラス</param>
        private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
        {
            // A new index is taken for each DataEvent the inner service raises, so that each
            // delivery can be traced separately.
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lIndex, "DataEvent", e);
                if (TraceDataEvent != null)
                {
                    TraceDataEvent(sender, e);
                }
                m_objHelper.EndEvent(lIndex, "DataEvent", e);

            }
            catch (Exception ee)
            {
                m_objHelper.ThrowException(lIndex, ee);
                throw ee;
            }
        }
        /// <summary>
        /// ErrorEventが発生すると発生するイベント
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
			add
			{
				if (TraceErrorEvent == null)
				{
					m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
			}
			remove
			{
				TraceErrorEvent -= value;
				if (TraceErrorEvent == null)
				{
					m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
			}
		}
        /// <summary>
        /// ErrorEventが発生すると発生するイベント
        /// </summary>
        private event DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// ErrorEventが発生すると発生するイベント
        /// </summary>
        /// <param name="sender">イベントの送信元のオブジェクト参照</param>
        /// <param name="e">イベントデータのクラス</param>
        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The same DeviceErrorEventArgs instance goes to the subscribers and then to
                // EndEvent. Any error response a subscriber sets on it is therefore visible in the
                // EndEvent entry, and it is also visible to the inner service that raised the
                // event.
                m_objHelper.FireEvent(lIndex, "ErrorEvent", e);
                if (TraceErrorEvent != null)
                {
                    TraceErrorEvent(sender, e);
                }
                m_objHelper.EndEvent(lIndex, "ErrorEvent", e);

            }
            catch (Exception ee)
            {
                m_objHelper.ThrowException(lIndex, ee);
                throw ee;
            }
        }
        /// <summary>
        /// OutputCompleteEventが発生すると発生するイベント
        /// </summary>
        public override event OutputCompleteEventHandler OutputCompleteEvent
        {
			add
			{
				if (TraceOutputCompleteEvent == null)
				{
					m_objInnerService.OutputCompleteEvent += new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
                TraceOutputCompleteEvent += value;
			}
			remove
			{
				TraceOutputCompleteEvent -= value;
				if (TraceOutputCompleteEvent == null)
				{
					m_objInnerService.OutputCompleteEvent -= new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
			}
		}
        /// <summary>
        /// OutputCompleteEventが発生すると発生するイベント
        /// </summary>
        private event OutputCompleteEventHandler TraceOutputCompleteEvent;
        /// <summary>
        /// OutputCompleteEventが発生すると発生するイベント
        /// </summary>
        /// <param name="sender">イベントの送信元のオブジェクト参照</param>
        /// <param name="e">イベントデータのクラス</param>
        private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Each completion notice is logged before and after delivery under one index. Its
                // arguments are passed to the subscribers unchanged.
                m_objHelper.FireEvent(lIndex, "OutputCompleteEvent", e);
                if (TraceOutputCompleteEvent != null)
                {
                    TraceOutputCompleteEvent(sender, e);
                }
                m_objHelper.EndEvent(lIndex, "OutputCompleteEvent", e);

            }
            catch (Exception ee)
            {
                m_objHelper.ThrowException(lIndex, ee);
                throw ee;
            }
        }
        /// <summary>
        /// ページ区切りの追加
        /// </summary>
        /// <param name="marker">ページ区切り文字列</param>
        public override void AddMarker(string marker)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The marker string is logged as the only argument before the inner service adds
                // it.
                m_objHelper.CallMethod(lIndex, "AddMarker", new object[]{marker});
                m_objInnerService.AddMarker(marker);
                m_objHelper.ReturnFunction(lIndex, "AddMarker", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// ジャーナル内容の印刷を取り消します。
        /// </summary>
        public override void CancelPrintContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Cancellation is forwarded; any completion or error that follows arrives through
                // the relayed events.
                m_objHelper.CallMethod(lIndex, "CancelPrintContent", null);
                m_objInnerService.CancelPrintContent();
                m_objHelper.ReturnFunction(lIndex, "CancelPrintContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// ジャーナルログ検索を取り消します。
        /// </summary>
        public override void CancelQueryContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Forwarded with no arguments. A failure from the inner service is traced under
                // this call's index.
                m_objHelper.CallMethod(lIndex, "CancelQueryContent", null);
                m_objInnerService.CancelQueryContent();
                m_objHelper.ReturnFunction(lIndex, "CancelQueryContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// 入力バッファとイベントキューのデータイベントを消去します。
        /// </summary>
        public override void ClearInput()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Clearing is done by the inner service. The wrapper holds no buffered input of
                // its own to clear.
                m_objHelper.CallMethod(lIndex, "ClearInput", null);
                m_objInnerService.ClearInput();
                m_objHelper.ReturnFunction(lIndex, "ClearInput", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// OutputCompleteEventが未出力のメソッド呼び出しをすべてキャンセルします。
        /// </summary>
        public override void ClearOutput()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Forwarded with no arguments. Pending work is tracked only by the inner service.
                m_objHelper.CallMethod(lIndex, "ClearOutput", null);
                m_objInnerService.ClearOutput();
                m_objHelper.ReturnFunction(lIndex, "ClearOutput", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// メディアの消去を行います。
        /// </summary>
        public override void EraseMedium()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Forwarded with no arguments, and the outcome is whatever the inner service
                // reports.
                m_objHelper.CallMethod(lIndex, "EraseMedium", null);
                m_objInnerService.EraseMedium();
                m_objHelper.ReturnFunction(lIndex, "EraseMedium", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// メディアの初期化を行います。
        /// </summary>
        /// <param name="mediumId">メディア識別子</param>
        public override void InitializeMedium(string mediumId)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The medium identifier is logged as given before the inner service initialises
                // the medium.
                m_objHelper.CallMethod(lIndex, "InitializeMedium", new object[]{mediumId});
                m_objInnerService.InitializeMedium(mediumId);
                m_objHelper.ReturnFunction(lIndex, "InitializeMedium", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// ジャーナル内容をリダイレクト印刷します。
        /// </summary>
        /// <param name="fromMarker">印刷する開始マーカ文字列</param>
        /// <param name="toMarker">印刷する終了マーカ文字列</param>
        public override void PrintContent(string fromMarker, string toMarker)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Both markers are logged in parameter order, start first and end second.
                m_objHelper.CallMethod(lIndex, "PrintContent", new object[]{fromMarker, toMarker});
                m_objInnerService.PrintContent(fromMarker, toMarker);
                m_objHelper.ReturnFunction(lIndex, "PrintContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// 指定したファイルをリダイレクト印刷します
        /// </summary>
        /// <param name="fileName">ログを保存したファイルのフルパス</param>
        public override void PrintContentFile(string fileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The file path is logged as given; the wrapper does not check that it exists.
                m_objHelper.CallMethod(lIndex, "PrintContentFile", new object[]{fileName});
                m_objInnerService.PrintContentFile(fileName);
                m_objHelper.ReturnFunction(lIndex, "PrintContentFile", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// 指定した条件でジャーナルログを検索して、ファイルに保存をします。
        /// </summary>
        /// <param name="fileName">ログを保存するファイルのフルパス</param>
        /// <param name="fromMarker">検索する開始マーカ文字列</param>
        /// <param name="toMarker">検索する終了マーカ文字列</param>
        public override void QueryContent(string fileName, string fromMarker, string toMarker)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The output file name is logged first, followed by the two markers, matching the
                // parameter order.
                m_objHelper.CallMethod(lIndex, "QueryContent", new object[]{fileName, fromMarker, toMarker});
                m_objInnerService.QueryContent(fileName, fromMarker, toMarker);
                m_objHelper.ReturnFunction(lIndex, "QueryContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// ジャーナル内容の印刷を再開します。
        /// </summary>
        public override void ResumePrintContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Forwarded with no arguments; the inner service resumes printing.
                m_objHelper.CallMethod(lIndex, "ResumePrintContent", null);
                m_objInnerService.ResumePrintContent();
                m_objHelper.ReturnFunction(lIndex, "ResumePrintContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        ///  ジャーナルログ検索を再開します。
        /// </summary>
        public override void ResumeQueryContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Forwarded with no arguments; the inner service resumes the query.
                m_objHelper.CallMethod(lIndex, "ResumeQueryContent", null);
                m_objInnerService.ResumeQueryContent();
                m_objHelper.ReturnFunction(lIndex, "ResumeQueryContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// 現セッション内で現在の先頭位置以降のジャーナルログを取り出します。
        /// </summary>
        /// <param name="markerType">取り出すジャーナルログの種類</param>
        /// <returns>取り出したジャーナルログ</returns>
        public override string RetrieveCurrentMarker(MarkerType markerType)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The marker type is logged, and the journal text returned by the inner service is
                // recorded in full with true.
                m_objHelper.CallMethod(lIndex, "RetrieveCurrentMarker", new object[]{markerType});
                string res = m_objInnerService.RetrieveCurrentMarker(markerType);
                m_objHelper.ReturnFunction(lIndex, "RetrieveCurrentMarker", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        ///  セッション番号で指定された任意のジャーナルログを取得します。
        /// </summary>
        /// <param name="markerType">取得する任意のジャーナルログ</param>
        /// <param name="sessionNumber">セッション番号</param>
        /// <param name="documentNumber">セッション番号別ドキュメント番号</param>
        /// <returns>取得したジャーナルログ</returns>
        public override string RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The marker type and both numbers are boxed into the argument array. The trace
                // therefore records the session number and the document number that were
                // requested.
                m_objHelper.CallMethod(lIndex, "RetrieveMarker", new object[]{markerType, sessionNumber, documentNumber});
                string res = m_objInnerService.RetrieveMarker(markerType, sessionNumber, documentNumber);
                m_objHelper.ReturnFunction(lIndex, "RetrieveMarker", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// ジャーナルログとして保存されている任意の時刻のログを取得します
        /// </summary>
        /// <param name="markerType">取得するジャーナルログ</param>
        /// <param name="dateTime">取得する任意の時刻</param>
        /// <param name="markerNumber">複数存在する場合の番号</param>
        /// <returns>取得したジャーナルログ</returns>
        public override string RetrieveMarkerByDateTime(MarkerType markerType, string dateTime, string markerNumber)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Both the date and time and the marker number are strings and are logged exactly
                // as given; this method does not parse them.
                m_objHelper.CallMethod(lIndex, "RetrieveMarkerByDateTime", new object[]{markerType, dateTime, markerNumber});
                string res = m_objInnerService.RetrieveMarkerByDateTime(markerType, dateTime, markerNumber);
                m_objHelper.ReturnFunction(lIndex, "RetrieveMarkerByDateTime", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// 指定したマーカ文字列がいつ印刷されたかを取得します。
        /// </summary>
        /// <param name="marker">ジャーナルのマーカ文字列</param>
        /// <returns>XML形式のドキュメント番号、印刷時刻</returns>
        public override string RetrieveMarkersDateTime(string marker)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveMarkersDateTime", new object[]{marker});
                // The marker is logged, and the returned string from the inner service is recorded
                // and returned unchanged.
                string res = m_objInnerService.RetrieveMarkersDateTime(marker);
                m_objHelper.ReturnFunction(lIndex, "RetrieveMarkersDateTime", true, res);
                return res;

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// ジャーナルの印刷を一時停止させます。
        /// </summary>
        public override void SuspendPrintContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Forwarded with no arguments; Suspended, read later, reflects the inner service's
                // state.
                m_objHelper.CallMethod(lIndex, "SuspendPrintContent", null);
                m_objInnerService.SuspendPrintContent();
                m_objHelper.ReturnFunction(lIndex, "SuspendPrintContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// ジャーナルログ検索を一時停止します。
        /// </summary>
        public override void SuspendQueryContent()
        {
            long lIndex = GetCallIndex();
            try
            {
                // Forwarded with no arguments. A later ResumeQueryContent or CancelQueryContent
                // goes to the same inner object.
                m_objHelper.CallMethod(lIndex, "SuspendQueryContent", null);
                m_objInnerService.SuspendQueryContent();
                m_objHelper.ReturnFunction(lIndex, "SuspendQueryContent", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIndex, e);
                throw e;
            }
        }
        #endregion
    }
}
