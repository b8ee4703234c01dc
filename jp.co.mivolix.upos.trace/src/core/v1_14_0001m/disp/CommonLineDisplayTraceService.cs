/*
 * Wraps another LineDisplay service object and forwards each property, method and event it
 * overrides to that inner object, surrounding each forwarded call with calls to a
 * CommonTraceServiceHelper. A typical member takes a call index, reports the call and its
 * arguments to the helper, delegates to m_objInnerService, reports the result, and on any
 * exception reports it under the same index and rethrows it. Call indices come from one static
 * counter shared by all instances, and the counter only advances while the helper says it is in
 * trace mode. Open reads three trace settings from the configuration and starts the helper before
 * opening the inner service, and Close ends the helper after a successful inner Close. Events
 * raised by the inner service reach this object's subscribers through private relay handlers,
 * which are attached to the inner service only while at least one subscriber exists.
 */
using System;

using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.disp
{
    /// <summary>
    /// Abstract, so a subclass supplies the concrete wrapper. Nothing in this class assigns
    /// m_objInnerService or m_strDeviceName. A subclass therefore has to set the inner service
    /// before any overridden member runs, because every forwarding member dereferences it without a
    /// null check.
    /// </summary>
    public abstract class CommonLineDisplayTraceService : LineDisplay
    {
        /// <summary>
        /// This is the object every member delegates to. The relay handlers for DirectIOEvent and
        /// StatusUpdateEvent are attached to it, so replacing it while subscribers exist would
        /// leave those handlers on the old instance, and the later detach would target the new one.
        /// </summary>
        protected LineDisplay m_objInnerService;                //トレース対象となるサービスオブジェクト
        /// <summary>
        /// Created once per instance in the constructor and used by every member. Open configures
        /// it through InitializeDeviceInformation and StartTrace. Its IsTraceMode result decides
        /// whether a call gets a nonzero index.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;      //トレース用 Helper オブジェクト
        /// <summary>
        /// Set to DeviceType.LineDisplay by the constructor and handed to the helper in Open as the
        /// device category, ahead of the device name and logical name.
        /// </summary>
        protected String m_strDeviceCategory;                   //デバイス種類文字列
        /// <summary>
        /// Passed to InitializeDeviceInformation in Open. This class never assigns it, so it stays
        /// null unless a subclass sets it before Open runs.
        /// </summary>
        protected String m_strDeviceName;                       //デバイス名文字列

        /// <summary>
        /// Static, so it is shared by every instance of this class and its subclasses, and indices
        /// from several open displays interleave in one sequence. It starts at zero and is changed
        /// only inside GetCallIndexCount, under g_objCountLock.
        /// </summary>
        protected static long g_lCallIndex;                     //メソッドCall順序
        /// <summary>
        /// Guards g_lCallIndex. The increment followed by the read is not atomic on its own, so
        /// without this lock two threads could both see the same incremented value and receive the
        /// same index.
        /// </summary>
        protected static Object g_objCountLock;                 //callIndexLock

        /// <summary>
        /// The static constructor runs once, before the type is first used, so the lock object
        /// exists before any instance can reach GetCallIndexCount.
        /// </summary>
        static CommonLineDisplayTraceService()
        {
            g_objCountLock = new Object();
        }

        /*
     * コンストラクタ・デストラクタ
     */

        /**
     * コンストラクタ
     */
        public CommonLineDisplayTraceService()
        {
            // The helper is built here rather than in Open because GetCallIndex and every
            // forwarding member call it. Property reads made before Open therefore still find a
            // helper to query.
            m_objHelper = new CommonTraceServiceHelper();
            m_strDeviceCategory = DeviceType.LineDisplay;
        }

        /**
     * デストラクタ
     */
        ~CommonLineDisplayTraceService()
        {
            // The finalizer only drops the two references. It calls neither EndTrace on the helper
            // nor Close on the inner service.
            m_objInnerService = null;
            m_objHelper = null;
        }


        /*
     * Private, Static
     */

        /**
     * メソッドCallIndex取得
     */
        protected static long GetCallIndexCount()
        {
            // The increment and the read happen under one lock, so each caller returns the value
            // it produced itself. For example, with the counter at 41, two concurrent callers get
            // 42 and 43 in some order, never the same number twice.
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }


        /*
     * Protected
     */


        /**
     * メソッドCallIndex取得
     */
        protected long GetCallIndex()
        {
            // Zero is the index used whenever the helper is not in trace mode, and the shared
            // counter is left alone then. Traced calls therefore keep consecutive numbers: a
            // traced call, an untraced call and a traced call get 5, 0 and 6.
            long lCallIndex = 0;
            if (m_objHelper.IsTraceMode())
            {
                lCallIndex = GetCallIndexCount();
            }
            return lCallIndex;
        }

        /*
     * プロパティ Methods
     */
        public override DisplayBlink CapBlink
        {
            get
            {
                // Every forwarding member below has this shape. The index is taken before the try
                // block, so the start report, the end report and any exception report all carry
                // the same number. The inner value is read exactly once into a local, and that one
                // local is both reported and returned.
                long lIdxLog = GetCallIndex();
                try
                {
                    // CallGetProperty comes before the inner read. A read that throws still has a
                    // start report, and the ThrowException call in the catch can be matched to it
                    // by index.
                    m_objHelper.CallGetProperty(lIdxLog, "CapBlink");
                    DisplayBlink ret = m_objInnerService.CapBlink;
                    // The true argument marks that a value accompanies this report; setters and
                    // void methods pass false with null instead. This line is reached only when
                    // the inner read succeeded.
                    m_objHelper.ReturnFunction(lIdxLog, "CapBlink", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    // The catch takes any exception, including one thrown by the helper calls
                    // inside the try block. It hands the exception to the helper under the same
                    // index and rethrows that same exception object to the caller.
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapBitmap
        {
            get
            {
                // The value is not cached. Each read goes to the inner service and produces a
                // fresh pair of reports.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapBitmap");
                    bool ret = m_objInnerService.CapBitmap;
                    m_objHelper.ReturnFunction(lIdxLog, "CapBitmap", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapBlinkRate
        {
            get
            {
                // Reading two capabilities back to back gives two independent report pairs. With
                // tracing on, their indices are consecutive unless another thread or another
                // instance takes a number in between, since the counter is shared.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapBlinkRate");
                    bool ret = m_objInnerService.CapBlinkRate;
                    m_objHelper.ReturnFunction(lIdxLog, "CapBlinkRate", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapBrightness
        {
            get
            {
                // Whatever the inner service reports is returned unaltered. The wrapper never
                // substitutes a default, even when tracing is off.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapBrightness");
                    bool ret = m_objInnerService.CapBrightness;
                    m_objHelper.ReturnFunction(lIdxLog, "CapBrightness", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override CharacterSetCapability CapCharacterSet
        {
            get
            {
                // Enum results such as CharacterSetCapability go to the helper as the enum value
                // itself; any conversion to text is left to the helper.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapCharacterSet");
                    CharacterSetCapability ret = m_objInnerService.CapCharacterSet;
                    m_objHelper.ReturnFunction(lIdxLog, "CapCharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override DisplayCursors CapCursorType
        {
            get
            {
                // The DisplayCursors value is neither checked nor masked here, so combined or
                // unexpected values pass straight through to the caller.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapCursorType");
                    DisplayCursors ret = m_objInnerService.CapCursorType;
                    m_objHelper.ReturnFunction(lIdxLog, "CapCursorType", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapCustomGlyph
        {
            get
            {
                // If the inner service has not been assigned, the inner read throws
                // NullReferenceException after CallGetProperty has already been reported. The
                // catch reports and rethrows it like any other failure.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapCustomGlyph");
                    bool ret = m_objInnerService.CapCustomGlyph;
                    m_objHelper.ReturnFunction(lIdxLog, "CapCustomGlyph", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapDescriptors
        {
            get
            {
                // The end report is made before the return statement, so it is complete by the
                // time the caller receives the value.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapDescriptors");
                    bool ret = m_objInnerService.CapDescriptors;
                    m_objHelper.ReturnFunction(lIdxLog, "CapDescriptors", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapHMarquee
        {
            get
            {
                // Only a get accessor is overridden here. An override can only replace accessors
                // the base LineDisplay declares, so only properties that are writable in the base
                // get a forwarding setter below.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapHMarquee");
                    bool ret = m_objInnerService.CapHMarquee;
                    m_objHelper.ReturnFunction(lIdxLog, "CapHMarquee", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapICharWait
        {
            get
            {
                // Apart from the inner service, the only state this getter touches is the shared
                // index counter, and it touches that only in trace mode.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapICharWait");
                    bool ret = m_objInnerService.CapICharWait;
                    m_objHelper.ReturnFunction(lIdxLog, "CapICharWait", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapMapCharacterSet
        {
            get
            {
                // The capability is only reported and returned here. The MapCharacterSet setter
                // below does not consult it, so any refusal of that setter comes from the inner
                // service.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapMapCharacterSet");
                    bool ret = m_objInnerService.CapMapCharacterSet;
                    m_objHelper.ReturnFunction(lIdxLog, "CapMapCharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override DisplayReadBack CapReadBack
        {
            get
            {
                // The DisplayReadBack value from the inner service is passed along as is.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapReadBack");
                    DisplayReadBack ret = m_objInnerService.CapReadBack;
                    m_objHelper.ReturnFunction(lIdxLog, "CapReadBack", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override DisplayReverse CapReverse
        {
            get
            {
                // The rethrow runs only after ThrowException returns. If the helper itself threw
                // inside ThrowException, its exception would propagate instead of the original
                // one.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapReverse");
                    DisplayReverse ret = m_objInnerService.CapReverse;
                    m_objHelper.ReturnFunction(lIdxLog, "CapReverse", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapScreenMode
        {
            get
            {
                // Nothing here depends on this result: ScreenMode and ScreenModeList below are
                // forwarded whatever it returns.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapScreenMode");
                    bool ret = m_objInnerService.CapScreenMode;
                    m_objHelper.ReturnFunction(lIdxLog, "CapScreenMode", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapVMarquee
        {
            get
            {
                // This getter has the same structure as CapHMarquee, with its own name string, so
                // its reports are told apart only by that string.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapVMarquee");
                    bool ret = m_objInnerService.CapVMarquee;
                    m_objHelper.ReturnFunction(lIdxLog, "CapVMarquee", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int BlinkRate
        {
            get
            {
                // The getter and setter of BlinkRate each take their own index, so when a caller
                // reads the value and then writes it back, the two calls show up as separate
                // report pairs.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "BlinkRate");
                    int ret = m_objInnerService.BlinkRate;
                    m_objHelper.ReturnFunction(lIdxLog, "BlinkRate", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                // This is the setter shape. CallSetProperty reports the incoming value before the
                // inner assignment, so a rejected value still appears in the start report. The end
                // report passes false and null because a set has no result.
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIdxLog, "BlinkRate", value);
                    // There is no range check here. Validating the value, and throwing for a bad
                    // one, are left to the inner service.
                    m_objInnerService.BlinkRate = value;
                    m_objHelper.ReturnFunction(lIdxLog, "BlinkRate", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }


        public override int CharacterSet
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CharacterSet");
                    // The getter returns the inner service's current value rather than the last
                    // value set through this wrapper; the wrapper keeps no copy.
                    int ret = m_objInnerService.CharacterSet;
                    m_objHelper.ReturnFunction(lIdxLog, "CharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // If the inner assignment throws, ReturnFunction is skipped, and only the
                    // exception report follows the start report.
                    m_objHelper.CallSetProperty(lIdxLog, "CharacterSet", value);
                    m_objInnerService.CharacterSet = value;
                    m_objHelper.ReturnFunction(lIdxLog, "CharacterSet", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int[] CharacterSetList
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CharacterSetList");
                    // An array result is forwarded whether it is null, empty or filled. Neither
                    // the helper call nor the return checks it.
                    int[] ret = m_objInnerService.CharacterSetList;
                    m_objHelper.ReturnFunction(lIdxLog, "CharacterSetList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int Columns
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "Columns");
                    // Columns has no setter here, so the caller cannot change it through this
                    // wrapper.
                    int ret = m_objInnerService.Columns;
                    m_objHelper.ReturnFunction(lIdxLog, "Columns", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int CurrentWindow
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CurrentWindow");
                    // The wrapper keeps no local copy of the current window, so the inner service
                    // is the only holder of that value, both for reads and for writes.
                    int ret = m_objInnerService.CurrentWindow;
                    m_objHelper.ReturnFunction(lIdxLog, "CurrentWindow", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The window number is handed over without any bounds check against
                    // DeviceWindows. A number out of range fails only if the inner service rejects
                    // it.
                    m_objHelper.CallSetProperty(lIdxLog, "CurrentWindow", value);
                    m_objInnerService.CurrentWindow = value;
                    m_objHelper.ReturnFunction(lIdxLog, "CurrentWindow", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int CursorColumn
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CursorColumn");
                    // The cursor position is read from the inner service on each call rather than
                    // tracked by the wrapper.
                    int ret = m_objInnerService.CursorColumn;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorColumn", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The column goes to the inner service exactly as the caller gave it,
                    // including negative values or values at or beyond Columns.
                    m_objHelper.CallSetProperty(lIdxLog, "CursorColumn", value);
                    m_objInnerService.CursorColumn = value;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorColumn", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int CursorRow
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CursorRow");
                    int ret = m_objInnerService.CursorRow;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorRow", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // Row and column are separate properties, so moving the cursor takes two
                    // separately indexed calls, each with its own report pair.
                    m_objHelper.CallSetProperty(lIdxLog, "CursorRow", value);
                    m_objInnerService.CursorRow = value;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorRow", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override DisplayCursors CursorType
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CursorType");
                    DisplayCursors ret = m_objInnerService.CursorType;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorType", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // An enum setter value is reported with CallSetProperty before assignment,
                    // just as int values are.
                    m_objHelper.CallSetProperty(lIdxLog, "CursorType", value);
                    m_objInnerService.CursorType = value;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorType", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CursorUpdate
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CursorUpdate");
                    bool ret = m_objInnerService.CursorUpdate;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorUpdate", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The bool is reported and then assigned. If the helper throws in
                    // CallSetProperty, the inner property is never changed.
                    m_objHelper.CallSetProperty(lIdxLog, "CursorUpdate", value);
                    m_objInnerService.CursorUpdate = value;
                    m_objHelper.ReturnFunction(lIdxLog, "CursorUpdate", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override RangeOfCharacters[] CustomGlyphList
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CustomGlyphList");
                    // The RangeOfCharacters array is returned and reported without a null or
                    // length check.
                    RangeOfCharacters[] ret = m_objInnerService.CustomGlyphList;
                    m_objHelper.ReturnFunction(lIdxLog, "CustomGlyphList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int DeviceBrightness
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceBrightness");
                    // The brightness is read from the inner service on every access; no earlier
                    // value is reused.
                    int ret = m_objInnerService.DeviceBrightness;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceBrightness", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // As with the other setters, an exception from CallSetProperty stops the
                    // assignment from happening, and the catch still reports it and rethrows it.
                    m_objHelper.CallSetProperty(lIdxLog, "DeviceBrightness", value);
                    m_objInnerService.DeviceBrightness = value;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceBrightness", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int DeviceColumns
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceColumns");
                    // DeviceColumns, DeviceDescriptors, DeviceRows and DeviceWindows follow the
                    // getter shape and differ only in the name string and the property they read.
                    int ret = m_objInnerService.DeviceColumns;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceColumns", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int DeviceDescriptors
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceDescriptors");
                    // The descriptor count is reported and returned without checking it against
                    // any value passed to SetDescriptor.
                    int ret = m_objInnerService.DeviceDescriptors;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceDescriptors", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int DeviceRows
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceRows");
                    // A zero or negative count from the inner service is returned as is.
                    int ret = m_objInnerService.DeviceRows;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceRows", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int DeviceWindows
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceWindows");
                    // The window count is not compared with CurrentWindow here.
                    int ret = m_objInnerService.DeviceWindows;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceWindows", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int GlyphHeight
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "GlyphHeight");
                    // Glyph dimensions are forwarded without a check against the glyph byte arrays
                    // handed to DefineGlyph.
                    int ret = m_objInnerService.GlyphHeight;
                    m_objHelper.ReturnFunction(lIdxLog, "GlyphHeight", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int GlyphWidth
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "GlyphWidth");
                    int ret = m_objInnerService.GlyphWidth;
                    m_objHelper.ReturnFunction(lIdxLog, "GlyphWidth", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int InterCharacterWait
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "InterCharacterWait");
                    // The wait value comes straight from the inner service and is not converted.
                    int ret = m_objInnerService.InterCharacterWait;
                    m_objHelper.ReturnFunction(lIdxLog, "InterCharacterWait", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // A zero, negative or very large wait is forwarded unchanged; the wrapper
                    // imposes no limit.
                    m_objHelper.CallSetProperty(lIdxLog, "InterCharacterWait", value);
                    m_objInnerService.InterCharacterWait = value;
                    m_objHelper.ReturnFunction(lIdxLog, "InterCharacterWait", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool MapCharacterSet
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "MapCharacterSet");
                    // The getter reports the flag value the inner service currently holds.
                    bool ret = m_objInnerService.MapCharacterSet;
                    m_objHelper.ReturnFunction(lIdxLog, "MapCharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The flag is set on the inner service whatever CapMapCharacterSet returns, so
                    // a refusal, if any, surfaces as an exception from the inner service.
                    m_objHelper.CallSetProperty(lIdxLog, "MapCharacterSet", value);
                    m_objInnerService.MapCharacterSet = value;
                    m_objHelper.ReturnFunction(lIdxLog, "MapCharacterSet", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override DisplayMarqueeFormat MarqueeFormat
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "MarqueeFormat");
                    // Marquee settings are each forwarded separately. The wrapper does not bundle
                    // format, type and wait times into one call.
                    DisplayMarqueeFormat ret = m_objInnerService.MarqueeFormat;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeFormat", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The format is assigned before the other marquee settings if the caller sets
                    // it first. The wrapper enforces no order between them.
                    m_objHelper.CallSetProperty(lIdxLog, "MarqueeFormat", value);
                    m_objInnerService.MarqueeFormat = value;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeFormat", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int MarqueeRepeatWait
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "MarqueeRepeatWait");
                    // The repeat wait is reported and returned from the same local, so the report
                    // matches what the caller receives.
                    int ret = m_objInnerService.MarqueeRepeatWait;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeRepeatWait", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The value is passed through without a range check.
                    m_objHelper.CallSetProperty(lIdxLog, "MarqueeRepeatWait", value);
                    m_objInnerService.MarqueeRepeatWait = value;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeRepeatWait", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override DisplayMarqueeType MarqueeType
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "MarqueeType");
                    // The marquee type is read from the inner service each time.
                    DisplayMarqueeType ret = m_objInnerService.MarqueeType;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeType", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // Setting the type is forwarded like any other setter. Any start or stop
                    // effect this assignment has happens in the inner service, outside this
                    // wrapper.
                    m_objHelper.CallSetProperty(lIdxLog, "MarqueeType", value);
                    m_objInnerService.MarqueeType = value;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeType", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int MarqueeUnitWait
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "MarqueeUnitWait");
                    // The unit wait is reported and returned exactly as the inner service gives
                    // it.
                    int ret = m_objInnerService.MarqueeUnitWait;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeUnitWait", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // If the inner service rejects the wait, the exception is reported and
                    // rethrown after CallSetProperty has recorded the attempted value.
                    m_objHelper.CallSetProperty(lIdxLog, "MarqueeUnitWait", value);
                    m_objInnerService.MarqueeUnitWait = value;
                    m_objHelper.ReturnFunction(lIdxLog, "MarqueeUnitWait", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int MaximumX
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "MaximumX");
                    // MaximumX and MaximumY are read-only here and are forwarded without being
                    // checked against bitmap alignment arguments.
                    int ret = m_objInnerService.MaximumX;
                    m_objHelper.ReturnFunction(lIdxLog, "MaximumX", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int MaximumY
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "MaximumY");
                    // No relation between MaximumY and Rows is checked here.
                    int ret = m_objInnerService.MaximumY;
                    m_objHelper.ReturnFunction(lIdxLog, "MaximumY", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int Rows
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "Rows");
                    // Rows, like Columns, has no setter in this wrapper.
                    int ret = m_objInnerService.Rows;
                    m_objHelper.ReturnFunction(lIdxLog, "Rows", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override int ScreenMode
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "ScreenMode");
                    // The screen mode number is read from the inner service on each access.
                    int ret = m_objInnerService.ScreenMode;
                    m_objHelper.ReturnFunction(lIdxLog, "ScreenMode", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The mode number is not checked against ScreenModeList before it is passed
                    // on.
                    m_objHelper.CallSetProperty(lIdxLog, "ScreenMode", value);
                    m_objInnerService.ScreenMode = value;
                    m_objHelper.ReturnFunction(lIdxLog, "ScreenMode", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override DisplayScreenMode[] ScreenModeList
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "ScreenModeList");
                    // The DisplayScreenMode array is returned and reported as received, whether
                    // null, empty or filled.
                    DisplayScreenMode[] ret = m_objInnerService.ScreenModeList;
                    m_objHelper.ReturnFunction(lIdxLog, "ScreenModeList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapPowerReporting");
                    // The common POS properties from here down use the same getter shape as the
                    // display-specific ones above.
                    PowerReporting ret = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lIdxLog, "CapPowerReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapStatisticsReporting
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapStatisticsReporting");
                    // Like the other capability reads, this value does not gate the statistics
                    // methods below; they forward regardless.
                    bool ret = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lIdxLog, "CapStatisticsReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapUpdateStatistics
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapUpdateStatistics");
                    bool ret = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lIdxLog, "CapUpdateStatistics", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override string CheckHealthText
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CheckHealthText");
                    // A null string from the inner service is reported and returned as null.
                    String ret = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lIdxLog, "CheckHealthText", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool Claimed
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "Claimed");
                    // The wrapper keeps no claim state of its own. Claim and Release below only
                    // forward, so this value always comes from the inner service.
                    bool ret = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lIdxLog, "Claimed", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override string DeviceDescription
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceDescription");
                    // The description string is reported and returned from one local.
                    String ret = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool DeviceEnabled
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceEnabled");
                    // The enabled flag is read from the inner service rather than remembered from
                    // the setter.
                    bool ret = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceEnabled", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // Enabling and disabling are forwarded with the same report pair. A refusal
                    // from the inner service is reported and rethrown after the attempted value
                    // has been recorded.
                    m_objHelper.CallSetProperty(lIdxLog, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override string DeviceName
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "DeviceName");
                    // DeviceName is read from the inner service; it is unrelated to the
                    // m_strDeviceName field that Open hands to the helper.
                    String ret = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lIdxLog, "DeviceName", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool FreezeEvents
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "FreezeEvents");
                    // Reading the flag is forwarded like any other getter.
                    bool ret = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lIdxLog, "FreezeEvents", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // Any effect on event delivery happens inside the inner service. The relay
                    // handlers below see only the events the inner service actually raises.
                    m_objHelper.CallSetProperty(lIdxLog, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(lIdxLog, "FreezeEvents", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override PowerNotification PowerNotify
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "PowerNotify");
                    // The notification setting is read from the inner service each time.
                    PowerNotification ret = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lIdxLog, "PowerNotify", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
            set
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    // The PowerNotification value goes to the inner service unchanged, after being
                    // reported.
                    m_objHelper.CallSetProperty(lIdxLog, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(lIdxLog, "PowerNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override PowerState PowerState
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "PowerState");
                    // PowerState has no setter here; its value changes only on the inner side.
                    PowerState ret = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lIdxLog, "PowerState", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override String ServiceObjectDescription
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "ServiceObjectDescription");
                    // The description string is returned from the same local that was reported.
                    String ret = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lIdxLog, "ServiceObjectDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override Version ServiceObjectVersion
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "ServiceObjectVersion");
                    // The Version object is returned as the same reference that was handed to the
                    // helper.
                    Version ret = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lIdxLog, "ServiceObjectVersion", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override ControlState State
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "State");
                    // The control state comes from the inner service. The wrapper's own Open and
                    // Close do not track it separately.
                    ControlState ret = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lIdxLog, "State", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        /*
     * メソッド Methods
     */
        public override void SetBitmap(int bitmapNumber, String fileName,
            int alignmentX, int alignmentY)
        {
            // Method shape: the index is taken first, CallMethod reports the arguments, the inner
            // method runs, and ReturnFunction closes the call. Void methods pass false and null to
            // ReturnFunction.
            long lIdxLog = GetCallIndex();
            try
            {
                // Arguments are packed into an object array in declaration order, and the int
                // arguments are boxed there. This overload reports a four-element array.
                m_objHelper.CallMethod(lIdxLog, "SetBitmap",
                    new Object[] { bitmapNumber, fileName, alignmentX, alignmentY });
                m_objInnerService.SetBitmap(bitmapNumber, fileName,
                    alignmentX, alignmentY);
                m_objHelper.ReturnFunction(lIdxLog, "SetBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void SetBitmap(int bitmapNumber, String fileName,
            int width, int alignmentX, int alignmentY)
        {
            // This overload is reported under the same name as the four-argument SetBitmap; only
            // the five-element array with width in third place tells the two apart.
            long lIdxLog = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIdxLog, "SetBitmap",
                    new Object[] { bitmapNumber, fileName, width, alignmentX, alignmentY });
                m_objInnerService.SetBitmap(bitmapNumber, fileName,
                    width, alignmentX, alignmentY);
                m_objHelper.ReturnFunction(lIdxLog, "SetBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DisplayBitmap(String fileName, int alignmentX,
            int alignmentY)
        {
            // The file name and alignments are not checked here. A missing file or bad alignment
            // fails, if at all, in the inner service.
            long lIdxLog = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIdxLog, "DisplayBitmap",
                    new Object[] { fileName, alignmentX, alignmentY });
                m_objInnerService.DisplayBitmap(fileName, alignmentX, alignmentY);
                m_objHelper.ReturnFunction(lIdxLog, "DisplayBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DisplayBitmap(String fileName, int width,
            int alignmentX, int alignmentY)
        {
            // This overload shares the name DisplayBitmap with the three-argument one, and its
            // reported array puts width second.
            long lIdxLog = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIdxLog, "DisplayBitmap",
                    new Object[] { fileName, width, alignmentX, alignmentY });
                m_objInnerService.DisplayBitmap(fileName, width, alignmentX, alignmentY);
                m_objHelper.ReturnFunction(lIdxLog, "DisplayBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override int ReadCharacterAtCursor()
        {
            // Of the methods here, those that return a value pass true and the result to
            // ReturnFunction, as the getters do.
            long lIdxLog = GetCallIndex();
            try
            {
                // Methods without parameters pass null as their argument list, not an empty array.
                m_objHelper.CallMethod(lIdxLog, "ReadCharacterAtCursor", null);
                int iRet = m_objInnerService.ReadCharacterAtCursor();
                m_objHelper.ReturnFunction(lIdxLog, "ReadCharacterAtCursor", true, iRet);
                return iRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DefineGlyph(int glyphCode, byte[] glyph)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The glyph byte array is placed in the argument array as a reference, next to the
                // boxed glyph code.
                m_objHelper.CallMethod(lIdxLog, "DefineGlyph",
                    new Object[] { glyphCode, glyph });
                m_objInnerService.DefineGlyph(glyphCode, glyph);
                m_objHelper.ReturnFunction(lIdxLog, "DefineGlyph", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void RefreshWindow(int window)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The window number is reported and passed on without a bounds check.
                m_objHelper.CallMethod(lIdxLog, "RefreshWindow", new Object[] { window });
                m_objInnerService.RefreshWindow(window);
                m_objHelper.ReturnFunction(lIdxLog, "RefreshWindow", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DestroyWindow()
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // Like ReadCharacterAtCursor, a parameterless void method reports null arguments
                // and then false and null on return.
                m_objHelper.CallMethod(lIdxLog, "DestroyWindow", null);
                m_objInnerService.DestroyWindow();
                m_objHelper.ReturnFunction(lIdxLog, "DestroyWindow", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void CreateWindow(int viewportRow, int viewportColumn,
            int viewportHeight, int viewportWidth, int windowHeight, int windowWidth)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // All six sizes are reported in the same order as the parameters, viewport first
                // and window last, so a reader of the report can map positions back to names.
                m_objHelper.CallMethod(lIdxLog, "CreateWindow",
                    new Object[] { viewportRow, viewportColumn, viewportHeight,
                    viewportWidth, windowHeight, windowWidth });
                m_objInnerService.CreateWindow(viewportRow, viewportColumn, viewportHeight,
                    viewportWidth, windowHeight, windowWidth);
                m_objHelper.ReturnFunction(lIdxLog, "CreateWindow", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void SetDescriptor(int descriptor, DisplaySetDescriptor attribute)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The descriptor number and the DisplaySetDescriptor value are reported as a
                // two-element array.
                m_objHelper.CallMethod(lIdxLog, "SetDescriptor",
                    new Object[] { descriptor, attribute });
                m_objInnerService.SetDescriptor(descriptor, attribute);
                m_objHelper.ReturnFunction(lIdxLog, "SetDescriptor", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void ClearDescriptors()
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // ClearDescriptors carries no arguments, so only the call name and index identify
                // it in the report.
                m_objHelper.CallMethod(lIdxLog, "ClearDescriptors", null);
                m_objInnerService.ClearDescriptors();
                m_objHelper.ReturnFunction(lIdxLog, "ClearDescriptors", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void ScrollText(DisplayScrollText direction, int units)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The direction enum and the unit count are reported together. A zero or negative
                // count is passed on unchanged.
                m_objHelper.CallMethod(lIdxLog, "ScrollText",
                    new Object[] { direction, units });
                m_objInnerService.ScrollText(direction, units);
                m_objHelper.ReturnFunction(lIdxLog, "ScrollText", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DisplayTextAt(int row, int column, String data)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // Row, column and text are reported in that order. A null data string is forwarded
                // to the inner service without a check.
                m_objHelper.CallMethod(lIdxLog, "DisplayTextAt",
                    new Object[] { row, column, data });
                m_objInnerService.DisplayTextAt(row, column, data);
                m_objHelper.ReturnFunction(lIdxLog, "DisplayTextAt", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DisplayTextAt(int row, int column, String data, DisplayTextMode attribute)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // This overload adds the DisplayTextMode as a fourth reported element, under the
                // same name as the three-argument DisplayTextAt.
                m_objHelper.CallMethod(lIdxLog, "DisplayTextAt",
                    new Object[] { row, column, data, attribute });
                m_objInnerService.DisplayTextAt(row, column, data, attribute);
                m_objHelper.ReturnFunction(lIdxLog, "DisplayTextAt", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DisplayText(String data)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The text is wrapped in a one-element array, so a null string still yields an
                // array of length 1 rather than a null argument list.
                m_objHelper.CallMethod(lIdxLog, "DisplayText", new Object[] { data });
                m_objInnerService.DisplayText(data);
                m_objHelper.ReturnFunction(lIdxLog, "DisplayText", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void DisplayText(String data, DisplayTextMode attribute)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // This overload is reported as DisplayText with two elements: the text followed by
                // the mode.
                m_objHelper.CallMethod(lIdxLog, "DisplayText",
                    new Object[] { data, attribute });
                m_objInnerService.DisplayText(data, attribute);
                m_objHelper.ReturnFunction(lIdxLog, "DisplayText", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void ClearText()
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // Clearing is forwarded with no arguments, like the other parameterless methods.
                m_objHelper.CallMethod(lIdxLog, "ClearText", null);
                m_objInnerService.ClearText();
                m_objHelper.ReturnFunction(lIdxLog, "ClearText", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The value argument is an object and is reported as received, alongside the
                // category enum.
                m_objHelper.CallMethod(lIdxLog, "UpdateStatistics",
                    new Object[] { statistics, value });
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lIdxLog, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The Statistic array is placed as a single element of the argument array, so the
                // report holds one entry however many statistics it contains.
                m_objHelper.CallMethod(lIdxLog, "UpdateStatistics",
                    new Object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lIdxLog, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void UpdateStatistic(String name, Object value)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The statistic name and value are reported as a pair before the inner update.
                m_objHelper.CallMethod(lIdxLog, "UpdateStatistic",
                    new Object[] { name, value });
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lIdxLog, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override String RetrieveStatistic(String statistic)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The result string from the inner service is reported with true and then
                // returned; a null result is returned as null.
                m_objHelper.CallMethod(lIdxLog, "RetrieveStatistic",
                    new Object[] { statistic });
                String lRet = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lIdxLog, "RetrieveStatistic", true, lRet);
                return lRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override String RetrieveStatistics(String[] statistics)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The three RetrieveStatistics overloads share one report name. The argument list,
                // a string array, an enum or null, is what distinguishes them.
                m_objHelper.CallMethod(lIdxLog, "RetrieveStatistics",
                    new Object[] { statistics });
                String lRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIdxLog, "RetrieveStatistics", true, lRet);
                return lRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override String RetrieveStatistics(StatisticCategories statistics)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The category enum is reported as the single argument.
                m_objHelper.CallMethod(lIdxLog, "RetrieveStatistics",
                    new Object[] { statistics });
                String lRet = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lIdxLog, "RetrieveStatistics", true, lRet);
                return lRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override String RetrieveStatistics()
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // With no parameters the argument list is null, which separates this overload from
                // the two above in the reports.
                m_objHelper.CallMethod(lIdxLog, "RetrieveStatistics", null);
                String lRet = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lIdxLog, "RetrieveStatistics", true, lRet);
                return lRet;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void ResetStatistic(String statistic)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // Resetting a single statistic reports its name as the only argument.
                m_objHelper.CallMethod(lIdxLog, "ResetStatistic",
                    new Object[] { statistic });
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lIdxLog, "ResetStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void ResetStatistics(String[] statistics)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The name array is one element of the argument array, as with UpdateStatistics.
                m_objHelper.CallMethod(lIdxLog, "ResetStatistics",
                    new Object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIdxLog, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The category overload reports its enum as the single argument under the shared
                // ResetStatistics name.
                m_objHelper.CallMethod(lIdxLog, "ResetStatistics",
                    new Object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lIdxLog, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void ResetStatistics()
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The parameterless ResetStatistics reports a null argument list.
                m_objHelper.CallMethod(lIdxLog, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(lIdxLog, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void Release()
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // Release is only forwarded. The wrapper keeps no claim state, so Claimed reflects
                // whatever the inner service reports afterwards.
                m_objHelper.CallMethod(lIdxLog, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(lIdxLog, "Release", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override DirectIOData DirectIO(int command, int data, Object obj)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The command, data and object are reported as received. The DirectIOData result
                // goes back to the helper with true and is then returned to the caller.
                m_objHelper.CallMethod(lIdxLog, "DirectIO",
                    new Object[] { command, data, obj });
                DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lIdxLog, "DirectIO", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void Open()
        {
            //
            // ◆参照中のレジストリ参照処理が組み込まれていない場合、又は値を取得出来な
            // かった場合、Mivolix Advance Printing Trace のログ出力処理は無効とする。
            //

            //デバイストレース・トレース処理の開始
            String sLogFile = GetConfigurationProperty("mivolix.trace.file");
            // Each setting comes from GetConfigurationProperty under its own key. The log file
            // name is read first, then the size and the tracing flag.
            String sLogSize = GetConfigurationProperty("mivolix.trace.max.size");
            String sIsTrace = GetConfigurationProperty("mivolix.tracing");

            int iLogSize = 0;
            bool bIsTrace = false;
            // Tracing is considered only when all three settings are non-null. If any is missing,
            // iLogSize stays 0 and bIsTrace stays false.
            if ((sLogFile != null) && (sLogSize != null) && (sIsTrace != null))
            {
                try
                {
                    // The size setting is multiplied by 1024, so "512" becomes 524288. If this
                    // parse succeeds but the flag parse fails, iLogSize keeps the product while
                    // bIsTrace ends up false.
                    iLogSize = int.Parse(sLogSize) * 1024;
                    // bool.Parse accepts only True or False, in any letter case and with
                    // surrounding white space. Any other text throws and lands in the catch.
                    bIsTrace = bool.Parse(sIsTrace);
                }
                catch (Exception)
                {
                    // A malformed number or flag disables tracing instead of failing Open, and the
                    // exception itself is discarded.
                    bIsTrace = false;
                }
            }

            String sLogicalName = null;
            // LogicalName is read separately and may be null. It is passed to the helper without a
            // check, together with the category and the possibly null device name.
            sLogicalName = GetConfigurationProperty("LogicalName");

            //トレースパラメータ初期化
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, sLogicalName);

            //トレース処理開始
            m_objHelper.StartTrace(bIsTrace, sLogFile, iLogSize);

            // The index is taken only after StartTrace, so whether Open itself gets a nonzero
            // index depends on the trace mode the helper holds after that call. Exceptions thrown
            // by the configuration reads, InitializeDeviceInformation or StartTrace happen before
            // the try block and reach the caller without a ThrowException report.
            long lIdxLog = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIdxLog, "Open", null);
                // The inner Open runs only after the helper has been initialized and started, so
                // the inner service's own work during Open falls inside the reported call.
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lIdxLog, "Open", false, null);
            }
            catch (Exception e)
            {
                // On failure the helper first receives the exception report, then EndTrace is
                // called, and only then is the exception rethrown. The order keeps the failure
                // report ahead of ending the helper.
                m_objHelper.ThrowException(lIdxLog, e);
                //トレース処理停止
                m_objHelper.EndTrace();
                throw e;
            }
        }

        public override void Close()
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The start report is made before the inner Close, while the helper is still
                // running.
                m_objHelper.CallMethod(lIdxLog, "Close", null);
                m_objInnerService.Close();
                // EndTrace follows ReturnFunction, so the end report for Close is made before the
                // helper is ended. If the inner Close throws, EndTrace is skipped and only the
                // exception is reported.
                m_objHelper.ReturnFunction(lIdxLog, "Close", false, null);

                //デバイストレース・トレース処理停止
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void Claim(int timeout)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The timeout is reported and forwarded unchanged; any waiting happens inside the
                // inner Claim.
                m_objHelper.CallMethod(lIdxLog, "Claim", new Object[] { timeout });
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lIdxLog, "Claim", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override String CheckHealth(HealthCheckLevel level)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The health-check level is reported as the only argument, and the result string
                // is reported with true and returned.
                m_objHelper.CallMethod(lIdxLog, "CheckHealth", new Object[] { level });
                String ret = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lIdxLog, "CheckHealth", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        /*
     * イベント Events
     */
        //トレース用イベントハンドラセット
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// Subscribers are kept in the private TraceDirectIOEvent rather than on the inner service,
        /// so the wrapper handles each event before they do.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // The relay handler is attached to the inner service only when the first
                // subscriber arrives. Adding A and then B attaches it once.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += m_objInnerService_DirectIOEvent;
                }
                // Adding the same handler twice keeps two entries, and that handler then runs
                // twice per event.
                TraceDirectIOEvent += value;
            }
            remove
            {
                // Removal drops one matching entry. Removing a handler that was never added
                // changes nothing.
                TraceDirectIOEvent -= value;
                // When the last subscriber is removed the relay is detached. This keeps it
                // attached exactly while TraceDirectIOEvent is non-null.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= m_objInnerService_DirectIOEvent;
                }
            }
        }

        //イベント送出機能(子オブジェクトイベント⇒トレースオブジェクト送出)
        private void m_objInnerService_DirectIOEvent(Object sender, DirectIOEventArgs e)
        {
            // Each relayed event takes its own index, on whatever thread the inner service raises
            // it from.
            long lIdxLog = GetCallIndex();
            try
            {
                // FireEvent is reported before subscribers run and EndEvent after they return.
                // Calls that a subscriber makes back into this wrapper therefore fall between the
                // two reports, with higher indices.
                m_objHelper.FireEvent(lIdxLog, "DirectIOEvent", e);

                // The null check covers the case where the last subscriber was removed after the
                // inner service had already started invoking the relay.
                if (TraceDirectIOEvent != null)
                {
                    // The inner service's sender is passed through unchanged, so subscribers see
                    // the inner object, not this wrapper, as the sender.
                    TraceDirectIOEvent(sender, e);
                }
                m_objHelper.EndEvent(lIdxLog, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                // An exception from a subscriber skips EndEvent, is reported under the event's
                // index, and is rethrown into the inner service's raising code.
                m_objHelper.ThrowException(lIdxLog, ex);
                throw ex;
            }
        }

        //トレース用イベントハンドラセット
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// StatusUpdateEvent uses the same subscribe-on-first and detach-on-last scheme as
        /// DirectIOEvent, with its own private delegate and relay.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                // The relay is attached once, when the private delegate goes from empty to having
                // a subscriber.
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += m_objInnerService_StatusUpdateEvent;
                }
                // Duplicate additions stack here too, so the same handler added twice runs twice
                // per status update.
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                TraceStatusUpdateEvent -= value;
                // Once TraceStatusUpdateEvent is empty again, the relay is detached from the inner
                // service.
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= m_objInnerService_StatusUpdateEvent;
                }
            }
        }

        //イベント送出機能(子オブジェクトイベント⇒トレースオブジェクト送出)
        private void m_objInnerService_StatusUpdateEvent(Object sender, StatusUpdateEventArgs e)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The status event is reported before any subscriber runs, under an index taken
                // just for this event.
                m_objHelper.FireEvent(lIdxLog, "StatusUpdateEvent", e);

                if (TraceStatusUpdateEvent != null)
                {
                    // Subscribers receive the original sender and event args objects, not copies
                    // made by the wrapper.
                    TraceStatusUpdateEvent(sender, e);
                }
                // EndEvent is reached only if every subscriber returned normally.
                m_objHelper.EndEvent(lIdxLog, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                // A subscriber's exception is reported and then rethrown, so it propagates out of
                // the inner service's raise of StatusUpdateEvent.
                m_objHelper.ThrowException(lIdxLog, ex);
                throw ex;
            }
        }
        /*
     * プロパティ Methods
     */
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapCompareFirmwareVersion");
                    // Unlike the earlier capability getters, this one reports the value's text
                    // form, "True" or "False", to ReturnFunction, while returning the bool itself.
                    bool blRet = m_objInnerService .CapCompareFirmwareVersion;

                    String ret = blRet.ToString();
                    m_objHelper.ReturnFunction(lIdxLog, "CapCompareFirmwareVersion", true, ret);
                    return blRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        public override bool CapUpdateFirmware
        {
            get
            {
                long lIdxLog = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIdxLog, "CapUpdateFirmware");
                    // The text passed to the helper and the bool returned come from the same read,
                    // so they always agree.
                    bool blRet = m_objInnerService .CapUpdateFirmware;

                    String ret = blRet.ToString();
                    m_objHelper.ReturnFunction(lIdxLog, "CapUpdateFirmware", true, ret);
                    return blRet;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lIdxLog, e);
                    throw e;
                }
            }
        }

        /*
     * メソッド Methods
     */

        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                // The file name is reported before the inner comparison and is not checked for
                // null or existence here.
                m_objHelper.CallMethod(lIdxLog, "CompareFirmwareVersion", new Object[] { firmwareFileName });
                CompareFirmwareResult ret = m_objInnerService .CompareFirmwareVersion(firmwareFileName);
                // Completion is reported through CallEndMethod instead of ReturnFunction, with the
                // result appended after the argument, as in { firmwareFileName, ret }.
                m_objHelper.CallEndMethod(lIdxLog, "CompareFirmwareVersion", new Object[] { firmwareFileName, ret });
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }

        public override void UpdateFirmware(string firmwareFileName)
        {
            long lIdxLog = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIdxLog, "UpdateFirmware", new Object[] { firmwareFileName });
                // The update runs to completion inside the inner call before the end report is
                // made.
                m_objInnerService .UpdateFirmware(firmwareFileName);
                // The end report repeats the single argument, since there is no result to append.
                m_objHelper.CallEndMethod(lIdxLog, "UpdateFirmware", new Object[] { firmwareFileName });
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lIdxLog, e);
                throw e;
            }
        }
    }
}
