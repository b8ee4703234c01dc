/*
 * Wraps another PosPrinter service object and forwards every property, method and event to it,
 * reporting each step to a CommonTraceServiceHelper. Each member takes a call index from
 * GetCallIndex and announces the call to the helper. It then delegates to m_objInnerService and
 * reports the result. On any exception it reports the exception under the same index and rethrows
 * it. Open reads the trace settings from the service configuration, initialises the helper and
 * starts tracing before opening the inner service, and Close ends tracing after the inner Close
 * succeeds. Nothing in this class assigns a non-null m_objInnerService, so a derived class has to
 * set it before any member is used. Events are subscribed on the inner service only while at least
 * one outside handler is attached.
 */
using System;
using System.Drawing;

using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.pntr
{
    /// <summary>
    /// Abstract, so only derived classes are created; they supply the inner service and may set
    /// m_strDeviceName, both of which this class reads but never gives a value.
    /// </summary>
    public abstract class CommonPosPrinterTraceService : PosPrinter
    {
        // Inner device
        protected PosPrinter m_objInnerService = null;

        // Helper class
        protected CommonTraceServiceHelper m_objHelper = null;

        /// <summary>
        /// Set by the constructor and handed to InitializeDeviceInformation in Open as the category
        /// label for the trace.
        /// </summary>
        protected String m_strDeviceCategory;
        /// <summary>
        /// Not assigned in this class, so it is null unless a derived class sets it before Open,
        /// which passes it to the helper unchanged.
        /// </summary>
        protected String m_strDeviceName;

        // The call index of the method
        protected static long g_lCallIndex = 0;

        // For use in Lock()
        protected static object g_objCountLock = new object();

        /// <summary>
        /// An exclusive control of call index
        /// </summary>
        /// <returns>Call index</returns>
        protected static long GetCallIndexCount()
        {
            // The increment and the read happen under one lock, so two threads can never receive
            // the same number. With the counter starting at 0, the first call returns 1 and the
            // next 2. The counter and lock are static, so the numbering is shared by every
            // instance of every derived class in the process.
            long callIndex;
            lock (g_objCountLock)
            {
                // Incrementing before reading means 0 is never handed out, which leaves 0 free to
                // mean "not traced" in GetCallIndex.
                g_lCallIndex += 1;
                callIndex = g_lCallIndex;
            }
            // Returns the copy taken inside the lock; reading g_lCallIndex again here could pick
            // up another thread's later increment.
            return callIndex;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CommonPosPrinterTraceService()
        {
            // Created once per instance, so m_objHelper is non-null from construction on; every
            // member below dereferences it without a null check.
            m_objHelper = new CommonTraceServiceHelper();
            // Fixed category text; Open passes it to the helper together with the device name and
            // logical name.
            m_strDeviceCategory = "PosPrinter";
            return;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CommonPosPrinterTraceService()
        {
            // The finalizer only drops the two references; it does not call Close, EndTrace or
            // anything on the inner service.
            m_objInnerService = null;
            m_objHelper = null;
            return;
        }

        /// <summary>
        /// Gets the call index
        /// </summary>
        /// <returns>0:Not trace mode
        /// 1-:Trace mode</returns>
        protected long GetCallIndex()
        {
            // Stays 0 when trace mode is off, so the shared counter only advances for traced
            // calls. For example, three calls with tracing off return 0, 0, 0 and leave the
            // counter untouched, and the next traced call gets the old counter value plus 1.
            long callIndex = 0;
            // The helper is asked on every call, so the result follows the mode the helper is in
            // at that moment, for example after StartTrace in Open.
            if (m_objHelper.IsTraceMode())
            {
                callIndex = GetCallIndexCount();
            }
            return callIndex;
        }

        #region   Both of KIOSK and UPOS version prototype declaration
        #region   Supported by UPOS version only
        /// <summary>
        /// The CapCompareFirmwareVersion
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            // Shows the getter pattern shared by every traced property below: take an index,
            // announce the read, read the inner value once, report it, return it. An exception at
            // any step is reported under the same index and rethrown.
            get
            {
                // Taken before the try so the catch block can use the same number; it ties the
                // call, return and exception entries of this one access together.
                long callIndex = GetCallIndex();
                try
                {
                    // Announced before the inner read, so the trace shows the access even when the
                    // inner service then throws.
                    m_objHelper.CallGetProperty(callIndex, "CapCompareFirmwareVersion");
                    // Any exception here goes to the catch below, including a
                    // NullReferenceException when m_objInnerService has not been set.
                    bool ret = m_objInnerService.CapCompareFirmwareVersion;
                    // Turned into the text "True" or "False" before logging; the getters in this
                    // region do the same, while most getters further down pass the raw value.
                    string stateRet = ret.ToString();
                    // The boolean true marks a report that carries a value; setters and void
                    // methods pass false with null instead.
                    m_objHelper.ReturnFunction(callIndex, "CapCompareFirmwareVersion", true, stateRet);
                    return ret;
                }
                catch (Exception e)
                {
                    // Logged under the same index so the exception entry can be matched with the
                    // earlier call entry; ReturnFunction is skipped on this path.
                    m_objHelper.ThrowException(callIndex, e);
                    // Rethrows the caught object, so the caller still sees the failure with its
                    // original exception type.
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapConcurrentPageMode
        /// </summary>
        public override bool CapConcurrentPageMode
        {
            // Same sequence as CapCompareFirmwareVersion, with the bool again logged as text
            // before it is returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapConcurrentPageMode");
                    bool ret = m_objInnerService.CapConcurrentPageMode;
                    string stateRet = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "CapConcurrentPageMode", true, stateRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecPageMode
        /// </summary>
        public override bool CapRecPageMode
        {
            get
            {
                // Read once into ret, so the text given to ReturnFunction and the value returned
                // cannot disagree, even if the inner service would answer differently on a second
                // read.
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecPageMode");
                    bool ret = m_objInnerService.CapRecPageMode;
                    string stateRet = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "CapRecPageMode", true, stateRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpPageMode
        /// </summary>
        public override bool CapSlpPageMode
        {
            get
            {
                // Only a getter is overridden. When the inner getter fails, ReturnFunction never
                // runs, so the trace holds a call entry and an exception entry but no return
                // entry.
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpPageMode");
                    bool ret = m_objInnerService.CapSlpPageMode;
                    string stateRet = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "CapSlpPageMode", true, stateRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapUpdateFirmware
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                // Pairs with UpdateFirmware below. This getter does not stop UpdateFirmware from
                // being called when the value is false; it only reports the value and passes it
                // on.
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapUpdateFirmware");
                    bool ret = m_objInnerService.CapUpdateFirmware;
                    string stateRet = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "CapUpdateFirmware", true, stateRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The PageModeArea
        /// </summary>
        public override System.Drawing.Point PageModeArea
        {
            // The Point is handed to ReturnFunction as the value itself rather than as text,
            // unlike the bool and enum getters around it; the helper decides how it appears in the
            // trace.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PageModeArea");
                    System.Drawing.Point ret = m_objInnerService.PageModeArea;
                    m_objHelper.ReturnFunction(callIndex, "PageModeArea", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The PageModeDescriptor
        /// </summary>
        public override PageModeDescriptors PageModeDescriptor
        {
            get
            {
                // The enum is converted with ToString, which gives the member name, or the number
                // when the value matches no single name, before it is logged.
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PageModeDescriptor");
                    PageModeDescriptors ret = m_objInnerService.PageModeDescriptor;
                    string stateRet = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "PageModeDescriptor", true, stateRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The PageModeHorizontalPosition
        /// </summary>
        public override int PageModeHorizontalPosition
        {
            // The int is logged as its decimal text, for example 120 becomes "120"; the int itself
            // is what the caller receives.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PageModeHorizontalPosition");
                    int ret = m_objInnerService.PageModeHorizontalPosition;
                    string strinValue = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "PageModeHorizontalPosition", true, strinValue);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Setter pattern: announce the new value, assign it to the inner service, then report
            // completion with no value. Because the announcement comes first, a value the inner
            // service rejects still appears in the trace, followed by the exception entry.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    // In this region the value is logged as text; most setters further down pass
                    // the raw value instead.
                    m_objHelper.CallSetProperty(callIndex, "PageModeHorizontalPosition", value.ToString());
                    m_objInnerService.PageModeHorizontalPosition = value;
                    // No value to report after an assignment, hence false and null.
                    m_objHelper.ReturnFunction(callIndex, "PageModeHorizontalPosition", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The PageModePrintArea
        /// </summary>
        public override Rectangle PageModePrintArea
        {
            // The Rectangle is passed to ReturnFunction unconverted, like PageModeArea, while the
            // int and enum getters around it log text.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PageModePrintArea");
                    Rectangle ret = m_objInnerService.PageModePrintArea;
                    m_objHelper.ReturnFunction(callIndex, "PageModePrintArea", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // The setter hands the Rectangle itself to CallSetProperty, not its text, unlike the
            // other setters in this region.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "PageModePrintArea", value);
                    m_objInnerService.PageModePrintArea = value;
                    m_objHelper.ReturnFunction(callIndex, "PageModePrintArea", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The PageModePrintDirection
        /// </summary>
        public override PageModePrintDirection PageModePrintDirection
        {
            // The enum value is logged by name through ToString; the caller gets the enum value
            // read from the inner service.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PageModePrintDirection");
                    PageModePrintDirection ret = m_objInnerService.PageModePrintDirection;
                    string strinValue = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "PageModePrintDirection", true, strinValue);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // The value is logged as its enum name before the assignment, so a rejected direction
            // still shows up in the trace with the attempted value.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "PageModePrintDirection", value.ToString());
                    m_objInnerService.PageModePrintDirection = value;
                    m_objHelper.ReturnFunction(callIndex, "PageModePrintDirection", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The PageModeStation
        /// </summary>
        public override PrinterStation PageModeStation
        {
            // This getter and the one for ErrorStation further down read the same PrinterStation
            // type but log it differently: this one as text, that one as the raw value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PageModeStation");
                    PrinterStation ret = m_objInnerService.PageModeStation;
                    string stateRet = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "PageModeStation", true, stateRet);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // The station is forwarded as given; this wrapper does not check it against the
            // stations the inner service supports.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "PageModeStation", value.ToString());
                    m_objInnerService.PageModeStation = value;
                    m_objHelper.ReturnFunction(callIndex, "PageModeStation", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The PageModeVerticalPosition
        /// </summary>
        public override int PageModeVerticalPosition
        {
            // Same as PageModeHorizontalPosition: the int is read once, logged as decimal text and
            // returned unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PageModeVerticalPosition");
                    int ret = m_objInnerService.PageModeVerticalPosition;
                    string strinValue = ret.ToString();
                    m_objHelper.ReturnFunction(callIndex, "PageModeVerticalPosition", true, strinValue);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Each assignment takes its own call index when tracing is on, so a get followed by a
            // set appears as two numbered entries.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "PageModeVerticalPosition", value.ToString());
                    m_objInnerService.PageModeVerticalPosition = value;
                    m_objHelper.ReturnFunction(callIndex, "PageModeVerticalPosition", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The ClearPrintArea
        /// </summary>
        public override void ClearPrintArea()
        {
            // Method pattern for this region: CallMethod before the inner call and CallEndMethod
            // after it, instead of ReturnFunction. A null argument list is passed because the
            // method takes no parameters.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "ClearPrintArea", null);
                m_objInnerService.ClearPrintArea();
                // Runs only when the inner call returned normally; an exception goes straight to
                // the catch below.
                m_objHelper.CallEndMethod(callIndex, "ClearPrintArea", null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// The CompareFirmwareVersion
        /// </summary>
        /// <param name="firmwareFileName">firmwareFileName</param>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // The file name is logged before the call and again, together with the result, after
            // it, so the end entry is readable without looking back at the start entry.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "CompareFirmwareVersion", firmwareFileName);
                // The result enum from the inner service is returned to the caller unchanged.
                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                m_objHelper.CallEndMethod(callIndex, "CompareFirmwareVersion", firmwareFileName, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// The PageModePrint
        /// </summary>
        /// <param name="control">control</param>
        public override void PageModePrint(PageModePrintControl control)
        {
            // The control enum is logged as text both before and after the inner call; being an
            // enum, it cannot be null, so ToString cannot fail here.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "PageModePrint", control.ToString());
                m_objInnerService.PageModePrint(control);
                m_objHelper.CallEndMethod(callIndex, "PageModePrint", control.ToString());
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        /// <summary>
        /// The UpdateFirmware
        /// </summary>
        /// <param name="firmwareFileName">firmwareFileName</param>
        public override void UpdateFirmware(string firmwareFileName)
        {
            // The file name goes to the inner service unchanged; the wrapper neither checks
            // CapUpdateFirmware nor waits for anything beyond the inner call's return.
            long callIndex = GetCallIndex();
            try
            {
                // Logged before the inner call, so a firmware update that throws still leaves its
                // file name in the trace.
                m_objHelper.CallMethod(callIndex, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                m_objHelper.CallEndMethod(callIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   Supported by KIOSK version only
        /// <summary>
        /// The CapCharacterSet
        /// </summary>
        public override CharacterSetCapability CapCharacterSet
        {
            // Regions from here on pass return values to ReturnFunction as they are, without
            // ToString; this enum reaches the helper as a value, not text.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapCharacterSet");
                    CharacterSetCapability ret = m_objInnerService.CapCharacterSet;
                    m_objHelper.ReturnFunction(callIndex, "CapCharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapConcurrentJrnRec
        /// </summary>
        public override bool CapConcurrentJrnRec
        {
            // The bool goes to ReturnFunction as a raw value instead of "True"/"False"; compare
            // the UPOS-only getters above, which convert first.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapConcurrentJrnRec");
                    bool ret = m_objInnerService.CapConcurrentJrnRec;
                    m_objHelper.ReturnFunction(callIndex, "CapConcurrentJrnRec", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapConcurrentJrnSlp
        /// </summary>
        public override bool CapConcurrentJrnSlp
        {
            // No caching: every read goes to the inner service and takes a new call index when
            // tracing is on, so polling this in a loop advances the shared counter once per read.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapConcurrentJrnSlp");
                    bool ret = m_objInnerService.CapConcurrentJrnSlp;
                    m_objHelper.ReturnFunction(callIndex, "CapConcurrentJrnSlp", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapConcurrentRecSlp
        /// </summary>
        public override bool CapConcurrentRecSlp
        {
            // Like the other concurrency capability getters, it only reads and reports; nothing
            // here combines or checks these flags against each other.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapConcurrentRecSlp");
                    bool ret = m_objInnerService.CapConcurrentRecSlp;
                    m_objHelper.ReturnFunction(callIndex, "CapConcurrentRecSlp", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapCoverSensor
        /// </summary>
        public override bool CapCoverSensor
        {
            // If the inner getter throws, for example because the device is not open, the helper
            // records the exception under this read's index and the same exception reaches the
            // caller.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapCoverSensor");
                    bool ret = m_objInnerService.CapCoverSensor;
                    m_objHelper.ReturnFunction(callIndex, "CapCoverSensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapMapCharacterSet
        /// </summary>
        public override bool CapMapCharacterSet
        {
            // The literal "CapMapCharacterSet" is what the trace shows; it is separate from the
            // property identifier, so renaming one does not rename the other.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapMapCharacterSet");
                    bool ret = m_objInnerService.CapMapCharacterSet;
                    m_objHelper.ReturnFunction(callIndex, "CapMapCharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapTransaction
        /// </summary>
        public override bool CapTransaction
        {
            // Only a getter is overridden; the value comes from the inner service on each access.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapTransaction");
                    bool ret = m_objInnerService.CapTransaction;
                    m_objHelper.ReturnFunction(callIndex, "CapTransaction", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnPresent
        /// </summary>
        public override bool CapJrnPresent
        {
            // Pass-through like the other capability flags; the wrapper adds logging only and
            // never substitutes a default when the inner service fails.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnPresent");
                    bool ret = m_objInnerService.CapJrnPresent;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnPresent", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrn2Color
        /// </summary>
        public override bool CapJrn2Color
        {
            // The index is taken before the try; with tracing off it is 0, and the helper is still
            // called with that 0.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrn2Color");
                    bool ret = m_objInnerService.CapJrn2Color;
                    m_objHelper.ReturnFunction(callIndex, "CapJrn2Color", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnBold
        /// </summary>
        public override bool CapJrnBold
        {
            // Read once, logged as a boxed bool, returned unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnBold");
                    bool ret = m_objInnerService.CapJrnBold;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnBold", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnDHigh
        /// </summary>
        public override bool CapJrnDHigh
        {
            // Concurrent reads from several threads each get a distinct index through the lock in
            // GetCallIndexCount, so their entries stay distinguishable in the trace.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnDHigh");
                    bool ret = m_objInnerService.CapJrnDHigh;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnDHigh", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnDWide
        /// </summary>
        public override bool CapJrnDWide
        {
            // Same get sequence; an exception path logs and rethrows without a return entry.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnDWide");
                    bool ret = m_objInnerService.CapJrnDWide;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnDWide", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnDWideDHigh
        /// </summary>
        public override bool CapJrnDWideDHigh
        {
            // This read is independent of CapJrnDHigh and CapJrnDWide; the wrapper does not derive
            // this flag from them.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnDWideDHigh");
                    bool ret = m_objInnerService.CapJrnDWideDHigh;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnDWideDHigh", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnEmptySensor
        /// </summary>
        public override bool CapJrnEmptySensor
        {
            // Capability flag read straight from the inner service; the wrapper keeps no copy
            // between calls.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnEmptySensor");
                    bool ret = m_objInnerService.CapJrnEmptySensor;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnEmptySensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnItalic
        /// </summary>
        public override bool CapJrnItalic
        {
            // The name string passed to CallGetProperty and ReturnFunction is the same literal, so
            // both entries of one read carry matching labels.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnItalic");
                    bool ret = m_objInnerService.CapJrnItalic;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnItalic", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnNearEndSensor
        /// </summary>
        public override bool CapJrnNearEndSensor
        {
            // Read-only pass-through; the returned bool is the one logged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnNearEndSensor");
                    bool ret = m_objInnerService.CapJrnNearEndSensor;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnNearEndSensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnUnderline
        /// </summary>
        public override bool CapJrnUnderline
        {
            // Every getter in this block catches Exception, so any failure type from the inner
            // service is logged before it propagates.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnUnderline");
                    bool ret = m_objInnerService.CapJrnUnderline;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnUnderline", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnCartridgeSensor
        /// </summary>
        public override PrinterCartridgeSensors CapJrnCartridgeSensor
        {
            // The flags-style enum is handed to the helper as the value itself; any combination of
            // bits reaches the caller unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnCartridgeSensor");
                    PrinterCartridgeSensors ret = m_objInnerService.CapJrnCartridgeSensor;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnCartridgeSensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapJrnColor
        /// </summary>
        public override PrinterColors CapJrnColor
        {
            // Enum result passed to ReturnFunction unconverted, as with CapJrnCartridgeSensor
            // above.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapJrnColor");
                    PrinterColors ret = m_objInnerService.CapJrnColor;
                    m_objHelper.ReturnFunction(callIndex, "CapJrnColor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecPresent
        /// </summary>
        public override bool CapRecPresent
        {
            // Plain pass-through of a bool capability; if the inner service is unset, the
            // NullReferenceException is logged and rethrown like any other failure.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecPresent");
                    bool ret = m_objInnerService.CapRecPresent;
                    m_objHelper.ReturnFunction(callIndex, "CapRecPresent", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRec2Color
        /// </summary>
        public override bool CapRec2Color
        {
            // Same sequence as the other Rec capability getters: announce, read once, report,
            // return.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRec2Color");
                    bool ret = m_objInnerService.CapRec2Color;
                    m_objHelper.ReturnFunction(callIndex, "CapRec2Color", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecBarCode
        /// </summary>
        public override bool CapRecBarCode
        {
            // Each access is a separate traced call; two reads in a row produce two call indices
            // and four helper entries when no exception occurs.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecBarCode");
                    bool ret = m_objInnerService.CapRecBarCode;
                    m_objHelper.ReturnFunction(callIndex, "CapRecBarCode", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecBitmap
        /// </summary>
        public override bool CapRecBitmap
        {
            // The bool is boxed when handed to ReturnFunction; the caller still receives the plain
            // bool.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecBitmap");
                    bool ret = m_objInnerService.CapRecBitmap;
                    m_objHelper.ReturnFunction(callIndex, "CapRecBitmap", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecBold
        /// </summary>
        public override bool CapRecBold
        {
            // Read-only forwarding; the wrapper does not validate or clamp the inner answer.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecBold");
                    bool ret = m_objInnerService.CapRecBold;
                    m_objHelper.ReturnFunction(callIndex, "CapRecBold", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecDHigh
        /// </summary>
        public override bool CapRecDHigh
        {
            // Announce before read, so a hang or exception inside the inner getter still leaves
            // the access in the trace.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecDHigh");
                    bool ret = m_objInnerService.CapRecDHigh;
                    m_objHelper.ReturnFunction(callIndex, "CapRecDHigh", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecDWide
        /// </summary>
        public override bool CapRecDWide
        {
            // Same get sequence; nothing from a previous read is reused.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecDWide");
                    bool ret = m_objInnerService.CapRecDWide;
                    m_objHelper.ReturnFunction(callIndex, "CapRecDWide", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecDWideDHigh
        /// </summary>
        public override bool CapRecDWideDHigh
        {
            // Reported separately from CapRecDHigh and CapRecDWide; the wrapper does not combine
            // them.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecDWideDHigh");
                    bool ret = m_objInnerService.CapRecDWideDHigh;
                    m_objHelper.ReturnFunction(callIndex, "CapRecDWideDHigh", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecEmptySensor
        /// </summary>
        public override bool CapRecEmptySensor
        {
            // Capability bool forwarded as read; exceptions are logged under this read's index and
            // rethrown.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecEmptySensor");
                    bool ret = m_objInnerService.CapRecEmptySensor;
                    m_objHelper.ReturnFunction(callIndex, "CapRecEmptySensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecItalic
        /// </summary>
        public override bool CapRecItalic
        {
            // Same get sequence; the label literal must be kept in step by hand if the property is
            // renamed.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecItalic");
                    bool ret = m_objInnerService.CapRecItalic;
                    m_objHelper.ReturnFunction(callIndex, "CapRecItalic", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecLeft90
        /// </summary>
        public override bool CapRecLeft90
        {
            // Boxed bool to the helper, plain bool to the caller.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecLeft90");
                    bool ret = m_objInnerService.CapRecLeft90;
                    m_objHelper.ReturnFunction(callIndex, "CapRecLeft90", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecNearEndSensor
        /// </summary>
        public override bool CapRecNearEndSensor
        {
            // Like the other sensor capability getters, it reports whatever the inner service
            // answers with no extra interpretation.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecNearEndSensor");
                    bool ret = m_objInnerService.CapRecNearEndSensor;
                    m_objHelper.ReturnFunction(callIndex, "CapRecNearEndSensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecPaperCut
        /// </summary>
        public override bool CapRecPaperCut
        {
            // The wrapper does not consult this flag before CutPaper below; it only reports it
            // when asked.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecPaperCut");
                    bool ret = m_objInnerService.CapRecPaperCut;
                    m_objHelper.ReturnFunction(callIndex, "CapRecPaperCut", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecRight90
        /// </summary>
        public override bool CapRecRight90
        {
            // Same forwarding as CapRecLeft90; each is traced as its own call.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecRight90");
                    bool ret = m_objInnerService.CapRecRight90;
                    m_objHelper.ReturnFunction(callIndex, "CapRecRight90", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecRotate180
        /// </summary>
        public override bool CapRecRotate180
        {
            // Read once into ret so the logged and returned values match.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecRotate180");
                    bool ret = m_objInnerService.CapRecRotate180;
                    m_objHelper.ReturnFunction(callIndex, "CapRecRotate180", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecStamp
        /// </summary>
        public override bool CapRecStamp
        {
            // Plain capability pass-through with the usual call, return and exception entries.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecStamp");
                    bool ret = m_objInnerService.CapRecStamp;
                    m_objHelper.ReturnFunction(callIndex, "CapRecStamp", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecUnderline
        /// </summary>
        public override bool CapRecUnderline
        {
            // Same sequence as CapJrnUnderline, against the corresponding inner property.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecUnderline");
                    bool ret = m_objInnerService.CapRecUnderline;
                    m_objHelper.ReturnFunction(callIndex, "CapRecUnderline", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecCartridgeSensor
        /// </summary>
        public override PrinterCartridgeSensors CapRecCartridgeSensor
        {
            // Enum handed to the helper as a value; the caller receives the inner answer as is.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecCartridgeSensor");
                    PrinterCartridgeSensors ret = m_objInnerService.CapRecCartridgeSensor;
                    m_objHelper.ReturnFunction(callIndex, "CapRecCartridgeSensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecColor
        /// </summary>
        public override PrinterColors CapRecColor
        {
            // Enum result passed raw to ReturnFunction and returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecColor");
                    PrinterColors ret = m_objInnerService.CapRecColor;
                    m_objHelper.ReturnFunction(callIndex, "CapRecColor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapRecMarkFeed
        /// </summary>
        public override PrinterMarkFeeds CapRecMarkFeed
        {
            // The enum read here is of the same type that MarkFeed below accepts, but the wrapper
            // does not check one against the other.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapRecMarkFeed");
                    PrinterMarkFeeds ret = m_objInnerService.CapRecMarkFeed;
                    m_objHelper.ReturnFunction(callIndex, "CapRecMarkFeed", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpPresent
        /// </summary>
        public override bool CapSlpPresent
        {
            // Capability bool forwarded with the standard trace entries.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpPresent");
                    bool ret = m_objInnerService.CapSlpPresent;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpPresent", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpFullSlip
        /// </summary>
        public override bool CapSlpFullSlip
        {
            // Same get sequence; no result is cached between reads.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpFullSlip");
                    bool ret = m_objInnerService.CapSlpFullSlip;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpFullSlip", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlp2Color
        /// </summary>
        public override bool CapSlp2Color
        {
            // Read-only; the value comes from the inner service on every access.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlp2Color");
                    bool ret = m_objInnerService.CapSlp2Color;
                    m_objHelper.ReturnFunction(callIndex, "CapSlp2Color", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpBarCode
        /// </summary>
        public override bool CapSlpBarCode
        {
            // Boxed bool to ReturnFunction; exceptions are logged, then rethrown as the same
            // object.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpBarCode");
                    bool ret = m_objInnerService.CapSlpBarCode;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpBarCode", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpBitmap
        /// </summary>
        public override bool CapSlpBitmap
        {
            // Same sequence as CapRecBitmap, reading the Slp counterpart.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpBitmap");
                    bool ret = m_objInnerService.CapSlpBitmap;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpBitmap", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpBold
        /// </summary>
        public override bool CapSlpBold
        {
            // Forwarded as read; every read takes a fresh call index when tracing is on.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpBold");
                    bool ret = m_objInnerService.CapSlpBold;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpBold", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpDHigh
        /// </summary>
        public override bool CapSlpDHigh
        {
            // Capability flag; the wrapper adds nothing but the trace entries.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpDHigh");
                    bool ret = m_objInnerService.CapSlpDHigh;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpDHigh", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpDWide
        /// </summary>
        public override bool CapSlpDWide
        {
            // Same get sequence as the neighbouring size flags.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpDWide");
                    bool ret = m_objInnerService.CapSlpDWide;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpDWide", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpDWideDHigh
        /// </summary>
        public override bool CapSlpDWideDHigh
        {
            // Reported separately from CapSlpDHigh and CapSlpDWide; nothing here derives one from
            // the others.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpDWideDHigh");
                    bool ret = m_objInnerService.CapSlpDWideDHigh;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpDWideDHigh", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpEmptySensor
        /// </summary>
        public override bool CapSlpEmptySensor
        {
            // Sensor capability forwarded unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpEmptySensor");
                    bool ret = m_objInnerService.CapSlpEmptySensor;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpEmptySensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpItalic
        /// </summary>
        public override bool CapSlpItalic
        {
            // Same sequence as the Jrn and Rec italic getters, against the Slp property.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpItalic");
                    bool ret = m_objInnerService.CapSlpItalic;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpItalic", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpLeft90
        /// </summary>
        public override bool CapSlpLeft90
        {
            // Rotation capability read straight from the inner service.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpLeft90");
                    bool ret = m_objInnerService.CapSlpLeft90;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpLeft90", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpNearEndSensor
        /// </summary>
        public override bool CapSlpNearEndSensor
        {
            // Sensor capability bool passed through with call and return entries.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpNearEndSensor");
                    bool ret = m_objInnerService.CapSlpNearEndSensor;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpNearEndSensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpRight90
        /// </summary>
        public override bool CapSlpRight90
        {
            // Same forwarding as CapSlpLeft90.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpRight90");
                    bool ret = m_objInnerService.CapSlpRight90;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpRight90", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpRotate180
        /// </summary>
        public override bool CapSlpRotate180
        {
            // Read once, logged raw, returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpRotate180");
                    bool ret = m_objInnerService.CapSlpRotate180;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpRotate180", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpUnderline
        /// </summary>
        public override bool CapSlpUnderline
        {
            // Standard get sequence; an inner failure produces call and exception entries only.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpUnderline");
                    bool ret = m_objInnerService.CapSlpUnderline;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpUnderline", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpBothSidesPrint
        /// </summary>
        public override bool CapSlpBothSidesPrint
        {
            // The wrapper does not consult this before ChangePrintSide below; it only reports it.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpBothSidesPrint");
                    bool ret = m_objInnerService.CapSlpBothSidesPrint;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpBothSidesPrint", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpCartridgeSensor
        /// </summary>
        public override PrinterCartridgeSensors CapSlpCartridgeSensor
        {
            // Enum capability handed to the helper as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpCartridgeSensor");
                    PrinterCartridgeSensors ret = m_objInnerService.CapSlpCartridgeSensor;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpCartridgeSensor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CapSlpColor
        /// </summary>
        public override PrinterColors CapSlpColor
        {
            // Enum capability passed through unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapSlpColor");
                    PrinterColors ret = m_objInnerService.CapSlpColor;
                    m_objHelper.ReturnFunction(callIndex, "CapSlpColor", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The AsyncMode
        /// </summary>
        public override bool AsyncMode
        {
            // Writable property: the getter reports the current inner value as a raw bool.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "AsyncMode");
                    bool ret = m_objInnerService.AsyncMode;
                    m_objHelper.ReturnFunction(callIndex, "AsyncMode", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // The new value is announced raw, not as text, then assigned; the trace thus shows the
            // attempted value even if the inner service refuses it.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "AsyncMode", value);
                    m_objInnerService.AsyncMode = value;
                    // The completion entry is written only after the inner assignment returned
                    // without throwing.
                    m_objHelper.ReturnFunction(callIndex, "AsyncMode", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CartridgeNotify
        /// </summary>
        public override PrinterCartridgeNotify CartridgeNotify
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CartridgeNotify");
                    PrinterCartridgeNotify ret = m_objInnerService.CartridgeNotify;
                    m_objHelper.ReturnFunction(callIndex, "CartridgeNotify", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Assignment forwarded unchanged; the wrapper does not check the bits against
            // CapJrnCartridgeSensor or its Rec and Slp counterparts.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "CartridgeNotify", value);
                    m_objInnerService.CartridgeNotify = value;
                    m_objHelper.ReturnFunction(callIndex, "CartridgeNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CharacterSet
        /// </summary>
        public override int CharacterSet
        {
            // Int read once, handed to the helper as a boxed value, and returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CharacterSet");
                    int ret = m_objInnerService.CharacterSet;
                    m_objHelper.ReturnFunction(callIndex, "CharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // The new value is forwarded without checking it against CharacterSetList; any
            // rejection comes from the inner service and is logged before it is rethrown.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "CharacterSet", value);
                    m_objInnerService.CharacterSet = value;
                    m_objHelper.ReturnFunction(callIndex, "CharacterSet", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CharacterSetList
        /// </summary>
        public override int[] CharacterSetList
        {
            // The same array reference is given to the helper and returned to the caller; the
            // wrapper builds no array of its own.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CharacterSetList");
                    int[] ret = m_objInnerService.CharacterSetList;
                    m_objHelper.ReturnFunction(callIndex, "CharacterSetList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The CoverOpen
        /// </summary>
        public override bool CoverOpen
        {
            // Status bool forwarded from the inner service on each read.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CoverOpen");
                    bool ret = m_objInnerService.CoverOpen;
                    m_objHelper.ReturnFunction(callIndex, "CoverOpen", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The ErrorLevel
        /// </summary>
        public override PrinterErrorLevel ErrorLevel
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "ErrorLevel");
                    PrinterErrorLevel ret = m_objInnerService.ErrorLevel;
                    m_objHelper.ReturnFunction(callIndex, "ErrorLevel", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The ErrorStation
        /// </summary>
        public override PrinterStation ErrorStation
        {
            // Reported as the raw enum, whereas PageModeStation above logs the same type as text.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "ErrorStation");
                    PrinterStation ret = m_objInnerService.ErrorStation;
                    m_objHelper.ReturnFunction(callIndex, "ErrorStation", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The ErrorString
        /// </summary>
        public override string ErrorString
        {
            // A null string from the inner service is passed to the helper and returned as null;
            // the wrapper does not replace it.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "ErrorString");
                    string ret = m_objInnerService.ErrorString;
                    m_objHelper.ReturnFunction(callIndex, "ErrorString", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The FontTypefaceList
        /// </summary>
        public override string[] FontTypefaceList
        {
            // Array reference shared between the trace report and the caller, as with
            // CharacterSetList.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "FontTypefaceList");
                    string[] ret = m_objInnerService.FontTypefaceList;
                    m_objHelper.ReturnFunction(callIndex, "FontTypefaceList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The FlagWhenIdle
        /// </summary>
        public override bool FlagWhenIdle
        {
            // Getter forwards the bool read from the inner service.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "FlagWhenIdle");
                    bool ret = m_objInnerService.FlagWhenIdle;
                    m_objHelper.ReturnFunction(callIndex, "FlagWhenIdle", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Setter forwards the flag after announcing it; the completion entry appears only
            // after the inner assignment returned.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "FlagWhenIdle", value);
                    m_objInnerService.FlagWhenIdle = value;
                    m_objHelper.ReturnFunction(callIndex, "FlagWhenIdle", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The MapCharacterSet
        /// </summary>
        public override bool MapCharacterSet
        {
            // Bool read once and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "MapCharacterSet");
                    bool ret = m_objInnerService.MapCharacterSet;
                    m_objHelper.ReturnFunction(callIndex, "MapCharacterSet", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // The assignment goes to the inner service without consulting CapMapCharacterSet.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "MapCharacterSet", value);
                    m_objInnerService.MapCharacterSet = value;
                    m_objHelper.ReturnFunction(callIndex, "MapCharacterSet", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The MapMode
        /// </summary>
        public override MapMode MapMode
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "MapMode");
                    MapMode ret = m_objInnerService.MapMode;
                    m_objHelper.ReturnFunction(callIndex, "MapMode", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // New mode announced as a raw value, then assigned; a rejected mode appears in the
            // trace followed by its exception entry.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "MapMode", value);
                    m_objInnerService.MapMode = value;
                    m_objHelper.ReturnFunction(callIndex, "MapMode", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RotateSpecial
        /// </summary>
        public override Rotation RotateSpecial
        {
            // Enum read and returned unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RotateSpecial");
                    Rotation ret = m_objInnerService.RotateSpecial;
                    m_objHelper.ReturnFunction(callIndex, "RotateSpecial", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Assigned as given; the wrapper does not check it against the rotation lists.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "RotateSpecial", value);
                    m_objInnerService.RotateSpecial = value;
                    m_objHelper.ReturnFunction(callIndex, "RotateSpecial", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnLineChars
        /// </summary>
        public override int JrnLineChars
        {
            // Int read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnLineChars");
                    int ret = m_objInnerService.JrnLineChars;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineChars", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Forwarded without checking against JrnLineCharsList; the inner service decides
            // whether the value is allowed.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "JrnLineChars", value);
                    m_objInnerService.JrnLineChars = value;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineChars", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnLineCharsList
        /// </summary>
        public override int[] JrnLineCharsList
        {
            // Array reference passed to the helper and returned as read.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnLineCharsList");
                    int[] ret = m_objInnerService.JrnLineCharsList;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineCharsList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnLineHeight
        /// </summary>
        public override int JrnLineHeight
        {
            // Int getter with the standard trace entries.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnLineHeight");
                    int ret = m_objInnerService.JrnLineHeight;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineHeight", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Announce, assign, report; nothing about related properties is reread after the
            // change.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "JrnLineHeight", value);
                    m_objInnerService.JrnLineHeight = value;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineHeight", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnLineSpacing
        /// </summary>
        public override int JrnLineSpacing
        {
            // Int read once and returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnLineSpacing");
                    int ret = m_objInnerService.JrnLineSpacing;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineSpacing", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Value forwarded unchanged; a failure is logged under this assignment's index.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "JrnLineSpacing", value);
                    m_objInnerService.JrnLineSpacing = value;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineSpacing", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnLineWidth
        /// </summary>
        public override int JrnLineWidth
        {
            // Only a getter is overridden for this width value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnLineWidth");
                    int ret = m_objInnerService.JrnLineWidth;
                    m_objHelper.ReturnFunction(callIndex, "JrnLineWidth", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnLetterQuality
        /// </summary>
        public override bool JrnLetterQuality
        {
            // Bool read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnLetterQuality");
                    bool ret = m_objInnerService.JrnLetterQuality;
                    m_objHelper.ReturnFunction(callIndex, "JrnLetterQuality", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Setter with the standard announce, assign and report sequence.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "JrnLetterQuality", value);
                    m_objInnerService.JrnLetterQuality = value;
                    m_objHelper.ReturnFunction(callIndex, "JrnLetterQuality", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnEmpty
        /// </summary>
        public override bool JrnEmpty
        {
            // Status bool read fresh from the inner service on each access.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnEmpty");
                    bool ret = m_objInnerService.JrnEmpty;
                    m_objHelper.ReturnFunction(callIndex, "JrnEmpty", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnNearEnd
        /// </summary>
        public override bool JrnNearEnd
        {
            // Status bool forwarded; no cached value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnNearEnd");
                    bool ret = m_objInnerService.JrnNearEnd;
                    m_objHelper.ReturnFunction(callIndex, "JrnNearEnd", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnCartridgeState
        /// </summary>
        public override PrinterCartridgeStates JrnCartridgeState
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnCartridgeState");
                    PrinterCartridgeStates ret = m_objInnerService.JrnCartridgeState;
                    m_objHelper.ReturnFunction(callIndex, "JrnCartridgeState", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The JrnCurrentCartridge
        /// </summary>
        public override PrinterColors JrnCurrentCartridge
        {
            // Enum getter with the standard sequence.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "JrnCurrentCartridge");
                    PrinterColors ret = m_objInnerService.JrnCurrentCartridge;
                    m_objHelper.ReturnFunction(callIndex, "JrnCurrentCartridge", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // The chosen cartridge is forwarded without checking CapJrnColor.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "JrnCurrentCartridge", value);
                    m_objInnerService.JrnCurrentCartridge = value;
                    m_objHelper.ReturnFunction(callIndex, "JrnCurrentCartridge", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecLineChars
        /// </summary>
        public override int RecLineChars
        {
            // Int read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecLineChars");
                    int ret = m_objInnerService.RecLineChars;
                    m_objHelper.ReturnFunction(callIndex, "RecLineChars", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Forwarded without checking RecLineCharsList; rejection, if any, comes from the inner
            // service.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "RecLineChars", value);
                    m_objInnerService.RecLineChars = value;
                    m_objHelper.ReturnFunction(callIndex, "RecLineChars", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecLineCharsList
        /// </summary>
        public override int[] RecLineCharsList
        {
            // The array from the inner service goes both to the trace and to the caller.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecLineCharsList");
                    int[] ret = m_objInnerService.RecLineCharsList;
                    m_objHelper.ReturnFunction(callIndex, "RecLineCharsList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecLineHeight
        /// </summary>
        public override int RecLineHeight
        {
            // Int getter with the standard sequence.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecLineHeight");
                    int ret = m_objInnerService.RecLineHeight;
                    m_objHelper.ReturnFunction(callIndex, "RecLineHeight", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Announce, assign, report, as for the Jrn counterpart.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "RecLineHeight", value);
                    m_objInnerService.RecLineHeight = value;
                    m_objHelper.ReturnFunction(callIndex, "RecLineHeight", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecLineSpacing
        /// </summary>
        public override int RecLineSpacing
        {
            // Int read once and returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecLineSpacing");
                    int ret = m_objInnerService.RecLineSpacing;
                    m_objHelper.ReturnFunction(callIndex, "RecLineSpacing", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Value forwarded unchanged; on failure the exception entry shares this assignment's
            // index.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "RecLineSpacing", value);
                    m_objInnerService.RecLineSpacing = value;
                    m_objHelper.ReturnFunction(callIndex, "RecLineSpacing", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecLineWidth
        /// </summary>
        public override int RecLineWidth
        {
            // Read-only width value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecLineWidth");
                    int ret = m_objInnerService.RecLineWidth;
                    m_objHelper.ReturnFunction(callIndex, "RecLineWidth", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecLetterQuality
        /// </summary>
        public override bool RecLetterQuality
        {
            // Bool read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecLetterQuality");
                    bool ret = m_objInnerService.RecLetterQuality;
                    m_objHelper.ReturnFunction(callIndex, "RecLetterQuality", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Setter with the standard sequence.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "RecLetterQuality", value);
                    m_objInnerService.RecLetterQuality = value;
                    m_objHelper.ReturnFunction(callIndex, "RecLetterQuality", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecEmpty
        /// </summary>
        public override bool RecEmpty
        {
            // Status bool read fresh on each access.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecEmpty");
                    bool ret = m_objInnerService.RecEmpty;
                    m_objHelper.ReturnFunction(callIndex, "RecEmpty", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecNearEnd
        /// </summary>
        public override bool RecNearEnd
        {
            // Status bool forwarded with no caching.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecNearEnd");
                    bool ret = m_objInnerService.RecNearEnd;
                    m_objHelper.ReturnFunction(callIndex, "RecNearEnd", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecSidewaysMaxLines
        /// </summary>
        public override int RecSidewaysMaxLines
        {
            // Read-only int pass-through.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecSidewaysMaxLines");
                    int ret = m_objInnerService.RecSidewaysMaxLines;
                    m_objHelper.ReturnFunction(callIndex, "RecSidewaysMaxLines", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecSidewaysMaxChars
        /// </summary>
        public override int RecSidewaysMaxChars
        {
            // Read-only int pass-through; separate call from RecSidewaysMaxLines.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecSidewaysMaxChars");
                    int ret = m_objInnerService.RecSidewaysMaxChars;
                    m_objHelper.ReturnFunction(callIndex, "RecSidewaysMaxChars", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecLinesToPaperCut
        /// </summary>
        public override int RecLinesToPaperCut
        {
            // Read-only int; the wrapper does not use it when forwarding CutPaper.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecLinesToPaperCut");
                    int ret = m_objInnerService.RecLinesToPaperCut;
                    m_objHelper.ReturnFunction(callIndex, "RecLinesToPaperCut", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecBarCodeRotationList
        /// </summary>
        public override Rotation[] RecBarCodeRotationList
        {
            // Array of rotations passed by reference to the helper and returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecBarCodeRotationList");
                    Rotation[] ret = m_objInnerService.RecBarCodeRotationList;
                    m_objHelper.ReturnFunction(callIndex, "RecBarCodeRotationList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecBitmapRotationList
        /// </summary>
        public override Rotation[] RecBitmapRotationList
        {
            // Same as RecBarCodeRotationList for the bitmap list.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecBitmapRotationList");
                    Rotation[] ret = m_objInnerService.RecBitmapRotationList;
                    m_objHelper.ReturnFunction(callIndex, "RecBitmapRotationList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecCartridgeState
        /// </summary>
        public override PrinterCartridgeStates RecCartridgeState
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecCartridgeState");
                    PrinterCartridgeStates ret = m_objInnerService.RecCartridgeState;
                    m_objHelper.ReturnFunction(callIndex, "RecCartridgeState", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The RecCurrentCartridge
        /// </summary>
        public override PrinterColors RecCurrentCartridge
        {
            // Enum getter with the standard sequence.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "RecCurrentCartridge");
                    PrinterColors ret = m_objInnerService.RecCurrentCartridge;
                    m_objHelper.ReturnFunction(callIndex, "RecCurrentCartridge", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Forwarded without checking CapRecColor.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "RecCurrentCartridge", value);
                    m_objInnerService.RecCurrentCartridge = value;
                    m_objHelper.ReturnFunction(callIndex, "RecCurrentCartridge", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpLineChars
        /// </summary>
        public override int SlpLineChars
        {
            // Int read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpLineChars");
                    int ret = m_objInnerService.SlpLineChars;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineChars", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Forwarded without checking SlpLineCharsList.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "SlpLineChars", value);
                    m_objInnerService.SlpLineChars = value;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineChars", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpLineCharsList
        /// </summary>
        public override int[] SlpLineCharsList
        {
            // Array reference shared by the trace and the caller.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpLineCharsList");
                    int[] ret = m_objInnerService.SlpLineCharsList;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineCharsList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpLineHeight
        /// </summary>
        public override int SlpLineHeight
        {
            // Int getter with the standard sequence.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpLineHeight");
                    int ret = m_objInnerService.SlpLineHeight;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineHeight", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Announce, assign, report.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "SlpLineHeight", value);
                    m_objInnerService.SlpLineHeight = value;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineHeight", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpLineSpacing
        /// </summary>
        public override int SlpLineSpacing
        {
            // Int read once and returned.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpLineSpacing");
                    int ret = m_objInnerService.SlpLineSpacing;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineSpacing", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Value forwarded unchanged.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "SlpLineSpacing", value);
                    m_objInnerService.SlpLineSpacing = value;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineSpacing", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpLineWidth
        /// </summary>
        public override int SlpLineWidth
        {
            // Read-only width value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpLineWidth");
                    int ret = m_objInnerService.SlpLineWidth;
                    m_objHelper.ReturnFunction(callIndex, "SlpLineWidth", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpLetterQuality
        /// </summary>
        public override bool SlpLetterQuality
        {
            // Bool read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpLetterQuality");
                    bool ret = m_objInnerService.SlpLetterQuality;
                    m_objHelper.ReturnFunction(callIndex, "SlpLetterQuality", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Setter with the standard sequence.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "SlpLetterQuality", value);
                    m_objInnerService.SlpLetterQuality = value;
                    m_objHelper.ReturnFunction(callIndex, "SlpLetterQuality", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpEmpty
        /// </summary>
        public override bool SlpEmpty
        {
            // Status bool read fresh on each access.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpEmpty");
                    bool ret = m_objInnerService.SlpEmpty;
                    m_objHelper.ReturnFunction(callIndex, "SlpEmpty", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpNearEnd
        /// </summary>
        public override bool SlpNearEnd
        {
            // Status bool forwarded.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpNearEnd");
                    bool ret = m_objInnerService.SlpNearEnd;
                    m_objHelper.ReturnFunction(callIndex, "SlpNearEnd", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpSidewaysMaxLines
        /// </summary>
        public override int SlpSidewaysMaxLines
        {
            // Read-only int pass-through.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpSidewaysMaxLines");
                    int ret = m_objInnerService.SlpSidewaysMaxLines;
                    m_objHelper.ReturnFunction(callIndex, "SlpSidewaysMaxLines", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpSidewaysMaxChars
        /// </summary>
        public override int SlpSidewaysMaxChars
        {
            // Read-only int pass-through.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpSidewaysMaxChars");
                    int ret = m_objInnerService.SlpSidewaysMaxChars;
                    m_objHelper.ReturnFunction(callIndex, "SlpSidewaysMaxChars", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpMaxLines
        /// </summary>
        public override int SlpMaxLines
        {
            // Read-only int pass-through.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpMaxLines");
                    int ret = m_objInnerService.SlpMaxLines;
                    m_objHelper.ReturnFunction(callIndex, "SlpMaxLines", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpLinesNearEndToEnd
        /// </summary>
        public override int SlpLinesNearEndToEnd
        {
            // Read-only int pass-through.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpLinesNearEndToEnd");
                    int ret = m_objInnerService.SlpLinesNearEndToEnd;
                    m_objHelper.ReturnFunction(callIndex, "SlpLinesNearEndToEnd", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpBarCodeRotationList
        /// </summary>
        public override Rotation[] SlpBarCodeRotationList
        {
            // Array of rotations shared by the trace and the caller.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpBarCodeRotationList");
                    Rotation[] ret = m_objInnerService.SlpBarCodeRotationList;
                    m_objHelper.ReturnFunction(callIndex, "SlpBarCodeRotationList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpBitmapRotationList
        /// </summary>
        public override Rotation[] SlpBitmapRotationList
        {
            // Same as SlpBarCodeRotationList for bitmaps.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpBitmapRotationList");
                    Rotation[] ret = m_objInnerService.SlpBitmapRotationList;
                    m_objHelper.ReturnFunction(callIndex, "SlpBitmapRotationList", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpPrintSide
        /// </summary>
        public override PrinterSide SlpPrintSide
        {
            // Read-only here; changing the side goes through ChangePrintSide, which is traced
            // separately.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpPrintSide");
                    PrinterSide ret = m_objInnerService.SlpPrintSide;
                    m_objHelper.ReturnFunction(callIndex, "SlpPrintSide", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpCartridgeState
        /// </summary>
        public override PrinterCartridgeStates SlpCartridgeState
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpCartridgeState");
                    PrinterCartridgeStates ret = m_objInnerService.SlpCartridgeState;
                    m_objHelper.ReturnFunction(callIndex, "SlpCartridgeState", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The SlpCurrentCartridge
        /// </summary>
        public override PrinterColors SlpCurrentCartridge
        {
            // Enum getter with the standard sequence.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "SlpCurrentCartridge");
                    PrinterColors ret = m_objInnerService.SlpCurrentCartridge;
                    m_objHelper.ReturnFunction(callIndex, "SlpCurrentCartridge", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Forwarded without checking CapSlpColor.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "SlpCurrentCartridge", value);
                    m_objInnerService.SlpCurrentCartridge = value;
                    m_objHelper.ReturnFunction(callIndex, "SlpCurrentCartridge", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// The OutputId
        /// </summary>
        public override int OutputId
        {
            // Read-only int; each read gets its own index, so values read after different
            // asynchronous calls can be told apart in the trace.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "OutputId");
                    int ret = m_objInnerService.OutputId;
                    m_objHelper.ReturnFunction(callIndex, "OutputId", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (CapPowerReporting)
        /// <summary>
        /// The CapPowerReporting
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapPowerReporting");
                    PowerReporting ret = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(callIndex, "CapPowerReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (CapStatisticsReporting)
        /// <summary>
        /// The CapStatisticsReporting
        /// </summary>
        public override bool CapStatisticsReporting
        {
            // Bool read and reported raw; the statistics methods below do not consult it.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapStatisticsReporting");
                    bool ret = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(callIndex, "CapStatisticsReporting", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (CapUpdateStatistics)
        /// <summary>
        /// The CapUpdateStatistics
        /// </summary>
        public override bool CapUpdateStatistics
        {
            // Bool capability forwarded with the standard entries.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CapUpdateStatistics");
                    bool ret = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(callIndex, "CapUpdateStatistics", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (CheckHealthText)
        /// <summary>
        /// The CheckHealthText
        /// </summary>
        public override string CheckHealthText
        {
            // Returns whatever text the inner service holds, including null.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "CheckHealthText");
                    string ret = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(callIndex, "CheckHealthText", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (Claimed)
        /// <summary>
        /// The Claimed
        /// </summary>
        public override bool Claimed
        {
            // Status bool read fresh on each access, so it reflects Claim and Release calls made
            // through this wrapper or otherwise.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "Claimed");
                    bool ret = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(callIndex, "Claimed", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (DeviceDescription)
        /// <summary>
        /// The DeviceDescription
        /// </summary>
        public override string DeviceDescription
        {
            // String pass-through; null is passed on unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "DeviceDescription");
                    string ret = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(callIndex, "DeviceDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (DeviceEnabled)
        /// <summary>
        /// The DeviceEnabled
        /// </summary>
        public override bool DeviceEnabled
        {
            // Bool read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "DeviceEnabled");
                    bool ret = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(callIndex, "DeviceEnabled", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Enabling or disabling is announced with the raw value first, so a failed enable
            // still shows the attempt in the trace.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(callIndex, "DeviceEnabled", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (DeviceName)
        /// <summary>
        /// The DeviceName
        /// </summary>
        public override string DeviceName
        {
            // Reads the inner service's name, not m_strDeviceName, which is only given to the
            // helper in Open.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "DeviceName");
                    string ret = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(callIndex, "DeviceName", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (FreezeEvents)
        /// <summary>
        /// The FreezeEvents
        /// </summary>
        public override bool FreezeEvents
        {
            // Bool read and reported raw.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "FreezeEvents");
                    bool ret = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(callIndex, "FreezeEvents", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Forwarded to the inner service; the wrapper's own event forwarding below does not
            // look at this flag.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(callIndex, "FreezeEvents", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (PowerNotify)
        /// <summary>
        /// The PowerNotify
        /// </summary>
        public override PowerNotification PowerNotify
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PowerNotify");
                    PowerNotification ret = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(callIndex, "PowerNotify", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
            // Setter with the standard announce, assign and report sequence.
            set
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(callIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(callIndex, "PowerNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (PowerState)
        /// <summary>
        /// The PowerState
        /// </summary>
        public override PowerState PowerState
        {
            // Enum read and reported as a value.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "PowerState");
                    PowerState ret = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(callIndex, "PowerState", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (ServiceObjectDescription)
        /// <summary>
        /// The ServiceObjectDescription
        /// </summary>
        public override string ServiceObjectDescription
        {
            // String pass-through; null is passed on unchanged.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "ServiceObjectDescription");
                    string ret = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(callIndex, "ServiceObjectDescription", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (ServiceObjectVersion)
        /// <summary>
        /// The ServiceObjectVersion
        /// </summary>
        public override Version ServiceObjectVersion
        {
            // The Version object is passed to ReturnFunction and returned as the same reference.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "ServiceObjectVersion");
                    Version ret = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(callIndex, "ServiceObjectVersion", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (State)
        /// <summary>
        /// The State
        /// </summary>
        public override ControlState State
        {
            // Enum read once; the trace records the state at the moment of this read only.
            get
            {
                long callIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(callIndex, "State");
                    ControlState ret = m_objInnerService.State;
                    m_objHelper.ReturnFunction(callIndex, "State", true, ret);
                    return ret;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(callIndex, e);
                    throw e;
                }
            }
        }
        #endregion
        #region   commen (ValidateData)
        /// <summary>
        /// The ValidateData
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="data">data</param>
        public override void ValidateData(PrinterStation station, String data)
        {
            // Void method pattern used from here on: CallMethod with the arguments, the inner
            // call, then ReturnFunction with false and null.
            long callIndex = GetCallIndex();
            try
            {
                // Station and data are given to the helper as separate arguments in call order;
                // data may be null and is passed on as is.
                m_objHelper.CallMethod(callIndex, "ValidateData", station, data);
                m_objInnerService.ValidateData(station, data);
                m_objHelper.ReturnFunction(callIndex, "ValidateData", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (TransactionPrint)
        /// <summary>
        /// The TransactionPrint
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="control">control</param>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            // Both arguments are logged as their enum values before the inner call.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "TransactionPrint", station, control);
                m_objInnerService.TransactionPrint(station, control);
                m_objHelper.ReturnFunction(callIndex, "TransactionPrint", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (SetLogo)
        /// <summary>
        /// The SetLogo
        /// </summary>
        /// <param name="location">location</param>
        /// <param name="data">data</param>
        public override void SetLogo(PrinterLogoLocation location, string data)
        {
            // Location and data logged, then forwarded unchanged.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "SetLogo", location, data);
                m_objInnerService.SetLogo(location, data);
                m_objHelper.ReturnFunction(callIndex, "SetLogo", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (SetBitmap)
        /// <summary>
        /// The SetBitmap
        /// </summary>
        /// <param name="bitmapNumber">bitmapNumber</param>
        /// <param name="station">station</param>
        /// <param name="fileName">fileName</param>
        /// <param name="width">width</param>
        /// <param name="alignment">alignment</param>
        public override void SetBitmap(int bitmapNumber, PrinterStation station, String fileName, int width, int alignment)
        {
            // All five arguments are logged in the order of the signature, then passed to the
            // inner service in the same order.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "SetBitmap", bitmapNumber, station, fileName, width, alignment);
                m_objInnerService.SetBitmap(bitmapNumber, station, fileName, width, alignment);
                m_objHelper.ReturnFunction(callIndex, "SetBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (RotatePrint)
        /// <summary>
        /// The RotatePrint
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="rotation">rotation</param>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            // Station and rotation logged, then forwarded.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "RotatePrint", station, rotation);
                m_objInnerService.RotatePrint(station, rotation);
                m_objHelper.ReturnFunction(callIndex, "RotatePrint", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (PrintTwoNormal)
        /// <summary>
        /// The PrintTwoNormal
        /// </summary>
        /// <param name="stations">stations</param>
        /// <param name="data1">data1</param>
        /// <param name="data2">data2</param>
        public override void PrintTwoNormal(PrinterStation stations, string data1, string data2)
        {
            // Both data strings are logged as separate arguments after the station value.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "PrintTwoNormal", stations, data1, data2);
                m_objInnerService.PrintTwoNormal(stations, data1, data2);
                m_objHelper.ReturnFunction(callIndex, "PrintTwoNormal", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (PrintNormal)
        /// <summary>
        /// The PrintNormal
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="data">data</param>
        public override void PrintNormal(PrinterStation station, string data)
        {
            // The print data is logged before it reaches the inner service, so even rejected data
            // appears in the trace.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "PrintNormal", station, data);
                m_objInnerService.PrintNormal(station, data);
                m_objHelper.ReturnFunction(callIndex, "PrintNormal", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (PrintImmediate)
        /// <summary>
        /// The PrintImmediate
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="data">data</param>
        public override void PrintImmediate(PrinterStation station, string data)
        {
            // Same sequence as PrintNormal against the inner PrintImmediate.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "PrintImmediate", station, data);
                m_objInnerService.PrintImmediate(station, data);
                m_objHelper.ReturnFunction(callIndex, "PrintImmediate", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (PrintMemoryBitmap)
        /// <summary>
        /// The PrintMemoryBitmap
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="objData">objData</param>
        /// <param name="width">width</param>
        /// <param name="alignment">alignment</param>
        public override void PrintMemoryBitmap(PrinterStation station, Bitmap objData, int width, int alignment)
        {
            // The Bitmap object itself is handed to CallMethod, followed by the width and
            // alignment ints.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "PrintMemoryBitmap", station, objData, width, alignment);
                m_objInnerService.PrintMemoryBitmap(station, objData, width, alignment);
                m_objHelper.ReturnFunction(callIndex, "PrintMemoryBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (PrintBitmap)
        /// <summary>
        /// The PrintBitmap
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="fileName">fileName</param>
        /// <param name="width">width</param>
        /// <param name="alignment">alignment</param>
        public override void PrintBitmap(PrinterStation station, String fileName, int width, int alignment)
        {
            // The file name is logged as given; the wrapper does not check that the file exists.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "PrintBitmap", station, fileName, width, alignment);
                m_objInnerService.PrintBitmap(station, fileName, width, alignment);
                m_objHelper.ReturnFunction(callIndex, "PrintBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (PrintBarCode)
        /// <summary>
        /// The PrintBarCode
        /// </summary>
        /// <param name="station">station</param>
        /// <param name="data">data</param>
        /// <param name="symbology">symbology</param>
        /// <param name="height">height</param>
        /// <param name="width">width</param>
        /// <param name="alignment">alignment</param>
        /// <param name="textPosition">textPosition</param>
        public override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition)
        {
            // Seven arguments logged in signature order; the inner call receives them in the same
            // order.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "PrintBarCode", station, data, symbology, height, width, alignment, textPosition);
                m_objInnerService.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
                m_objHelper.ReturnFunction(callIndex, "PrintBarCode", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (MarkFeed)
        /// <summary>
        /// The MarkFeed
        /// </summary>
        /// <param name="type">type</param>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            // Enum argument logged, then forwarded.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "MarkFeed", type);
                m_objInnerService.MarkFeed(type);
                m_objHelper.ReturnFunction(callIndex, "MarkFeed", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (EndRemoval)
        /// <summary>
        /// The EndRemoval
        /// </summary>
        public override void EndRemoval()
        {
            // No arguments, so null is given as the argument list.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "EndRemoval", null);
                m_objInnerService.EndRemoval();
                m_objHelper.ReturnFunction(callIndex, "EndRemoval", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (EndInsertion)
        /// <summary>
        /// The EndInsertion
        /// </summary>
        public override void EndInsertion()
        {
            // Same sequence as EndRemoval.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "EndInsertion", null);
                m_objInnerService.EndInsertion();
                m_objHelper.ReturnFunction(callIndex, "EndInsertion", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (CutPaper)
        /// <summary>
        /// The CutPaper
        /// </summary>
        /// <param name="percentage">percentage</param>
        public override void CutPaper(int percentage)
        {
            // The percentage is forwarded without range checking; the inner service decides what
            // is valid.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "CutPaper", percentage);
                m_objInnerService.CutPaper(percentage);
                m_objHelper.ReturnFunction(callIndex, "CutPaper", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (ChangePrintSide)
        /// <summary>
        /// The ChangePrintSide
        /// </summary>
        /// <param name="side">side</param>
        public override void ChangePrintSide(PrinterSide side)
        {
            // Side logged, then forwarded; SlpPrintSide can be read afterwards for the result.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "ChangePrintSide", side);
                m_objInnerService.ChangePrintSide(side);
                m_objHelper.ReturnFunction(callIndex, "ChangePrintSide", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (BeginRemoval)
        /// <summary>
        /// The BeginRemoval
        /// </summary>
        /// <param name="timeout">timeout</param>
        public override void BeginRemoval(int timeout)
        {
            // The timeout is logged and forwarded unchanged; the wrapper adds no waiting of its
            // own.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "BeginRemoval", timeout);
                m_objInnerService.BeginRemoval(timeout);
                m_objHelper.ReturnFunction(callIndex, "BeginRemoval", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (BeginInsertion)
        /// <summary>
        /// The BeginInsertion
        /// </summary>
        /// <param name="timeout">timeout</param>
        public override void BeginInsertion(int timeout)
        {
            // Same sequence as BeginRemoval.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "BeginInsertion", timeout);
                m_objInnerService.BeginInsertion(timeout);
                m_objHelper.ReturnFunction(callIndex, "BeginInsertion", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (ClearOutput)
        /// <summary>
        /// The ClearOutput
        /// </summary>
        public override void ClearOutput()
        {
            // No arguments; null is passed as the argument list.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "ClearOutput", null);
                m_objInnerService.ClearOutput();
                m_objHelper.ReturnFunction(callIndex, "ClearOutput", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (UpdateStatistics(string,object))
        /// <summary>
        /// The UpdateStatistics(string,object)
        /// </summary>
        /// <param name="statistics">statistics</param>
        /// <param name="value">value</param>
        public override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            // Category and value are logged as two arguments; the object value may be any type or
            // null.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "UpdateStatistics", statistics, value);
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(callIndex, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (UpdateStatistics(Statistic[]))
        /// <summary>
        /// The UpdateStatistics(Statistic[])
        /// </summary>
        /// <param name="statistics">statistics</param>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long callIndex = GetCallIndex();
            try
            {
                // The array is wrapped in a one-element object array so it is logged as a single
                // argument; if CallMethod takes a params object array, a bare Statistic array
                // would otherwise be used as the argument list itself.
                m_objHelper.CallMethod(callIndex, "UpdateStatistics", new object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(callIndex, "UpdateStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (UpdateStatistic)
        /// <summary>
        /// The UpdateStatistic
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="value">value</param>
        public override void UpdateStatistic(string name, Object value)
        {
            // Name and value logged as two arguments, then forwarded.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "UpdateStatistic", name, value);
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(callIndex, "UpdateStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (RetrieveStatistic)
        /// <summary>
        /// The RetrieveStatistic
        /// </summary>
        /// <param name="statistic">statistic</param>
        public override string RetrieveStatistic(string statistic)
        {
            // The returned string is passed to ReturnFunction with true, then returned; null
            // passes through unchanged.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "RetrieveStatistic", statistic);
                String ret = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(callIndex, "RetrieveStatistic", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (RetrieveStatistics(string[]))
        /// <summary>
        /// The RetrieveStatistics(string[])
        /// </summary>
        /// <param name="statistics">statistics</param>
        public override string RetrieveStatistics(string[] statistics)
        {
            // Wrapped in a one-element object array for the same reason as UpdateStatistics above.
            // All four RetrieveStatistics overloads log under one name, so only the arguments tell
            // them apart in the trace.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "RetrieveStatistics", new object[] { statistics });
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(callIndex, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (RetrieveStatistics(StatisticCategories))
        /// <summary>
        /// The RetrieveStatistics(StatisticCategories)
        /// </summary>
        /// <param name="statistics">statistics</param>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            // Category logged as the raw enum value.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "RetrieveStatistics", statistics);
                string ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(callIndex, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (RetrieveStatistics())
        /// <summary>
        /// The RetrieveStatistics()
        /// </summary>
        public override string RetrieveStatistics()
        {
            // No arguments; null argument list.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "RetrieveStatistics", null);
                string ret = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(callIndex, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (ResetStatistic)
        /// <summary>
        /// The ResetStatistic
        /// </summary>
        /// <param name="statistic">statistic</param>
        public override void ResetStatistic(string statistic)
        {
            // Single name logged, then forwarded.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "ResetStatistic", statistic);
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(callIndex, "ResetStatistic", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (ResetStatistics(string[]))
        /// <summary>
        /// The ResetStatistics(string[])
        /// </summary>
        /// <param name="statistics">statistics</param>
        public override void ResetStatistics(string[] statistics)
        {
            // Array wrapped in a one-element object array so it is logged as one argument.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "ResetStatistics", new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(callIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (ResetStatistics(StatisticCategories))
        /// <summary>
        /// The ResetStatistics(StatisticCategories)
        /// </summary>
        /// <param name="statistics">statistics</param>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            // Category overload; logged under the same name as the other ResetStatistics
            // overloads.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "ResetStatistics", statistics);
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(callIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (ResetStatistics())
        /// <summary>
        /// The ResetStatistics()
        /// </summary>
        public override void ResetStatistics()
        {
            // No arguments; null argument list.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(callIndex, "ResetStatistics", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (Release)
        /// <summary>
        /// The Release
        /// </summary>
        public override void Release()
        {
            // Only forwards Release; tracing keeps running until Close.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(callIndex, "Release", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (DirectIO)
        /// <summary>
        /// The DirectIO
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="data">data</param>
        /// <param name="obj">obj</param>
        public override DirectIOData DirectIO(int command, int data, Object obj)
        {
            // All three arguments are logged; the result is reported with true and returned
            // unchanged.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "DirectIO", command, data, obj);
                DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(callIndex, "DirectIO", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (Open)
        /// <summary>
        /// The Open
        /// </summary>
        public override void Open()
        {
            // The three trace settings are read from the base configuration before anything else,
            // so tracing can be set up before the inner Open runs and that call can be logged.
            String tracefile = base.GetConfigurationProperty("mivolix.trace.file");
            String maxsize = base.GetConfigurationProperty("mivolix.trace.max.size");
            String tracing = base.GetConfigurationProperty("mivolix.tracing");
            // Defaults used when a setting is missing or cannot be parsed: no tracing and a size
            // of 0.
            int nMaxsize = 0;
            bool bTracing = false;
            // All three settings must be present; if any is null, tracing stays off, and tracefile
            // may still be passed on as null.
            if ((tracefile != null) && (maxsize != null) && (tracing != null))
            {
                try
                {
                    // The configured number is scaled by 1024, so "512" becomes 524288. Text that
                    // is not an integer, or that lies outside the int range, makes int.Parse
                    // throw.
                    nMaxsize = int.Parse(maxsize) * 1024;
                    // bool.Parse accepts only true or false in any letter case, surrounding spaces
                    // allowed; anything else throws.
                    bTracing = bool.Parse(tracing);
                }
                catch
                {
                    // A parse failure only turns tracing off. nMaxsize keeps whatever was assigned
                    // before the failure, so a valid size with an invalid flag still passes the
                    // scaled size on.
                    bTracing = false;
                }
            }
            String LogicalName = null;
            // May be null when the property is absent; it is handed to the helper unchanged.
            LogicalName = base.GetConfigurationProperty("LogicalName");
            // Device information goes to the helper before StartTrace and before the first traced
            // entry of Open.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, LogicalName);
            // Called whether tracing is enabled or not; bTracing tells the helper which.
            m_objHelper.StartTrace(bTracing, tracefile, nMaxsize);
            // The index is taken only after StartTrace, so it reflects the helper's mode as just
            // configured.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "Open", null);
                // The inner service is opened only after the trace is set up.
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(callIndex, "Open", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                // On failure tracing is ended right after the exception entry is written, so a
                // failed Open does not leave it running.
                m_objHelper.EndTrace();
                throw e;
            }
        }
        #endregion
        #region   commen (Close)
        /// <summary>
        /// The Close
        /// </summary>
        public override void Close()
        {
            // Close takes its index while tracing is still active, so the close itself is numbered
            // and logged.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(callIndex, "Close", false, null);
                // EndTrace runs only after the inner Close returned and its return entry was
                // written.
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                // On failure the exception is logged and rethrown without EndTrace, so tracing
                // stays active.
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (Claim)
        /// <summary>
        /// The Claim
        /// </summary>
        /// <param name="timeout">timeout</param>
        public override void Claim(int timeout)
        {
            // The timeout is logged and passed to the inner Claim unchanged.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "Claim", timeout);
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(callIndex, "Claim", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #region   commen (CheckHealth)
        /// <summary>
        /// The CheckHealth
        /// </summary>
        /// <param name="level">level</param>
        public override string CheckHealth(HealthCheckLevel level)
        {
            // The level is logged, and the result text is reported with true and returned.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(callIndex, "CheckHealth", level);
                String ret = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(callIndex, "CheckHealth", true, ret);
                return ret;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(callIndex, e);
                throw e;
            }
        }
        #endregion
        #endregion

        #region   Both of KIOSK and UPOS version event declaration
        #region   commen (OutputCompleteEvent)
        /// <summary>
        /// The OutputCompleteEvent
        /// </summary>
        public override event OutputCompleteEventHandler OutputCompleteEvent
        {
            // The application subscribes through this wrapper, but the handlers are kept in the
            // private TraceOutputCompleteEvent and raised from the inner service's event.
            add
            {
                // The forwarder is attached to the inner service only when the first outside
                // handler arrives. The first add finds the list empty, attaches the forwarder and
                // stores the handler; a second add only stores.
                if (TraceOutputCompleteEvent == null)
                {
                    m_objInnerService.OutputCompleteEvent += m_objInnerService_OutputCompleteEvent;
                }
                // Combined after the attach, so the forwarder is already in place when the first
                // handler becomes visible.
                TraceOutputCompleteEvent += value;
            }
            remove
            {
                // Removal comes before the check; removing a handler that was never added leaves
                // the list unchanged.
                TraceOutputCompleteEvent -= value;
                // When the last handler is gone, the forwarder is detached so the inner service no
                // longer calls into this wrapper.
                if (TraceOutputCompleteEvent == null)
                {
                    m_objInnerService.OutputCompleteEvent -= m_objInnerService_OutputCompleteEvent;
                }
            }
        }
        // for Trace
        private event OutputCompleteEventHandler TraceOutputCompleteEvent;
        /// <summary>
        /// The OutputCompleteEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_objInnerService_OutputCompleteEvent(Object sender, OutputCompleteEventArgs e)
        {
            // Each raised event takes its own call index, like a method call.
            long callIndex = GetCallIndex();
            try
            {
                // Logged before the application handlers run, so the event is recorded even if a
                // handler throws.
                m_objHelper.FireEvent(callIndex, "OutputCompleteEvent", e);
                // Checked because the list may have been emptied since the inner service raised
                // the event, and invoking a null delegate throws.
                if (TraceOutputCompleteEvent != null)
                {
                    // The sender is passed on exactly as received, so handlers see whatever the
                    // inner service supplied rather than this wrapper.
                    TraceOutputCompleteEvent(sender, e);
                }
                // Written only after every handler has returned.
                m_objHelper.EndEvent(callIndex, "OutputCompleteEvent", e);
            }
            catch (Exception ex)
            {
                // An exception from an application handler is logged, then rethrown into the inner
                // service's event-raising code.
                m_objHelper.ThrowException(callIndex, ex);
                throw ex;
            }
        }
        #endregion
        #region   commen (ErrorEvent)
        /// <summary>
        /// The ErrorEvent
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            // Same add and remove scheme as OutputCompleteEvent, backed by TraceErrorEvent.
            add
            {
                // The first handler attaches the forwarder to the inner ErrorEvent; later ones
                // only join the private list.
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent += m_objInnerService_ErrorEvent;
                }
                TraceErrorEvent += value;
            }
            remove
            {
                // Detaching happens only once this removal leaves the list empty.
                TraceErrorEvent -= value;
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= m_objInnerService_ErrorEvent;
                }
            }
        }
        // for Trace
        private event DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// The ErrorEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_objInnerService_ErrorEvent(Object sender, DeviceErrorEventArgs e)
        {
            // Each error event gets its own index and is logged before the handlers run.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(callIndex, "ErrorEvent", e);
                if (TraceErrorEvent != null)
                {
                    // The handlers receive the inner service's arguments object itself, so any
                    // change a handler makes to it is visible to the inner service once the
                    // handlers return.
                    TraceErrorEvent(sender, e);
                }
                m_objHelper.EndEvent(callIndex, "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                // A handler exception is logged and rethrown to the inner service.
                m_objHelper.ThrowException(callIndex, ex);
                throw ex;
            }
        }
        #endregion
        #region   commen (DirectIOEvent)
        /// <summary>
        /// The DirectIOEvent
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            // Same subscription scheme, backed by TraceDirectIOEvent.
            add
            {
                // The first handler attaches the forwarder to the inner DirectIOEvent.
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += m_objInnerService_DirectIOEvent;
                }
                TraceDirectIOEvent += value;
            }
            remove
            {
                // The forwarder is detached when the last handler is removed.
                TraceDirectIOEvent -= value;
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= m_objInnerService_DirectIOEvent;
                }
            }
        }
        // for Trace
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// The DirectIOEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_objInnerService_DirectIOEvent(Object sender, DirectIOEventArgs e)
        {
            // Logged before and after the handlers, with the same arguments object in both
            // entries.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(callIndex, "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    // Sender and arguments are passed on unchanged.
                    TraceDirectIOEvent(sender, e);
                }
                m_objHelper.EndEvent(callIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                // Exceptions from handlers are logged under this event's index and rethrown.
                m_objHelper.ThrowException(callIndex, ex);
                throw ex;
            }
        }
        #endregion
        #region   commen (StatusUpdateEvent)
        /// <summary>
        /// The StatusUpdateEvent
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            // Same subscription scheme, backed by TraceStatusUpdateEvent.
            add
            {
                // The first handler attaches the forwarder to the inner StatusUpdateEvent.
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += m_objInnerService_StatusUpdateEvent;
                }
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                // Removal, then a detach once the list is empty.
                TraceStatusUpdateEvent -= value;
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= m_objInnerService_StatusUpdateEvent;
                }
            }
        }
        // for Trace
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// The StatusUpdateEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_objInnerService_StatusUpdateEvent(Object sender, StatusUpdateEventArgs e)
        {
            // Each status update gets its own index when tracing is on.
            long callIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(callIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    // Handlers run in subscription order with the inner sender and arguments.
                    TraceStatusUpdateEvent(sender, e);
                }
                m_objHelper.EndEvent(callIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                // A failing handler is logged, then its exception is rethrown to the inner
                // service.
                m_objHelper.ThrowException(callIndex, ex);
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
