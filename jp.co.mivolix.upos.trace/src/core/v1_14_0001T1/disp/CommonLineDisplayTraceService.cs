/*
 * Wraps another LineDisplay service object, forwards every overridden property, method and event
 * to it, and writes a trace record before and after each forwarded call. Each member takes an
 * index from GetCallIndex, logs the call through m_objHelper, forwards to m_objInnerService, and
 * logs the return. If any step throws, the exception is logged under the same index and rethrown,
 * so entries can be paired in the trace. Open reads the trace settings from configuration and
 * starts tracing; a successful Close or a failed Open stops it. Events from the inner service
 * reach this object's subscribers through a single inner subscription that exists only while there
 * is at least one local subscriber.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp
{
    /// <summary>
    /// Abstract, so a derived class supplies the concrete device. Nothing in this class assigns
    /// m_objInnerService or m_strDeviceName, so the derived class must set both before Open or any
    /// other member is used. Because it derives from LineDisplay itself, an instance can be used
    /// wherever the inner service would have been, and each member below has the same signature as
    /// the member it forwards to.
    /// </summary>
    public abstract class CommonLineDisplayTraceService
        : LineDisplay
    {
        /// <summary>
        /// Target of every forwarded call. This class only clears it, in the finalizer, and never
        /// sets it. While it is null, every forwarding member throws NullReferenceException inside
        /// its try block, and that exception is logged through ThrowException and rethrown like any
        /// device error. Only the event accessors touch it outside a try, so there a null reference
        /// propagates without a trace entry.
        /// </summary>
        protected LineDisplay m_objInnerService;

        /// <summary>
        /// 対象デバイス機能別名
        /// </summary>
        protected string m_strDeviceCategory;

        /// <summary>
        /// 対象デバイス名
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// UPOSトレースサービスヘルパクラス
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// コール用スタックカウンタ
        /// </summary>
        protected static long g_lCallIndex;

        /// <summary>
        /// 排他制御用カウンタ
        /// </summary>
        protected static object g_objCountLock;

        //------------------------------------------------------------
        /**
         * <summary>
         *  コンストラクタ処理<br>
         * </summary>
         */
        static CommonLineDisplayTraceService()
        {
            //-----------------------------------
            // 排他制御オブジェクトの初期化
            //-----------------------------------
            g_objCountLock = new object();
        }

        //------------------------------------------------------------
        /**
         * <summary>
         *  コール用スタックカウント取得処理<br>
         * </summary>
         */
        protected static long GetCallIndexCount()
        {
            // Locking on the shared static object makes the increment and the read that follows
            // one step, so two threads tracing at the same time never get the same index. The
            // counter and its lock are static, so one sequence is shared by every instance of
            // every derived class in the process.
            lock (g_objCountLock)
            {
                // Pre-increment on a field that starts at 0 means the first index handed out is 1.
                // The value 0 therefore never comes from the counter and stays free to mean that
                // no index was taken.
                ++g_lCallIndex;

                // Returning inside the lock hands back the value this thread produced. For
                // example, two concurrent callers arriving after index 41 get 42 and 43, never 43
                // twice.
                return g_lCallIndex;
            }
        }

        //------------------------------------------------------------
        /**
         *<summary>
         *  デフォルトコンストラクタ<br>
         *</summary>
         */
        public CommonLineDisplayTraceService()
            : base()  // 親クラスのコンストラクタ
        {
            // ヘルパークラスのインスタンス化
            m_objHelper = new CommonTraceServiceHelper();

            //対象デバイス機能別名の設定
            m_strDeviceCategory = "LineDisplay";
        }

        //------------------------------------------------------------
        /**
         *<summary>
         *  デストラクタ<br>
         *</summary>
         */
        ~CommonLineDisplayTraceService()
        {
            // 実デバイスクラスの解放
            m_objInnerService = null;

            // ヘルパークラスの解放
            m_objHelper = null;
        }

        //------------------------------------------------------------
        /**
         *<summary>
         *  コールインデックス取得<br>
         *<br>
         *    呼び出していたコールを特定するためのインデックスを
         *    返します。<br>
         *</summary>
         */
        protected long GetCallIndex()
        {
            // Default result when tracing is off: every untraced call shares index 0, and the
            // shared counter does not move.
            long lCallIndex = 0L;

            // Trace mode is checked on every call rather than cached. The index sequence therefore
            // starts moving only once the helper reports trace mode, which in this class can first
            // happen after StartTrace in Open.
            if (m_objHelper.IsTraceMode() == true)
            {
                // Only this branch advances the static counter, so indices in one trace file can
                // skip numbers that were consumed by other traced instances in the same process.
                lCallIndex = GetCallIndexCount();
            }

            // Calls made before Open, such as a property read by the host before opening, get 0
            // here. Their log calls are still made, but they cannot be told apart by index.
            return lCallIndex;
        }

        /// <summary>
        /// Read-only pass-through of the inner blink capability. Every getter below follows the
        /// same order: take an index, CallGetProperty with the property name, read from
        /// m_objInnerService, ReturnFunction with true and the value, then return. The value passed
        /// to ReturnFunction and the value returned are the same.
        /// </summary>
        public override DisplayBlink CapBlink
        {
            get
            {
                // The index is taken outside the try so that the catch block can log a failure
                // under the same number as the call entry. A failing read therefore leaves a call
                // record and an exception record with matching indices.
                long lIndex = GetCallIndex();

                // The call log, the inner read and the return log share one try. An exception
                // thrown by the helper's own logging is handled exactly like one from the device:
                // it is logged through ThrowException and rethrown. If CallGetProperty is the one
                // that throws, the inner property is never read.
                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapBlink");
                    
                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayBlink objValue = m_objInnerService.CapBlink;
                    
                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapBlink", true, objValue);

                    // The value is returned only after the return entry has been written, so a
                    // successful read always leaves both a call record and a return record.
                    return objValue;
                }
                catch (Exception objError)
                {
                    // Records the exception against the call's index before it propagates. No
                    // return entry is written on this path, which is how a failed call shows up in
                    // the trace.
                    m_objHelper.ThrowException(lIndex, objError);
                    // Rethrows the same exception object, so the caller sees the inner service's
                    // exception type unchanged rather than wrapped. The same two-step catch, log
                    // then rethrow, closes every forwarding member in this class.
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only forward of the bitmap capability flag. It uses the same call, return and
        /// exception logging as CapBlink, with the bool passed to ReturnFunction as the logged
        /// value.
        /// </summary>
        public override bool CapBitmap
        {
            get
            {
                // As in every getter, this index belongs to this property read only; a second read
                // of the same property gets a new number when tracing is on.
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapBitmap");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapBitmap;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapBitmap", true, blnValue);

                    // The bool read from the inner service is returned unchanged. This class never
                    // caches capability values, so each read reaches the device service again.
                    return blnValue;
                }
                catch (Exception objError)
                {
                    // When reading the flag fails, for example because the inner service is not in
                    // a state to answer, the trace shows the get call followed directly by the
                    // exception.
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only flag for blink-rate support. The BlinkRate setter below forwards without
        /// consulting it, so any refusal comes from the inner service and appears through the catch
        /// path.
        /// </summary>
        public override bool CapBlinkRate
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapBlinkRate");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapBlinkRate;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapBlinkRate", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only brightness capability. DeviceBrightness below is forwarded without checking
        /// this flag, so support is decided entirely by the inner service.
        /// </summary>
        public override bool CapBrightness
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapBrightness");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapBrightness;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapBrightness", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Forwards the CharacterSetCapability enum value read from the inner service. The same
        /// enum value is handed to ReturnFunction and returned to the caller.
        /// </summary>
        public override CharacterSetCapability CapCharacterSet
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapCharacterSet");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    CharacterSetCapability objValue = m_objInnerService.CapCharacterSet;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapCharacterSet", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Returns the inner DisplayCursors value without interpretation. CursorType below is
        /// likewise forwarded without being checked against this capability.
        /// </summary>
        public override DisplayCursors CapCursorType
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapCursorType");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayCursors objValue = m_objInnerService.CapCursorType;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapCursorType", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only custom-glyph capability. DefineGlyph and CustomGlyphList below are forwarded
        /// whether or not this flag is true.
        /// </summary>
        public override bool CapCustomGlyph
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapCustomGlyph");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapCustomGlyph;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapCustomGlyph", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only descriptor capability. SetDescriptor and ClearDescriptors below do not consult
        /// it before forwarding.
        /// </summary>
        public override bool CapDescriptors
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapDescriptors");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapDescriptors;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapDescriptors", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Horizontal marquee capability, forwarded unchanged. MarqueeType and the other marquee
        /// setters below are not gated on it here.
        /// </summary>
        public override bool CapHMarquee
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapHMarquee");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapHMarquee;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapHMarquee", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Inter-character wait capability. The InterCharacterWait setter below forwards any value
        /// regardless of this flag.
        /// </summary>
        public override bool CapICharWait
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapICharWait");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapICharWait;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapICharWait", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only flag for character-set mapping support. The MapCharacterSet setter below does
        /// not consult it.
        /// </summary>
        public override bool CapMapCharacterSet
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapMapCharacterSet");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapMapCharacterSet;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapMapCharacterSet", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Forwards the DisplayReadBack capability. ReadCharacterAtCursor below is forwarded
        /// regardless of the value reported here.
        /// </summary>
        public override DisplayReadBack CapReadBack
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapReadBack");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayReadBack objValue = m_objInnerService.CapReadBack;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapReadBack", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Forwards the DisplayReverse capability value. The DisplayText and DisplayTextAt
        /// overloads that take a DisplayTextMode pass their mode through without checking it
        /// against this value.
        /// </summary>
        public override DisplayReverse CapReverse
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapReverse");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayReverse objValue = m_objInnerService.CapReverse;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapReverse", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Screen-mode capability, read from the inner service on every access. ScreenMode and
        /// ScreenModeList below are forwarded whether or not it is true.
        /// </summary>
        public override bool CapScreenMode
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapScreenMode");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapScreenMode;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapScreenMode", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Vertical marquee capability. Like CapHMarquee, it is returned as read, and nothing in
        /// this class acts on it.
        /// </summary>
        public override bool CapVMarquee
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapVMarquee");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapVMarquee;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapVMarquee", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write pass-through. Both accessors take their own index, so a read followed by a
        /// write appears as two separate index pairs in the trace.
        /// </summary>
        public override int BlinkRate
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "BlinkRate");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.BlinkRate;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "BlinkRate", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The setter logs the incoming value with CallSetProperty before forwarding, then logs
            // ReturnFunction with false and null because a setter has no result. For example,
            // BlinkRate = 250 yields a set record carrying 250, the inner assignment, and a return
            // record without a value.
            set
            {
                // The index is again taken outside the try, so a rejected value is logged as a set
                // record followed by an exception record under the same number.
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "BlinkRate", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------                    
                    m_objInnerService.BlinkRate = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "BlinkRate", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    // When the inner setter rejects the value, no return record is written, and
                    // the inner property keeps whatever state the inner setter left it in.
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write character-set selection. The value is an int, and the getter and setter
        /// forward it unchanged in both directions.
        /// </summary>
        public override int CharacterSet
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CharacterSet");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.CharacterSet;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CharacterSet", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // No check against CharacterSetList happens here. A value the device does not list
            // still reaches the inner setter, and its exception, if any, is logged and rethrown.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "CharacterSet", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.CharacterSet = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CharacterSet", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Returns the array reference obtained from the inner service. This code does not copy it,
        /// so the logged array and the returned array are the same object. A null array is passed
        /// to ReturnFunction and returned as null; this code never dereferences it.
        /// </summary>
        public override int[] CharacterSetList
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CharacterSetList");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int[] intArrayValue = m_objInnerService.CharacterSetList;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CharacterSetList", true, intArrayValue);

                    // A caller that changes elements of this array changes the very object that
                    // was handed to ReturnFunction, since no copy is made between the two.
                    return intArrayValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only column count, forwarded on every access with no caching in this class.
        /// </summary>
        public override int Columns
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "Columns");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.Columns;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "Columns", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write window selection. The getter and setter each log separately, with the set
        /// value recorded before it reaches the inner service.
        /// </summary>
        public override int CurrentWindow
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CurrentWindow");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.CurrentWindow;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CurrentWindow", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // No range check happens here. A window number the inner service does not know still
            // goes through, and its exception is logged and rethrown.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "CurrentWindow", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.CurrentWindow = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CurrentWindow", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write cursor column. The logged and forwarded value is the caller's value, so a
        /// negative or too-large column reaches the inner service unchanged.
        /// </summary>
        public override int CursorColumn
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CursorColumn");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.CursorColumn;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorColumn", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The set record is written before the assignment, so a value the inner service
            // rejects still appears in the trace, followed by its exception.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "CursorColumn", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.CursorColumn = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorColumn", false, null);
                }
                catch (Exception objError)
                {
                    // Failure here leaves only the set record and the exception record; no return
                    // entry marks a completed assignment.
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write cursor row, forwarded exactly as CursorColumn is, with no validation in this
        /// class.
        /// </summary>
        public override int CursorRow
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CursorRow");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.CursorRow;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorRow", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The row value is logged and then forwarded unchanged. Bounds are enforced, if at
            // all, by the inner service.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "CursorRow", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.CursorRow = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorRow", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write cursor type. The enum value is logged and forwarded as given, without being
        /// compared with CapCursorType.
        /// </summary>
        public override DisplayCursors CursorType
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CursorType");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayCursors objValue = m_objInnerService.CursorType;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorType", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // Setting a cursor type the device does not support is not blocked here. The outcome
            // depends on the inner service and is reflected in the trace either as a return record
            // or as an exception record.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "CursorType", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------                    
                    m_objInnerService.CursorType = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorType", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write flag, forwarded in both directions without any local state.
        /// </summary>
        public override bool CursorUpdate
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CursorUpdate");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CursorUpdate;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorUpdate", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The bool is logged with CallSetProperty before assignment. The return record then
            // carries no value, as for every setter.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "CursorUpdate", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.CursorUpdate = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CursorUpdate", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Returns the inner service's RangeOfCharacters array reference without copying. As with
        /// CharacterSetList, a null result passes through untouched.
        /// </summary>
        public override RangeOfCharacters[] CustomGlyphList
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CustomGlyphList");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    RangeOfCharacters[] objArrayValue = m_objInnerService.CustomGlyphList;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CustomGlyphList", true, objArrayValue);

                    // The same array instance that was logged is returned, so later changes by the
                    // caller are changes to that logged object.
                    return objArrayValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write brightness. The int is forwarded unchanged in both directions, with no range
        /// clamp in this class.
        /// </summary>
        public override int DeviceBrightness
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceBrightness");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.DeviceBrightness;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceBrightness", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // A brightness value outside the device's range is not corrected here. It reaches the
            // inner setter exactly as given, for example 150 stays 150.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "DeviceBrightness", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.DeviceBrightness = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceBrightness", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only physical column count of the device, forwarded from the inner service on every
        /// read.
        /// </summary>
        public override int DeviceColumns
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceColumns");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.DeviceColumns;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceColumns", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only descriptor count, forwarded unchanged. SetDescriptor below does not check its
        /// descriptor argument against it.
        /// </summary>
        public override int DeviceDescriptors
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceDescriptors");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.DeviceDescriptors;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceDescriptors", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only physical row count, read fresh from the inner service each time.
        /// </summary>
        public override int DeviceRows
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceRows");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.DeviceRows;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceRows", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only window count. CurrentWindow and CreateWindow are forwarded without being
        /// checked against it.
        /// </summary>
        public override int DeviceWindows
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceWindows");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.DeviceWindows;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceWindows", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only glyph height, forwarded unchanged. DefineGlyph below does not use it to
        /// validate glyph data.
        /// </summary>
        public override int GlyphHeight
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "GlyphHeight");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.GlyphHeight;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "GlyphHeight", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only glyph width, forwarded unchanged, and likewise not used anywhere else in this
        /// class.
        /// </summary>
        public override int GlyphWidth
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "GlyphWidth");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.GlyphWidth;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "GlyphWidth", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write inter-character wait. The getter and setter each produce their own index pair
        /// in the trace.
        /// </summary>
        public override int InterCharacterWait
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "InterCharacterWait");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.InterCharacterWait;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "InterCharacterWait", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The wait value is forwarded as given; negative or very large values are not filtered
            // here.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "InterCharacterWait", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.InterCharacterWait = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "InterCharacterWait", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write mapping flag, forwarded with the standard get and set logging.
        /// </summary>
        public override bool MapCharacterSet
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "MapCharacterSet");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.MapCharacterSet;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MapCharacterSet", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The flag reaches the inner service exactly as set. CapMapCharacterSet is not
            // consulted before the assignment.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "MapCharacterSet", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.MapCharacterSet = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MapCharacterSet", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write marquee format. The enum value is logged and then passed through unchanged.
        /// </summary>
        public override DisplayMarqueeFormat MarqueeFormat
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "MarqueeFormat");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayMarqueeFormat objValue = m_objInnerService.MarqueeFormat;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeFormat", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The format is forwarded without a capability check. An unsupported marquee shows in
            // the trace as a set record followed by an exception record.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "MarqueeFormat", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.MarqueeFormat = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeFormat", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write repeat wait. The int is forwarded as given in both directions.
        /// </summary>
        public override int MarqueeRepeatWait
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "MarqueeRepeatWait");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.MarqueeRepeatWait;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeRepeatWait", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The set record holds the caller's value before the inner service sees it, so a
            // rejected value is still visible in the log.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "MarqueeRepeatWait", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.MarqueeRepeatWait = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeRepeatWait", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write marquee type. The enum is forwarded unchanged, whatever CapHMarquee or
        /// CapVMarquee report.
        /// </summary>
        public override DisplayMarqueeType MarqueeType
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "MarqueeType");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayMarqueeType objValue = m_objInnerService.MarqueeType;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeType", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // Setting the marquee type is a plain forward, and any ordering rule between the
            // marquee settings is left to the inner service.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "MarqueeType", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.MarqueeType = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeType", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write unit wait. It uses the same get and set logging as MarqueeRepeatWait, and the
        /// two are independent here.
        /// </summary>
        public override int MarqueeUnitWait
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "MarqueeUnitWait");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.MarqueeUnitWait;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeUnitWait", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The value is forwarded unchanged, with no lower or upper bound applied in this
            // class.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "MarqueeUnitWait", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.MarqueeUnitWait = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MarqueeUnitWait", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only horizontal maximum, forwarded from the inner service on every read.
        /// </summary>
        public override int MaximumX
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "MaximumX");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.MaximumX;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MaximumX", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only vertical maximum, forwarded unchanged like MaximumX.
        /// </summary>
        public override int MaximumY
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "MaximumY");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.MaximumY;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "MaximumY", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only row count, read from the inner service each time and not cached.
        /// </summary>
        public override int Rows
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "Rows");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.Rows;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "Rows", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write screen mode. The int is forwarded in both directions as given.
        /// </summary>
        public override int ScreenMode
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "ScreenMode");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    int intValue = m_objInnerService.ScreenMode;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "ScreenMode", true, intValue);

                    return intValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The mode number is not checked against ScreenModeList here. Any int is logged and
            // assigned, and the inner service decides what it accepts.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "ScreenMode", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.ScreenMode = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "ScreenMode", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Returns the inner DisplayScreenMode array reference without copying. A null list is
        /// passed through without being touched.
        /// </summary>
        public override DisplayScreenMode[] ScreenModeList
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "ScreenModeList");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    DisplayScreenMode[] objArrayValue = m_objInnerService.ScreenModeList;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "ScreenModeList", true, objArrayValue);

                    return objArrayValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only power reporting capability. PowerNotify below is forwarded without checking
        /// this value.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    PowerReporting objValue = m_objInnerService.CapPowerReporting;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Statistics reporting capability. The RetrieveStatistic and RetrieveStatistics methods
        /// below forward regardless of it.
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapStatisticsReporting;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Update-statistics capability. The UpdateStatistic, UpdateStatistics and ResetStatistics
        /// calls below are forwarded regardless of this flag.
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.CapUpdateStatistics;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Returns the inner health-check text as read, including null, with the same text passed
        /// to ReturnFunction.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "CheckHealthText");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    string strValue = m_objInnerService.CheckHealthText;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, strValue);

                    return strValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Reports the inner service's claim state. This class keeps no claim flag of its own, so
        /// Claim and Release below only forward.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "Claimed");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.Claimed;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "Claimed", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Forwards the inner device description text unchanged.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceDescription");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    string strValue = m_objInnerService.DeviceDescription;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, strValue);

                    return strValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write enable flag, forwarded in both directions with no local copy of the state.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.DeviceEnabled;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The enable value is logged before forwarding. An exception from the inner service,
            // for example when enabling an unclaimed device fails there, is logged and rethrown.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.DeviceEnabled = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Forwards the inner service's DeviceName. This is separate from m_strDeviceName, which is
        /// only given to the helper in Open.
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "DeviceName");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    string strValue = m_objInnerService.DeviceName;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "DeviceName", true, strValue);

                    return strValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write flag, forwarded unchanged. This class does not hold or replay events itself;
        /// the relay handlers below run whenever the inner service raises an event.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "FreezeEvents");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    bool blnValue = m_objInnerService.FreezeEvents;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, blnValue);

                    return blnValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The flag is logged and assigned to the inner service. Event delivery through this
            // wrapper follows whatever the inner service then does.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------
                    m_objInnerService.FreezeEvents = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read/write power notification setting, forwarded in both directions.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "PowerNotify");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    PowerNotification objValue = m_objInnerService.PowerNotify;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
            // The enum value is forwarded without checking CapPowerReporting, so any refusal comes
            // from the inner service.
            set
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ設定呼び出しログ出力
                    m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);


                    //----------------------------------------------
                    // デバイスプロパティの値設定(故障検出)
                    //----------------------------------------------                    
                    m_objInnerService.PowerNotify = value;
                    

                    // プロパティ設定復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Read-only power state, taken from the inner service on every read.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "PowerState");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    PowerState objValue = m_objInnerService.PowerState;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "PowerState", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Returns the inner service object's description, not a description of this wrapper.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    string strValue = m_objInnerService.ServiceObjectDescription;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, strValue);

                    return strValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Returns the inner service object's version, so the wrapper's own version never appears
        /// through this property.
        /// </summary>
        public override System.Version ServiceObjectVersion
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    System.Version objValue = m_objInnerService.ServiceObjectVersion;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Reports the inner service's control state. It reflects Open and Close only after the
        /// wrapper's forwarded calls have reached the inner object.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得呼び出しログ出力
                    m_objHelper.CallGetProperty(lIndex, "State");

                    //----------------------------------------------
                    // デバイスプロパティの値取得(故障検出)
                    //----------------------------------------------
                    ControlState objValue = m_objInnerService.State;

                    // プロパティ取得復帰ログ出力
                    m_objHelper.ReturnFunction(lIndex, "State", true, objValue);

                    return objValue;
                }
                catch (Exception objError)
                {
                    m_objHelper.ThrowException(lIndex, objError);
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Forwarding method: CallMethod with the name and arguments, the inner call, then
        /// ReturnFunction with false and null since there is no result. Both SetBitmap overloads
        /// log under the same name, so the trace tells them apart only by the number of logged
        /// arguments (four here, five below).
        /// </summary>
        public override void SetBitmap(
            int bitmapNumber, 
            string fileName, 
            int alignmentX, 
            int alignmentY)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "SetBitmap",
                    bitmapNumber,
                    fileName,
                    alignmentX, 
                    alignmentY);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.SetBitmap(bitmapNumber, fileName, alignmentX, alignmentY);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "SetBitmap", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Overload with width. The width is logged between fileName and the alignments, in the
        /// same order as it is forwarded.
        /// </summary>
        public override void SetBitmap(
            int bitmapNumber, 
            string fileName, 
            int width, int alignmentX, 
            int alignmentY)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "SetBitmap",
                    bitmapNumber,
                    fileName,
                    width, 
                    alignmentX, 
                    alignmentY);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.SetBitmap(bitmapNumber, fileName, width, alignmentX, alignmentY);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "SetBitmap", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The file name is logged and forwarded as given; this class does not open or check the
        /// file.
        /// </summary>
        public override void DisplayBitmap(
            string fileName, 
            int alignmentX, 
            int alignmentY)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DisplayBitmap",
                    fileName,
                    alignmentX, 
                    alignmentY);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DisplayBitmap(fileName, alignmentX, alignmentY);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DisplayBitmap", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Width overload. Like SetBitmap, it shares its log name with the three-argument form.
        /// </summary>
        public override void DisplayBitmap(
            string fileName, 
            int width, int alignmentX, 
            int alignmentY)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DisplayBitmap",
                    fileName,
                    width, 
                    alignmentX, 
                    alignmentY);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DisplayBitmap(fileName, width, alignmentX, alignmentY);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DisplayBitmap", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// No arguments to record, so CallMethod gets null in place of argument values. The int
        /// result is then logged with ReturnFunction(true) and returned.
        /// </summary>
        public override int ReadCharacterAtCursor()
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ReadCharacterAtCursor",
                    null);


                //------------------------------------------------------
                // オリジナルデバイスサービスのECR呼び出し(故障検出)
                //------------------------------------------------------
                int intValue = m_objInnerService.ReadCharacterAtCursor();
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ReadCharacterAtCursor", true, intValue);

                // Returned only after the return record is written, matching the getters' order.
                return intValue;
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The glyph byte array is passed to CallMethod and to the inner service as the same
        /// reference, without being copied or checked against GlyphHeight or GlyphWidth.
        /// </summary>
        public override void DefineGlyph(int glyphCode, byte[] glyph)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DefineGlyph",
                    glyphCode,
                    glyph);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DefineGlyph(glyphCode, glyph);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DefineGlyph", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The window number is forwarded unchanged; it is not compared with DeviceWindows here.
        /// </summary>
        public override void RefreshWindow(int window)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "RefreshWindow",
                    window);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.RefreshWindow(window);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "RefreshWindow", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Takes no arguments, so null is logged as the argument list. The window that is destroyed
        /// is chosen entirely by the inner service.
        /// </summary>
        public override void DestroyWindow()
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DestroyWindow",
                    null);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DestroyWindow();
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DestroyWindow", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The six geometry values are logged and forwarded in the same order. No consistency
        /// check, such as window size against viewport size, happens in this class.
        /// </summary>
        public override void CreateWindow(
            int viewportRow, 
            int viewportColumn, 
            int viewportHeight, 
            int viewportWidth, 
            int windowHeight, 
            int windowWidth)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "CreateWindow",
                    viewportRow, 
                    viewportColumn, 
                    viewportHeight, 
                    viewportWidth, 
                    windowHeight, 
                    windowWidth);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.CreateWindow(
                    viewportRow, 
                    viewportColumn, 
                    viewportHeight, 
                    viewportWidth, 
                    windowHeight, 
                    windowWidth);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "CreateWindow", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Descriptor number and attribute are logged, then forwarded unchanged.
        /// </summary>
        public override void SetDescriptor(
            int descriptor, 
            DisplaySetDescriptor attribute)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "SetDescriptor",
                    descriptor, 
                    attribute);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.SetDescriptor(descriptor, attribute);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "SetDescriptor", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// No arguments, so null is logged as the argument list before the inner call.
        /// </summary>
        public override void ClearDescriptors()
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ClearDescriptors",
                    null);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.ClearDescriptors();
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ClearDescriptors", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Direction and unit count are forwarded as given. A zero or negative count is passed on
        /// unchanged.
        /// </summary>
        public override void ScrollText(DisplayScrollText direction, int units)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ScrollText",
                    direction, 
                    units);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.ScrollText(direction, units);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ScrollText", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Position and text are logged in call order. A null or empty string reaches the inner
        /// service unchanged.
        /// </summary>
        public override void DisplayTextAt(int row, int column, string data)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DisplayTextAt",
                    row, 
                    column, 
                    data);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DisplayTextAt(row, column, data);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DisplayTextAt", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Attribute overload. It logs under the same name as the three-argument form, with the
        /// DisplayTextMode as the fourth logged argument.
        /// </summary>
        public override void DisplayTextAt(int row, int column, string data, DisplayTextMode attribute)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DisplayTextAt",
                    row, 
                    column, 
                    data, 
                    attribute);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DisplayTextAt(row, column, data, attribute);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DisplayTextAt", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The text is logged before it reaches the device, so the trace shows what was requested
        /// even if the inner call fails.
        /// </summary>
        public override void DisplayText(string data)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DisplayText",
                    data);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DisplayText(data);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DisplayText", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Attribute overload. Its name is shared with the single-argument form, and it is
        /// distinguished in the trace by the second argument.
        /// </summary>
        public override void DisplayText(string data, DisplayTextMode attribute)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DisplayText",
                    data, 
                    attribute);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.DisplayText(data, attribute);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DisplayText", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// No arguments; the inner call follows the null-argument log record.
        /// </summary>
        public override void ClearText()
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ClearText",
                    null);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.ClearText();
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ClearText", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Category and value are logged and forwarded unchanged. This overload and the array
        /// overload below share the name UpdateStatistics in the trace.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "UpdateStatistics",
                    statistics, 
                    value);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.UpdateStatistics(statistics, value);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The array reference itself is logged and forwarded. With one argument, its log record
        /// has the same shape as other single-argument calls.
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "UpdateStatistics",
                    statistics);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.UpdateStatistics(statistics);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Named statistic update, forwarded with name and value as given.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "UpdateStatistic",
                    name, 
                    value);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.UpdateStatistic(name, value);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The string result is logged with ReturnFunction(true) and returned. A null result passes
        /// through untouched.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "RetrieveStatistic",
                    statistic);


                //------------------------------------------------------
                // オリジナルデバイスサービスのECR呼び出し(故障検出)
                //------------------------------------------------------
                string retValue = m_objInnerService.RetrieveStatistic(statistic);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, retValue);

                return retValue;
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Array overload. The requested names are logged as one array argument, and the returned
        /// text is logged in full.
        /// </summary>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "RetrieveStatistics",
                    statistics);


                //------------------------------------------------------
                // オリジナルデバイスサービスのECR呼び出し(故障検出)
                //------------------------------------------------------
                string retValue = m_objInnerService.RetrieveStatistics(statistics);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, retValue);

                return retValue;
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Category overload. In the trace it differs from the array overload only in the logged
        /// argument's type.
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "RetrieveStatistics",
                    statistics);


                //------------------------------------------------------
                // オリジナルデバイスサービスのECR呼び出し(故障検出)
                //------------------------------------------------------
                string retValue = m_objInnerService.RetrieveStatistics(statistics);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, retValue);

                return retValue;
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Overload without arguments. Null is logged as the argument list, and the result string
        /// is logged on return.
        /// </summary>
        public override string RetrieveStatistics()
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "RetrieveStatistics",
                    null);


                //------------------------------------------------------
                // オリジナルデバイスサービスのECR呼び出し(故障検出)
                //------------------------------------------------------
                string retValue = m_objInnerService.RetrieveStatistics();
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, retValue);

                return retValue;
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Forwards a single statistic reset by name.
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ResetStatistic",
                    statistic);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.ResetStatistic(statistic);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Array overload. The same array reference is logged and then forwarded.
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ResetStatistics",
                    statistics);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.ResetStatistics(statistics);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Category overload, sharing the ResetStatistics log name with the other two overloads.
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ResetStatistics",
                    statistics);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.ResetStatistics(statistics);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Overload without arguments, logged with null as its argument list.
        /// </summary>
        public override void ResetStatistics()
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "ResetStatistics",
                    null);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.ResetStatistics();
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Forwards Release only. Tracing keeps running, because only Close, or a failed Open,
        /// calls EndTrace.
        /// </summary>
        public override void Release()
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "Release",
                    null);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.Release();
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "Release", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// command, data and obj are logged before the call, and the DirectIOData result is logged
        /// after it. Because obj is a reference, the inner service works on the same object that
        /// was handed to CallMethod.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "DirectIO",
                    command, 
                    data, 
                    obj);


                //------------------------------------------------------
                // オリジナルデバイスサービスのECR呼び出し(故障検出)
                //------------------------------------------------------
                DirectIOData objValue = m_objInnerService.DirectIO(command, data, obj);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "DirectIO", true, objValue);

                return objValue;
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Reads the trace settings, initialises the helper's device information, starts tracing,
        /// and only then forwards Open. This is the only member that does work before taking its
        /// index. Calls made before Open, including reads of DeviceName or State, are issued while
        /// StartTrace has not yet run.
        /// </summary>
        public override void Open()
        {
            // トレース情報取得
            string strFileName = GetConfigurationProperty("mivolix.trace.file");
            // The size is read as text in kilobytes, since it is multiplied by 1024 below.
            string strMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
            // Parsed with bool.Parse, so only "true" or "false" (in any letter case, with
            // surrounding white space allowed) give a result. Text such as "1" or "yes" throws and
            // lands in the catch, which leaves tracing off.
            string strIsTracing = GetConfigurationProperty("mivolix.tracing");
            // Defaults used when a key is missing or parsing fails: size 0 and tracing off.
            int intMaxSize = 0;
            bool blnIsTracing = false;

            // All three keys must be present before either value is parsed. If any one is null,
            // tracing stays off, and StartTrace still receives strFileName, possibly null,
            // together with size 0.
            if (strFileName != null
                && strMaxSize != null
                && strIsTracing != null)
            {
                try
                {
                    // For example, "512" gives 524288. int.Parse throws for text like "512KB" or
                    // an empty string, and for values outside the int range. The multiplication is
                    // not in a checked block, so unless the project enables overflow checking, a
                    // value above 2097151 wraps after multiplying instead of throwing.
                    intMaxSize = int.Parse(strMaxSize) * 1024;  // KBに補正
                    // Parsed after the size, so if only this parse fails, intMaxSize already holds
                    // the converted size while the catch turns tracing off.
                    blnIsTracing = bool.Parse(strIsTracing);
                }
                catch
                {
                    // 各変数に初期値をセットし直す
                    blnIsTracing = false;
                }
            }

            // 物理デバイス名(LogicalName)の取得
            string strPhysicalDeviceName = null;
            // Read separately from the trace keys and not null-checked; a missing LogicalName
            // reaches InitializeDeviceInformation as null.
            strPhysicalDeviceName = GetConfigurationProperty("LogicalName");

            // デバイス情報初期化 
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory,
                                                        m_strDeviceName,
                                                        strPhysicalDeviceName);

            // トレース開始
            m_objHelper.StartTrace(blnIsTracing, strFileName, intMaxSize);


            //------------------------------
            // ECR呼び出しログ (故障検出)
            //------------------------------
            long lIndex = GetCallIndex();

            // StartTrace has already run when this index is taken, so with tracing enabled the
            // Open call itself gets a nonzero index. If the index were taken before StartTrace,
            // Open would be logged under 0.
            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(lIndex, "Open", null);


                //------------------------------
                // ECR呼び出し
                //------------------------------
                m_objInnerService.Open();


                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "Open", false, null);
            }
            catch (Exception objError)
            {
                // The exception is logged before tracing is stopped, so it is the last entry
                // written for the failed Open.
                m_objHelper.ThrowException(lIndex, objError);

                // Unlike every other member, a failed Open also ends tracing, so an instance that
                // never opened does not keep a trace running.
                m_objHelper.EndTrace();

                // Rethrown after EndTrace. A retry of Open reads the configuration and calls
                // StartTrace again from the start.
                throw objError;
            }
        }

        /// <summary>
        /// The inner Close runs first, then its return record is written, and only then does
        /// tracing end, so the Close return is the last record of a normal session.
        /// </summary>
        public override void Close()
        {
            // Tracing is still active here, so Close gets a real index and a full call and return
            // pair when tracing is on.
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(lIndex, "Close", null);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.Close();


                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "Close", false, null);

                
                // トレース終了
                m_objHelper.EndTrace();
            }
            catch (Exception objError)
            {
                // If the inner Close throws, only the exception is logged. EndTrace is not
                // reached, so tracing stays active for any later calls on this instance.
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The timeout is logged and forwarded unchanged. Any wait inside the inner Claim happens
        /// after the call record has been written.
        /// </summary>
        public override void Claim(int timeout)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "Claim",
                    timeout);


                //----------------------------------------------
                //  オリジナルデバイスサービスのECR呼び出し(故障検出)
                //----------------------------------------------
                m_objInnerService.Claim(timeout);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "Claim", false, null);
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// The level is logged, then the inner health result text is logged on return and returned
        /// unchanged.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lIndex = GetCallIndex();

            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex, 
                    "CheckHealth",
                    level);


                //------------------------------------------------------
                // オリジナルデバイスサービスのECR呼び出し(故障検出)
                //------------------------------------------------------
                string retValue = m_objInnerService.CheckHealth(level);
                

                // ECR復帰ログ出力
                m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, retValue);

                return retValue;
            }
            catch (Exception objError)
            {
                m_objHelper.ThrowException(lIndex, objError);
                throw objError;
            }
        }

        /// <summary>
        /// Private list of this wrapper's own subscribers. It is kept apart from the inner
        /// service's event so that the relay handler below can log around each delivery.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// The accessors maintain at most one subscription on the inner service, created for the
        /// first local subscriber and removed with the last.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // Subscribes to the inner service only when the local list is empty, so the inner
                // service holds one relay link no matter how many handlers are added here.
                if (this.TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent
                        += new DirectIOEventHandler(
                            m_objInnerService_DirectIOEvent);
                }

                // Added after the check, so the null test sees the list as it was before this
                // subscriber. Adding the same delegate twice makes it run twice per event.
                this.TraceDirectIOEvent += value;
            }
            remove
            {
                // Removal happens first, so the inner link is dropped exactly when the last local
                // handler leaves. Removing a handler that was never added leaves the list
                // unchanged.
                this.TraceDirectIOEvent -= value;

                // When the list is not null after removal, other subscribers remain and the inner
                // subscription stays in place.
                if (this.TraceDirectIOEvent == null)
                {
                    // A new delegate instance is used for removal. Delegates compare by target and
                    // method, so it matches the one created in add.
                    m_objInnerService.DirectIOEvent
                        -= new DirectIOEventHandler(
                            m_objInnerService_DirectIOEvent);
                }
            }
        }

        //------------------------------------------------------------
        /**
         *<summary>
         *  デバイスイベントの取り込み処理<br>
         *</summary>
         */
        private void m_objInnerService_DirectIOEvent(
            object sender,
            DirectIOEventArgs e)
        {
            // Each relayed event takes its own index, so an event raised while a traced call is
            // running appears with a different number from that call.
            long lIndex = GetCallIndex();

            try
            {
                // イベント発火ログ出力
                m_objHelper.FireEvent(
                    lIndex,
                    "DirectIOEvent",
                    e);


                //------------------------------
                // デバイスイベントフック
                //------------------------------
                if (this.TraceDirectIOEvent != null)
                {
                    // Subscribers receive the inner service's sender, not this wrapper, so the
                    // source they see is the inner object. The null check covers a delivery that
                    // arrives after the last subscriber has been removed.
                    this.TraceDirectIOEvent(sender, e);
                }


                // イベント終了ログ出力
                m_objHelper.EndEvent(
                    lIndex,
                    "DirectIOEvent",
                    e);
            }
            catch (Exception objError)
            {
                // An exception from a subscriber is logged and rethrown into the inner service's
                // event-raising code. EndEvent is not written in that case.
                m_objHelper.ThrowException(
                    lIndex,
                    objError);
                throw objError;
            }

        }  // m_objInnerService_DirectIOEvent()

        /// <summary>
        /// Private subscriber list for status updates, managed the same way as the DirectIO list.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// Same single-link scheme as DirectIOEvent: the relay handler is attached on the first add
        /// and detached when the local list becomes empty.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                // First subscriber only: later additions extend the local list without touching
                // the inner service again.
                if (this.TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent
                        += new StatusUpdateEventHandler(
                            m_objInnerService_StatusUpdateEvent);
                }

                this.TraceStatusUpdateEvent += value;
            }
            remove
            {
                // Removed before the emptiness check, so removing the final handler is what
                // detaches the relay from the inner service.
                this.TraceStatusUpdateEvent -= value;

                if (this.TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent
                        -= new StatusUpdateEventHandler(
                            m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        //------------------------------------------------------------
        /**
         *<summary>
         *  デバイスイベントの取り込み処理<br>
         *</summary>
         */
        private void m_objInnerService_StatusUpdateEvent(
            object sender,
            StatusUpdateEventArgs e)
        {
            // Fresh index per status update, which links this event's FireEvent and EndEvent
            // records.
            long lIndex = GetCallIndex();

            try
            {
                // イベント発火ログ出力
                m_objHelper.FireEvent(
                    lIndex,
                    "StatusUpdateEvent",
                    e);


                //------------------------------
                // デバイスイベントフック
                //------------------------------
                if (this.TraceStatusUpdateEvent != null)
                {
                    // Delivered with the inner sender and arguments unchanged, so subscribers see
                    // the same StatusUpdateEventArgs object that FireEvent logged.
                    this.TraceStatusUpdateEvent(sender, e);
                }


                // イベント終了ログ出力
                m_objHelper.EndEvent(
                    lIndex,
                    "StatusUpdateEvent",
                    e);
            }
            catch (Exception objError)
            {
                // A throwing subscriber leaves a FireEvent record and an exception record with no
                // EndEvent, and the exception continues into the inner service.
                m_objHelper.ThrowException(
                    lIndex,
                    objError);
                throw objError;
            }

        }  // m_objInnerService_StatusUpdateEvent()

        /// <summary>
        /// Firmware comparison capability. The read follows the getter pattern except for what is
        /// logged.
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                // コール インデックス取得
                long lIndex = GetCallIndex();

                // The call log and the inner read share one try, as in the other getters, so
                // either failure is logged under this index.
                try
                {
                    // プロパティ取得ログ出力
                    m_objHelper.CallGetProperty(
                        lIndex,
                        "CapCompareFirmwareVersion");


                    //-------------------------------------
                    // オリジナルデバイスサービスのプロパティ取得(故障箇所特定)
                    //-------------------------------------
                    bool blnRetValue = m_objInnerService.CapCompareFirmwareVersion;

                    string strRetValue;
                    // Unlike the other bool getters, the value is logged as its ToString text
                    // ("True" or "False"), while the caller still receives the bool.
                    strRetValue = blnRetValue.ToString();
                    // The converted string exists only for this log call; the method returns
                    // blnRetValue below.
                    m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strRetValue);

                    return blnRetValue;
                }
                catch (Exception objError)
                {
                    // 例外ログ出力
                    m_objHelper.ThrowException(lIndex, objError);

                    // 例外通知
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Firmware update capability, handled like CapCompareFirmwareVersion, with the bool logged
        /// as text.
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                // コール インデックス取得
                long lIndex = GetCallIndex();

                try
                {
                    // プロパティ取得ログ出力
                    m_objHelper.CallGetProperty(
                        lIndex,
                        "CapUpdateFirmware");


                    //-------------------------------------
                    // オリジナルデバイスサービスのプロパティ取得(故障箇所特定)
                    //-------------------------------------
                    bool blnRetValue = m_objInnerService.CapUpdateFirmware;

                    // プロパティ復帰ログ出力
                    string strRetValue;
                    // Same conversion as in CapCompareFirmwareVersion: the text "True" or "False"
                    // goes to the log, and the bool is returned.
                    strRetValue = blnRetValue.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strRetValue);

                    return blnRetValue;
                }
                catch (Exception objError)
                {
                    // 例外ログ出力
                    m_objHelper.ThrowException(lIndex, objError);

                    // 例外通知
                    throw objError;
                }
            }
        }

        /// <summary>
        /// Finishes with CallEndMethod instead of ReturnFunction. The end record repeats the file
        /// name next to the CompareFirmwareResult, so the result can be read together with its
        /// input.
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // コール インデックス取得
            long lIndex = GetCallIndex();

            // The file name is logged before the inner comparison. This class does not open or
            // check the file.
            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex,
                    "CompareFirmwareVersion",
                    firmwareFileName);


                //------------------------------
                // ECR呼び出し(故障箇所特定)
                //------------------------------
                CompareFirmwareResult objRetValue
                    = m_objInnerService.CompareFirmwareVersion(firmwareFileName);


                // ECR終了ログ出力
                m_objHelper.CallEndMethod(
                    lIndex,
                    "CompareFirmwareVersion",
                    firmwareFileName,
                    objRetValue);

                // Returned after CallEndMethod, so a completed comparison always leaves both the
                // call record and the end record.
                return objRetValue;
            }
            catch (Exception objError)
            {
                // 例外ログ出力
                m_objHelper.ThrowException(lIndex, objError);

                // 例外通知
                throw objError;
            }
        }

        /// <summary>
        /// Also ends with CallEndMethod, passing the file name but no result, since the update
        /// returns nothing.
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
            // コール インデックス取得
            long lIndex = GetCallIndex();

            // If the inner update throws, CallEndMethod is skipped and only the call and exception
            // records remain under this index.
            try
            {
                // ECR呼び出しログ出力
                m_objHelper.CallMethod(
                    lIndex,
                    "UpdateFirmware",
                    firmwareFileName);


                //------------------------------
                // ECR呼び出し(故障箇所特定)
                //------------------------------
                m_objInnerService.UpdateFirmware(firmwareFileName);


                // ECR終了ログ出力
                m_objHelper.CallEndMethod(
                    lIndex,
                    "UpdateFirmware",
                    firmwareFileName);
            }
            catch (Exception objError)
            {
                // 例外ログ出力
                m_objHelper.ThrowException(lIndex, objError);

                // 例外通知
                throw objError;
            }
        }
    }
}
