/*
 * Wraps another PosPrinter and forwards every property, method and event to it, bracketing each
 * call with calls on a CommonTraceServiceHelper. Each member takes a number from GetCallIndex,
 * announces the call to the helper, delegates to m_objInnerService, reports the result, and on any
 * exception reports it under the same number before rethrowing it. Open reads the trace settings
 * from configuration and starts the helper before forwarding; Close ends it after a successful
 * inner Close. The call counter is static and lock-protected, so all instances share one sequence.
 * Events are relayed from the inner service through private handlers that stay attached only while
 * the wrapper has subscribers.
 */
using System;

using System.Drawing;

using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr
{
    /// <summary>
    /// Abstract, so a derived class supplies the concrete service; because it derives from
    /// PosPrinter and overrides its members, callers can use it wherever a PosPrinter is expected
    /// while every access passes through the wrappers below. Nothing in this class assigns
    /// m_objInnerService except the finalizer, which clears it, so a derived class has to set it
    /// before any forwarding member or event accessor is used. Otherwise those members fail on the
    /// null reference, and the members with try blocks report and rethrow that failure.
    /// </summary>
    public abstract class CommonPosPrinterTraceService : PosPrinter
    {
        /// <summary>
        /// The service every member delegates to; each wrapper reads, writes or calls the member of
        /// the same name here, between the helper calls. The event accessors subscribe to its
        /// events too, so replacing it after a subscriber has been added leaves the relay handlers
        /// attached to the earlier instance.
        /// </summary>
        protected PosPrinter m_objInnerService;
        /// <summary>
        /// Created once in the constructor and used by every member to record calls, returns and
        /// exceptions; GetCallIndex also asks it whether trace mode is on, so it must be non-null
        /// before any member runs.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// Set to "PosPrinter" by the constructor and passed, together with m_strDeviceName and the
        /// configured LogicalName, to InitializeDeviceInformation when Open runs.
        /// </summary>
        protected String m_strDeviceCategory;
        /// <summary>
        /// Not assigned anywhere in this class; whatever value it holds when Open runs, null
        /// included, is the value InitializeDeviceInformation receives.
        /// </summary>
        protected String m_strDeviceName;

        /// <summary>
        /// Static, so it is shared by every instance of this class and of its subclasses; call
        /// numbers therefore form one process-wide sequence across all wrapped printers. It starts
        /// at 0 and is only read or changed under g_objCountLock in GetCallIndexCount.
        /// </summary>
        protected static long g_lCallIndex;

        /// <summary>
        /// Lock object guarding g_lCallIndex; the static constructor creates it, so it exists
        /// before any instance can reach GetCallIndexCount.
        /// </summary>
        protected static object g_objCountLock;

        /// <summary>
        /// Runs once before the type is first used, so the lock object is non-null when the first
        /// lock statement executes; a lock on a null reference would throw ArgumentNullException.
        /// </summary>
        static CommonPosPrinterTraceService()
        {
            g_objCountLock = new object();
        }

        /// <summary>
        /// Increments and reads the shared counter inside one lock so two threads can never receive
        /// the same number: if two instances ask at once, one gets 5 and the other 6, never 6
        /// twice. Because the increment comes first, the first number handed out is 1, which leaves
        /// 0 for the untraced case in GetCallIndex.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                // The value is returned while the lock is still held, so another thread cannot
                // increment between the increment and the read.
                return g_lCallIndex;
            }
        }

        /// <summary>
        /// Creates the helper before anything else can run, so GetCallIndex can query it from the
        /// first call; the inner service is left for the derived class to supply.
        /// </summary>
        public CommonPosPrinterTraceService()
        {
            this.m_objHelper = new CommonTraceServiceHelper();
            // This category string is fixed here and passed to InitializeDeviceInformation later
            // in Open.
            m_strDeviceCategory = "PosPrinter";
        }

        /// <summary>
        /// Finalizer that only drops the two references; it calls nothing on the helper, so ending
        /// the trace depends on Close succeeding or on a failing Open, the two places that call
        /// EndTrace.
        /// </summary>
        ~CommonPosPrinterTraceService()
        {
            this.m_objInnerService = null;
            this.m_objHelper = null;
        }

        ///////////////////
        // ユーティリティ
        ///////////////////
        protected long GetCallIndex()
        {
            // Starts at 0 and stays 0 when the helper reports that trace mode is off, so untraced
            // calls neither take the lock nor use up numbers; with tracing on, each call gets the
            // next value from GetCallIndexCount. Every member takes its number before its try
            // block, so the same value tags the call, its return and any exception.
            long CallIndex = 0;
            if (m_objHelper.IsTraceMode())
            {
                CallIndex = GetCallIndexCount();
            }
            // With tracing off, the helper is still called by every member, with CallIndex 0 for
            // each call.
            return CallIndex;
        }


        /// <summary>
        /// Read-only capability getter in the pattern used throughout: announce the property read
        /// with CallGetProperty, read the inner value, report it with ReturnFunction and return it
        /// unchanged. This first group converts the bool with ToString before reporting, so the
        /// helper receives "True" or "False" rather than a boxed bool.
        /// </summary>
        public override bool CapCompareFirmwareVersion
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                // The helper calls sit inside the try along with the inner read, so a failure in
                // CallGetProperty is reported as well, and in that case the inner property is
                // never read.
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapCompareFirmwareVersion");
                    bool objReturn = m_objInnerService.CapCompareFirmwareVersion;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "CapCompareFirmwareVersion", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    // The exception is reported under the same CallIndex as the CallGetProperty
                    // entry, pairing the two records, and then the same exception object is thrown
                    // again, so the caller sees the inner service's exception type and message.
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Same read-and-report sequence as CapCompareFirmwareVersion, with the bool again reported
	    /// in string form; nothing is cached, so every access reaches the inner service and, when
	    /// tracing is on, takes a new call number.
	    /// </summary>
	    public override bool CapConcurrentPageMode
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapConcurrentPageMode");
                    bool objReturn = m_objInnerService.CapConcurrentPageMode;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "CapConcurrentPageMode", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Read-only; the inner value is reported as "True" or "False" under this read's own index
	    /// and then returned as the original bool.
	    /// </summary>
	    public override bool CapRecPageMode
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecPageMode");
                    bool objReturn = m_objInnerService.CapRecPageMode;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "CapRecPageMode", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// If the inner getter throws, ReturnFunction is skipped and ThrowException records the
	    /// failure instead, so a failed read leaves an exception report rather than a return report
	    /// under its number.
	    /// </summary>
	    public override bool CapSlpPageMode
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpPageMode");
                    bool objReturn = m_objInnerService.CapSlpPageMode;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpPageMode", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Forwards the inner capability unchanged; UpdateFirmware further down is forwarded
	    /// whether or not this reports true, because the wrapper makes no check of its own.
	    /// </summary>
	    public override bool CapUpdateFirmware
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapUpdateFirmware");
                    bool objReturn = m_objInnerService.CapUpdateFirmware;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "CapUpdateFirmware", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Unlike the bool getters above, the Point is handed to ReturnFunction as an object, so it
	    /// is boxed and the helper receives a copy; the caller still gets the value read from the
	    /// inner service.
	    /// </summary>
	    public override Point PageModeArea
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PageModeArea");
                    Point objReturn = m_objInnerService.PageModeArea;
                    m_objHelper.ReturnFunction(CallIndex, "PageModeArea", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// The enum value is reported with ToString, which gives the member name; for a value with
	    /// no single named member, Enum.ToString gives a comma list of names if the enum is marked
	    /// as flags and the digits otherwise.
	    /// </summary>
	    public override PageModeDescriptors PageModeDescriptor
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PageModeDescriptor");
                    PageModeDescriptors objReturn = m_objInnerService.PageModeDescriptor;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "PageModeDescriptor", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Read-write int: the getter reports the value as a string, and the setter also sends
	    /// value.ToString(), so both directions reach the helper as text, for example "120" rather
	    /// than a boxed 120.
	    /// </summary>
	    public override int PageModeHorizontalPosition
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PageModeHorizontalPosition");
                    int objReturn = m_objInnerService.PageModeHorizontalPosition;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "PageModeHorizontalPosition", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
		    // The new value is announced before it is written to the inner service, so the helper
		    // sees the attempt even when the inner setter rejects it; ReturnFunction with false
		    // and null marks an access that returns nothing.
		    set 
            { 
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "PageModeHorizontalPosition", value.ToString());
                    m_objInnerService.PageModeHorizontalPosition = value;
                    // If ReturnFunction itself throws here, the inner property has already been
                    // changed, yet the caller still receives an exception from the catch below.
                    m_objHelper.ReturnFunction(CallIndex, "PageModeHorizontalPosition", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Both accessors pass the Rectangle itself rather than its string, so the helper receives
	    /// a boxed copy in the getter's ReturnFunction and in the setter's CallSetProperty.
	    /// </summary>
	    public override Rectangle PageModePrintArea
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PageModePrintArea");
                    Rectangle objReturn = m_objInnerService.PageModePrintArea;
                    m_objHelper.ReturnFunction(CallIndex, "PageModePrintArea", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
		    // The value is written to the inner service only after CallSetProperty returns; a
		    // failure in that call leaves the inner print area untouched and is reported through
		    // the catch.
		    set 
            { 
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "PageModePrintArea", value);
                    m_objInnerService.PageModePrintArea = value;
                    m_objHelper.ReturnFunction(CallIndex, "PageModePrintArea", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Enum property whose getter and setter both report the name from ToString, in the same
	    /// style as PageModeHorizontalPosition rather than the raw-value style used further down.
	    /// </summary>
	    public override PageModePrintDirection PageModePrintDirection
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PageModePrintDirection");
                    PageModePrintDirection objReturn = m_objInnerService.PageModePrintDirection;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "PageModePrintDirection", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
		    // Same announce, write, confirm order as the other setters; the exception path reports
		    // under this set call's own number, separate from any earlier read of the property.
		    set 
            { 
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "PageModePrintDirection", value.ToString());
                    m_objInnerService.PageModePrintDirection = value;
                    m_objHelper.ReturnFunction(CallIndex, "PageModePrintDirection", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// The PrinterStation value passes through untouched in both directions; only its string
	    /// form goes to the helper, so a combined value appears however ToString renders it.
	    /// </summary>
	    public override PrinterStation PageModeStation
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PageModeStation");
                    PrinterStation objReturn = m_objInnerService.PageModeStation;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "PageModeStation", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
		    // The setter has its own call number, so a read followed by a write of this property
		    // leaves two separate pairs of records.
		    set 
            { 
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "PageModeStation", value.ToString());
                    m_objInnerService.PageModeStation = value;
                    m_objHelper.ReturnFunction(CallIndex, "PageModeStation", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// Int property traced like PageModeHorizontalPosition: both accessors report the number as
	    /// text, and the inner service does all the range checking.
	    /// </summary>
	    public override int PageModeVerticalPosition
	    {
		    get 
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PageModeVerticalPosition");
                    int objReturn = m_objInnerService.PageModeVerticalPosition;
                    string methodReturn = objReturn.ToString();
                    m_objHelper.ReturnFunction(CallIndex, "PageModeVerticalPosition", true, methodReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
		    // Announce, write, confirm; when the inner setter throws, the exception reaches the
		    // caller after being reported, and ReturnFunction is not called.
		    set 
            { 
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "PageModeVerticalPosition", value.ToString());
                    m_objInnerService.PageModeVerticalPosition = value;
                    m_objHelper.ReturnFunction(CallIndex, "PageModeVerticalPosition", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
	        }
	    }

	    /// <summary>
	    /// The page-mode methods in this group close with CallEndMethod instead of ReturnFunction;
	    /// with no arguments, both helper calls receive null rather than an empty array.
	    /// </summary>
	    public override void ClearPrintArea ()
	    {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ClearPrintArea", null);
                m_objInnerService.ClearPrintArea();
                m_objHelper.CallEndMethod(CallIndex, "ClearPrintArea", null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
	    }

	    /// <summary>
	    /// The argument array sent to CallEndMethod holds the file name followed by the inner
	    /// result, so the end record carries both the input and the outcome; the result is returned
	    /// to the caller unchanged. A null file name goes on as null to the helper and to the inner
	    /// call alike.
	    /// </summary>
	    public override CompareFirmwareResult CompareFirmwareVersion (string firmwareFileName)
	    {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "CompareFirmwareVersion", new Object[] { firmwareFileName });
                CompareFirmwareResult objReturn = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                m_objHelper.CallEndMethod(CallIndex, "CompareFirmwareVersion", new Object[] { firmwareFileName, objReturn });
                return objReturn;
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
	    }

	    /// <summary>
	    /// The control value is converted to its name for both helper calls while the inner call
	    /// gets the enum itself; ToString runs twice, before and after the inner call, on the same
	    /// unchanged value.
	    /// </summary>
	    public override void PageModePrint (PageModePrintControl control)
	    {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "PageModePrint", new Object[] { control.ToString() });
                m_objInnerService.PageModePrint(control);
                m_objHelper.CallEndMethod(CallIndex, "PageModePrint", new Object[] { control.ToString() });
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
	    }

	    /// <summary>
	    /// Announces the file name, forwards it, then sends an array with the same content to
	    /// CallEndMethod; the end record is written as soon as the inner call returns.
	    /// </summary>
	    public override void UpdateFirmware (string firmwareFileName)
	    {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "UpdateFirmware", new Object[] { firmwareFileName });
                m_objInnerService.UpdateFirmware(firmwareFileName);
                m_objHelper.CallEndMethod(CallIndex, "UpdateFirmware", new Object[] { firmwareFileName });
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
	    }

        /// <summary>
        /// From here on the getters hand the raw value to ReturnFunction without ToString, so an
        /// enum such as CharacterSetCapability arrives boxed as an object and any formatting is
        /// left to the helper.
        /// </summary>
        public override CharacterSetCapability CapCharacterSet
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapCharacterSet");
                    CharacterSetCapability objReturn = m_objInnerService.CapCharacterSet;
                    m_objHelper.ReturnFunction(CallIndex, "CapCharacterSet", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The bool is reported as a boxed bool rather than a string, unlike the first group of
        /// capability getters; callers see no difference, because the original value is returned.
        /// </summary>
        public override bool CapConcurrentJrnRec
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapConcurrentJrnRec");
                    bool objReturn = m_objInnerService.CapConcurrentJrnRec;
                    m_objHelper.ReturnFunction(CallIndex, "CapConcurrentJrnRec", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only pass-through; a second read calls the inner service again and takes a new call
        /// number when tracing is on, since nothing is cached here.
        /// </summary>
        public override bool CapConcurrentJrnSlp
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapConcurrentJrnSlp");
                    bool objReturn = m_objInnerService.CapConcurrentJrnSlp;
                    m_objHelper.ReturnFunction(CallIndex, "CapConcurrentJrnSlp", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same sequence as the other capability getters; only the property name literal differs,
        /// and that literal, not the member itself, is what the helper is given.
        /// </summary>
        public override bool CapConcurrentRecSlp
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapConcurrentRecSlp");
                    bool objReturn = m_objInnerService.CapConcurrentRecSlp;
                    m_objHelper.ReturnFunction(CallIndex, "CapConcurrentRecSlp", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only capability; CoverOpen further down reads the current cover state through the
        /// same pattern, and the wrapper does not relate the two.
        /// </summary>
        public override bool CapCoverSensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapCoverSensor");
                    bool objReturn = m_objInnerService.CapCoverSensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapCoverSensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag for character set mapping; MapCharacterSet below is forwarded without
        /// checking this value first.
        /// </summary>
        public override bool CapMapCharacterSet
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapMapCharacterSet");
                    bool objReturn = m_objInnerService.CapMapCharacterSet;
                    m_objHelper.ReturnFunction(CallIndex, "CapMapCharacterSet", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Forwarded unchanged; TransactionPrint below does not consult it before calling the inner
        /// service.
        /// </summary>
        public override bool CapTransaction
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapTransaction");
                    bool objReturn = m_objInnerService.CapTransaction;
                    m_objHelper.ReturnFunction(CallIndex, "CapTransaction", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The counter lock covers only number assignment, so two threads reading properties at
        /// once may have their helper calls interleaved; the call numbers are what tell the records
        /// apart.
        /// </summary>
        public override bool CapJrnPresent
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnPresent");
                    bool objReturn = m_objInnerService.CapJrnPresent;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnPresent", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool, boxed for ReturnFunction and returned unboxed to the caller as read from
        /// the inner service.
        /// </summary>
        public override bool CapJrn2Color
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrn2Color");
                    bool objReturn = m_objInnerService.CapJrn2Color;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrn2Color", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Any exception type, including one thrown by the helper, is caught by the catch for
        /// Exception and handled the same way.
        /// </summary>
        public override bool CapJrnBold
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnBold");
                    bool objReturn = m_objInnerService.CapJrnBold;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnBold", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through capability getter; nothing is converted on the way back, so the caller gets
        /// exactly what the inner service returned.
        /// </summary>
        public override bool CapJrnDHigh
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnDHigh");
                    bool objReturn = m_objInnerService.CapJrnDHigh;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnDHigh", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same pattern; the name given to CallGetProperty and to ReturnFunction is the same
        /// literal, so the two records of one read share both name and number.
        /// </summary>
        public override bool CapJrnDWide
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnDWide");
                    bool objReturn = m_objInnerService.CapJrnDWide;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnDWide", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool forwarded unchanged; with tracing off every read is reported under 0, so
        /// only trace mode gives each read a distinct number.
        /// </summary>
        public override bool CapJrnDWideDHigh
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnDWideDHigh");
                    bool objReturn = m_objInnerService.CapJrnDWideDHigh;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnDWideDHigh", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through; JrnEmpty further down reads the current state through its own getter with
        /// its own call number.
        /// </summary>
        public override bool CapJrnEmptySensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnEmptySensor");
                    bool objReturn = m_objInnerService.CapJrnEmptySensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnEmptySensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only capability, forwarded and reported as a boxed bool.
        /// </summary>
        public override bool CapJrnItalic
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnItalic");
                    bool objReturn = m_objInnerService.CapJrnItalic;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnItalic", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through; JrnNearEnd further down is read independently, and the wrapper keeps no
        /// link between the two.
        /// </summary>
        public override bool CapJrnNearEndSensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnNearEndSensor");
                    bool objReturn = m_objInnerService.CapJrnNearEndSensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnNearEndSensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool in the same pattern; a failure in the inner getter skips ReturnFunction
        /// and reaches the catch.
        /// </summary>
        public override bool CapJrnUnderline
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnUnderline");
                    bool objReturn = m_objInnerService.CapJrnUnderline;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnUnderline", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The PrinterCartridgeSensors value goes to ReturnFunction as a boxed enum; any
        /// combination of flags is passed as is for the helper to format.
        /// </summary>
        public override PrinterCartridgeSensors CapJrnCartridgeSensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnCartridgeSensor");
                    PrinterCartridgeSensors objReturn = m_objInnerService.CapJrnCartridgeSensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnCartridgeSensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// PrinterColors value reported raw; compare JrnCurrentCartridge, whose setter forwards a
        /// value of the same type.
        /// </summary>
        public override PrinterColors CapJrnColor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapJrnColor");
                    PrinterColors objReturn = m_objInnerService.CapJrnColor;
                    m_objHelper.ReturnFunction(CallIndex, "CapJrnColor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool pass-through; nothing about whether the station exists affects how the
        /// other Rec members are forwarded.
        /// </summary>
        public override bool CapRecPresent
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecPresent");
                    bool objReturn = m_objInnerService.CapRecPresent;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecPresent", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same get pattern; the boxed value given to ReturnFunction is a separate copy, so the
        /// helper cannot change what the caller receives.
        /// </summary>
        public override bool CapRec2Color
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRec2Color");
                    bool objReturn = m_objInnerService.CapRec2Color;
                    m_objHelper.ReturnFunction(CallIndex, "CapRec2Color", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag forwarded unchanged; PrintBarCode below is forwarded without consulting
        /// it.
        /// </summary>
        public override bool CapRecBarCode
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecBarCode");
                    bool objReturn = m_objInnerService.CapRecBarCode;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecBarCode", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag forwarded unchanged; PrintBitmap and PrintMemoryBitmap below are
        /// forwarded without consulting it.
        /// </summary>
        public override bool CapRecBitmap
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecBitmap");
                    bool objReturn = m_objInnerService.CapRecBitmap;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecBitmap", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool, reported raw under this read's number.
        /// </summary>
        public override bool CapRecBold
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecBold");
                    bool objReturn = m_objInnerService.CapRecBold;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecBold", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through capability getter with no caching and no conversion.
        /// </summary>
        public override bool CapRecDHigh
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecDHigh");
                    bool objReturn = m_objInnerService.CapRecDHigh;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecDHigh", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same pattern; if CallGetProperty throws, the inner property is never read and the
        /// exception goes through ThrowException.
        /// </summary>
        public override bool CapRecDWide
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecDWide");
                    bool objReturn = m_objInnerService.CapRecDWide;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecDWide", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool forwarded unchanged.
        /// </summary>
        public override bool CapRecDWideDHigh
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecDWideDHigh");
                    bool objReturn = m_objInnerService.CapRecDWideDHigh;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecDWideDHigh", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability for an empty sensor; RecEmpty further down reports the current state through
        /// its own traced read.
        /// </summary>
        public override bool CapRecEmptySensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecEmptySensor");
                    bool objReturn = m_objInnerService.CapRecEmptySensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecEmptySensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool, boxed for ReturnFunction.
        /// </summary>
        public override bool CapRecItalic
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecItalic");
                    bool objReturn = m_objInnerService.CapRecItalic;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecItalic", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; RotatePrint below is forwarded whatever this returns.
        /// </summary>
        public override bool CapRecLeft90
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecLeft90");
                    bool objReturn = m_objInnerService.CapRecLeft90;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecLeft90", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through; RecNearEnd further down is read independently.
        /// </summary>
        public override bool CapRecNearEndSensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecNearEndSensor");
                    bool objReturn = m_objInnerService.CapRecNearEndSensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecNearEndSensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; CutPaper below forwards its percentage without consulting it.
        /// </summary>
        public override bool CapRecPaperCut
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecPaperCut");
                    bool objReturn = m_objInnerService.CapRecPaperCut;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecPaperCut", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool in the common pattern.
        /// </summary>
        public override bool CapRecRight90
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecRight90");
                    bool objReturn = m_objInnerService.CapRecRight90;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecRight90", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool in the common pattern; the original value is returned after
        /// ReturnFunction completes, so a slow helper delays the caller.
        /// </summary>
        public override bool CapRecRotate180
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecRotate180");
                    bool objReturn = m_objInnerService.CapRecRotate180;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecRotate180", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through capability getter, reported raw.
        /// </summary>
        public override bool CapRecStamp
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecStamp");
                    bool objReturn = m_objInnerService.CapRecStamp;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecStamp", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool, forwarded and reported under this read's number.
        /// </summary>
        public override bool CapRecUnderline
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecUnderline");
                    bool objReturn = m_objInnerService.CapRecUnderline;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecUnderline", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Enum of sensor flags handed to ReturnFunction as an object, boxed.
        /// </summary>
        public override PrinterCartridgeSensors CapRecCartridgeSensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecCartridgeSensor");
                    PrinterCartridgeSensors objReturn = m_objInnerService.CapRecCartridgeSensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecCartridgeSensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// PrinterColors value forwarded; RecCurrentCartridge further down has a setter that
        /// forwards values of the same type without checking them against this.
        /// </summary>
        public override PrinterColors CapRecColor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecColor");
                    PrinterColors objReturn = m_objInnerService.CapRecColor;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecColor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability enum; MarkFeed below passes its argument of the same type straight through
        /// without comparing it to this value.
        /// </summary>
        public override PrinterMarkFeeds CapRecMarkFeed
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecMarkFeed");
                    PrinterMarkFeeds objReturn = m_objInnerService.CapRecMarkFeed;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecMarkFeed", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// LineDirection value reported raw; DrawRuledLine at the end of the class forwards a value
        /// of the same type without checking it against this.
        /// </summary>
        public override LineDirection CapRecRuledLine
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapRecRuledLine");
                    LineDirection objReturn = m_objInnerService.CapRecRuledLine;
                    m_objHelper.ReturnFunction(CallIndex, "CapRecRuledLine", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool pass-through.
        /// </summary>
        public override bool CapSlpPresent
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpPresent");
                    bool objReturn = m_objInnerService.CapSlpPresent;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpPresent", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool pass-through; the wrapper adds no behaviour of its own.
        /// </summary>
        public override bool CapSlpFullSlip
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpFullSlip");
                    bool objReturn = m_objInnerService.CapSlpFullSlip;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpFullSlip", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same get pattern with a boxed bool report.
        /// </summary>
        public override bool CapSlp2Color
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlp2Color");
                    bool objReturn = m_objInnerService.CapSlp2Color;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlp2Color", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; barcode printing is forwarded regardless of it.
        /// </summary>
        public override bool CapSlpBarCode
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpBarCode");
                    bool objReturn = m_objInnerService.CapSlpBarCode;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpBarCode", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; bitmap printing is forwarded regardless of it.
        /// </summary>
        public override bool CapSlpBitmap
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpBitmap");
                    bool objReturn = m_objInnerService.CapSlpBitmap;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpBitmap", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool, reported raw.
        /// </summary>
        public override bool CapSlpBold
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpBold");
                    bool objReturn = m_objInnerService.CapSlpBold;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpBold", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through capability getter.
        /// </summary>
        public override bool CapSlpDHigh
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpDHigh");
                    bool objReturn = m_objInnerService.CapSlpDHigh;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpDHigh", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through capability getter; the exception path rethrows the same object it reported.
        /// </summary>
        public override bool CapSlpDWide
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpDWide");
                    bool objReturn = m_objInnerService.CapSlpDWide;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpDWide", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool in the common pattern.
        /// </summary>
        public override bool CapSlpDWideDHigh
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpDWideDHigh");
                    bool objReturn = m_objInnerService.CapSlpDWideDHigh;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpDWideDHigh", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability for an empty sensor; SlpEmpty is read separately further down.
        /// </summary>
        public override bool CapSlpEmptySensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpEmptySensor");
                    bool objReturn = m_objInnerService.CapSlpEmptySensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpEmptySensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool, forwarded unchanged.
        /// </summary>
        public override bool CapSlpItalic
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpItalic");
                    bool objReturn = m_objInnerService.CapSlpItalic;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpItalic", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; RotatePrint is forwarded whatever this returns.
        /// </summary>
        public override bool CapSlpLeft90
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpLeft90");
                    bool objReturn = m_objInnerService.CapSlpLeft90;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpLeft90", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through; SlpNearEnd is read separately further down.
        /// </summary>
        public override bool CapSlpNearEndSensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpNearEndSensor");
                    bool objReturn = m_objInnerService.CapSlpNearEndSensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpNearEndSensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool in the common pattern.
        /// </summary>
        public override bool CapSlpRight90
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpRight90");
                    bool objReturn = m_objInnerService.CapSlpRight90;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpRight90", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only bool in the common pattern.
        /// </summary>
        public override bool CapSlpRotate180
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpRotate180");
                    bool objReturn = m_objInnerService.CapSlpRotate180;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpRotate180", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Pass-through capability getter.
        /// </summary>
        public override bool CapSlpUnderline
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpUnderline");
                    bool objReturn = m_objInnerService.CapSlpUnderline;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpUnderline", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; ChangePrintSide below is forwarded without consulting it.
        /// </summary>
        public override bool CapSlpBothSidesPrint
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpBothSidesPrint");
                    bool objReturn = m_objInnerService.CapSlpBothSidesPrint;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpBothSidesPrint", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Sensor flags enum reported raw, boxed for ReturnFunction.
        /// </summary>
        public override PrinterCartridgeSensors CapSlpCartridgeSensor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpCartridgeSensor");
                    PrinterCartridgeSensors objReturn = m_objInnerService.CapSlpCartridgeSensor;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpCartridgeSensor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// PrinterColors value reported raw; SlpCurrentCartridge's setter forwards values of the
        /// same type unchecked.
        /// </summary>
        public override PrinterColors CapSlpColor
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpColor");
                    PrinterColors objReturn = m_objInnerService.CapSlpColor;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpColor", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// LineDirection value reported raw; DrawRuledLine does not check it.
        /// </summary>
        public override LineDirection CapSlpRuledLine
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapSlpRuledLine");
                    LineDirection objReturn = m_objInnerService.CapSlpRuledLine;
                    m_objHelper.ReturnFunction(CallIndex, "CapSlpRuledLine", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool whose setter passes the raw value to CallSetProperty, unlike the
        /// page-mode setters that send strings; the getter reports a boxed bool.
        /// </summary>
        public override bool AsyncMode
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "AsyncMode");
                    bool objReturn = m_objInnerService.AsyncMode;
                    m_objHelper.ReturnFunction(CallIndex, "AsyncMode", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The flag is only forwarded: the wrapper keeps no copy, so later method calls here
            // behave the same whatever was set and leave any asynchronous handling to the inner
            // service.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "AsyncMode", value);
                    m_objInnerService.AsyncMode = value;
                    m_objHelper.ReturnFunction(CallIndex, "AsyncMode", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write enum; both accessors hand the helper the boxed enum rather than its name.
        /// </summary>
        public override PrinterCartridgeNotify CartridgeNotify
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CartridgeNotify");
                    PrinterCartridgeNotify objReturn = m_objInnerService.CartridgeNotify;
                    m_objHelper.ReturnFunction(CallIndex, "CartridgeNotify", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm; a rejected value leaves the inner setting as it was and
            // reaches the caller as the inner exception.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "CartridgeNotify", value);
                    m_objInnerService.CartridgeNotify = value;
                    m_objHelper.ReturnFunction(CallIndex, "CartridgeNotify", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int forwarded in both directions; any value, negative included, is passed on
        /// for the inner service to accept or reject.
        /// </summary>
        public override int CharacterSet
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CharacterSet");
                    int objReturn = m_objInnerService.CharacterSet;
                    m_objHelper.ReturnFunction(CallIndex, "CharacterSet", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The int is boxed for CallSetProperty, then written to the inner service unchanged.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "CharacterSet", value);
                    m_objInnerService.CharacterSet = value;
                    m_objHelper.ReturnFunction(CallIndex, "CharacterSet", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the same array reference that the inner service returned, and the helper
        /// receives that reference too, so no copy is made on the way; a null array is passed
        /// through as null.
        /// </summary>
        public override int[] CharacterSetList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CharacterSetList");
                    int[] objReturn = m_objInnerService.CharacterSetList;
                    m_objHelper.ReturnFunction(CallIndex, "CharacterSetList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Live state read on every access; nothing is cached, so two reads may return different
        /// values and each has its own number when tracing is on.
        /// </summary>
        public override bool CoverOpen
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CoverOpen");
                    bool objReturn = m_objInnerService.CoverOpen;
                    m_objHelper.ReturnFunction(CallIndex, "CoverOpen", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Enum reported raw, boxed for ReturnFunction.
        /// </summary>
        public override PrinterErrorLevel ErrorLevel
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "ErrorLevel");
                    PrinterErrorLevel objReturn = m_objInnerService.ErrorLevel;
                    m_objHelper.ReturnFunction(CallIndex, "ErrorLevel", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// PrinterStation value reported raw, unlike PageModeStation, which sends its string.
        /// </summary>
        public override PrinterStation ErrorStation
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "ErrorStation");
                    PrinterStation objReturn = m_objInnerService.ErrorStation;
                    m_objHelper.ReturnFunction(CallIndex, "ErrorStation", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// String passed to ReturnFunction and returned as is; a null from the inner service
        /// reaches both the helper and the caller as null.
        /// </summary>
        public override string ErrorString
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "ErrorString");
                    string objReturn = m_objInnerService.ErrorString;
                    m_objHelper.ReturnFunction(CallIndex, "ErrorString", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Array reference passed through unchanged to both the helper and the caller.
        /// </summary>
        public override string[] FontTypefaceList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "FontTypefaceList");
                    string[] objReturn = m_objInnerService.FontTypefaceList;
                    m_objHelper.ReturnFunction(CallIndex, "FontTypefaceList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool; the setter sends the raw value to CallSetProperty before forwarding it.
        /// </summary>
        public override bool FlagWhenIdle
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "FlagWhenIdle");
                    bool objReturn = m_objInnerService.FlagWhenIdle;
                    m_objHelper.ReturnFunction(CallIndex, "FlagWhenIdle", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Forwarded only; whatever the inner service does with the flag shows up through the
            // relayed events at the end of the class.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "FlagWhenIdle", value);
                    m_objInnerService.FlagWhenIdle = value;
                    m_objHelper.ReturnFunction(CallIndex, "FlagWhenIdle", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool mapping flag, forwarded without checking CapMapCharacterSet.
        /// </summary>
        public override bool MapCharacterSet
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "MapCharacterSet");
                    bool objReturn = m_objInnerService.MapCharacterSet;
                    m_objHelper.ReturnFunction(CallIndex, "MapCharacterSet", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm, with the raw bool sent to the helper.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "MapCharacterSet", value);
                    m_objInnerService.MapCharacterSet = value;
                    m_objHelper.ReturnFunction(CallIndex, "MapCharacterSet", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The property and its enum type share the name MapMode; the local declaration uses the
        /// type name and the read uses the inner member.
        /// </summary>
        public override MapMode MapMode
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "MapMode");
                    MapMode objReturn = m_objInnerService.MapMode;
                    m_objHelper.ReturnFunction(CallIndex, "MapMode", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The enum is boxed for CallSetProperty and written unchanged to the inner service.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "MapMode", value);
                    m_objInnerService.MapMode = value;
                    m_objHelper.ReturnFunction(CallIndex, "MapMode", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write Rotation value, reported raw by both accessors.
        /// </summary>
        public override Rotation RotateSpecial
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RotateSpecial");
                    Rotation objReturn = m_objInnerService.RotateSpecial;
                    m_objHelper.ReturnFunction(CallIndex, "RotateSpecial", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Forwarded unchanged; the wrapper applies no rotation of its own when printing.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "RotateSpecial", value);
                    m_objInnerService.RotateSpecial = value;
                    m_objHelper.ReturnFunction(CallIndex, "RotateSpecial", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int; the setter does not check the value against JrnLineCharsList, leaving
        /// validation to the inner service.
        /// </summary>
        public override int JrnLineChars
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnLineChars");
                    int objReturn = m_objInnerService.JrnLineChars;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineChars", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm; the helper receives the boxed int.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "JrnLineChars", value);
                    m_objInnerService.JrnLineChars = value;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineChars", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// The array reference is shared by the helper and the caller, with no copy made.
        /// </summary>
        public override int[] JrnLineCharsList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnLineCharsList");
                    int[] objReturn = m_objInnerService.JrnLineCharsList;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineCharsList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int in the common pattern.
        /// </summary>
        public override int JrnLineHeight
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnLineHeight");
                    int objReturn = m_objInnerService.JrnLineHeight;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineHeight", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm; a failed write is reported and rethrown.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "JrnLineHeight", value);
                    m_objInnerService.JrnLineHeight = value;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineHeight", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int in the common pattern.
        /// </summary>
        public override int JrnLineSpacing
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnLineSpacing");
                    int objReturn = m_objInnerService.JrnLineSpacing;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineSpacing", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm; if the inner setter throws, ReturnFunction is skipped.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "JrnLineSpacing", value);
                    m_objInnerService.JrnLineSpacing = value;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineSpacing", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int; there is no setter to forward.
        /// </summary>
        public override int JrnLineWidth
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnLineWidth");
                    int objReturn = m_objInnerService.JrnLineWidth;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLineWidth", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool forwarded in both directions.
        /// </summary>
        public override bool JrnLetterQuality
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnLetterQuality");
                    bool objReturn = m_objInnerService.JrnLetterQuality;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLetterQuality", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The raw bool goes to CallSetProperty before the inner write.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "JrnLetterQuality", value);
                    m_objInnerService.JrnLetterQuality = value;
                    m_objHelper.ReturnFunction(CallIndex, "JrnLetterQuality", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Current state read live on each access.
        /// </summary>
        public override bool JrnEmpty
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnEmpty");
                    bool objReturn = m_objInnerService.JrnEmpty;
                    m_objHelper.ReturnFunction(CallIndex, "JrnEmpty", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Current state read live on each access.
        /// </summary>
        public override bool JrnNearEnd
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnNearEnd");
                    bool objReturn = m_objInnerService.JrnNearEnd;
                    m_objHelper.ReturnFunction(CallIndex, "JrnNearEnd", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Cartridge state enum reported raw.
        /// </summary>
        public override PrinterCartridgeStates JrnCartridgeState
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnCartridgeState");
                    PrinterCartridgeStates objReturn = m_objInnerService.JrnCartridgeState;
                    m_objHelper.ReturnFunction(CallIndex, "JrnCartridgeState", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write PrinterColors value; the setter does not check it against CapJrnColor.
        /// </summary>
        public override PrinterColors JrnCurrentCartridge
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "JrnCurrentCartridge");
                    PrinterColors objReturn = m_objInnerService.JrnCurrentCartridge;
                    m_objHelper.ReturnFunction(CallIndex, "JrnCurrentCartridge", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm, with the enum sent to the helper boxed.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "JrnCurrentCartridge", value);
                    m_objInnerService.JrnCurrentCartridge = value;
                    m_objHelper.ReturnFunction(CallIndex, "JrnCurrentCartridge", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int; the setter forwards any value without comparing it to RecLineCharsList.
        /// </summary>
        public override int RecLineChars
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecLineChars");
                    int objReturn = m_objInnerService.RecLineChars;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineChars", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The boxed int goes to the helper first, then the inner service receives the original
            // value.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "RecLineChars", value);
                    m_objInnerService.RecLineChars = value;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineChars", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Array reference passed through unchanged, null included.
        /// </summary>
        public override int[] RecLineCharsList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecLineCharsList");
                    int[] objReturn = m_objInnerService.RecLineCharsList;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineCharsList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int in the common pattern.
        /// </summary>
        public override int RecLineHeight
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecLineHeight");
                    int objReturn = m_objInnerService.RecLineHeight;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineHeight", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "RecLineHeight", value);
                    m_objInnerService.RecLineHeight = value;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineHeight", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int in the common pattern.
        /// </summary>
        public override int RecLineSpacing
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecLineSpacing");
                    int objReturn = m_objInnerService.RecLineSpacing;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineSpacing", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm; the set call's number differs from that of any read of the
            // property.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "RecLineSpacing", value);
                    m_objInnerService.RecLineSpacing = value;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineSpacing", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int, reported raw.
        /// </summary>
        public override int RecLineWidth
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecLineWidth");
                    int objReturn = m_objInnerService.RecLineWidth;
                    m_objHelper.ReturnFunction(CallIndex, "RecLineWidth", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool forwarded in both directions.
        /// </summary>
        public override bool RecLetterQuality
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecLetterQuality");
                    bool objReturn = m_objInnerService.RecLetterQuality;
                    m_objHelper.ReturnFunction(CallIndex, "RecLetterQuality", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The raw bool is sent to CallSetProperty, then written.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "RecLetterQuality", value);
                    m_objInnerService.RecLetterQuality = value;
                    m_objHelper.ReturnFunction(CallIndex, "RecLetterQuality", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Current state read live on each access.
        /// </summary>
        public override bool RecEmpty
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecEmpty");
                    bool objReturn = m_objInnerService.RecEmpty;
                    m_objHelper.ReturnFunction(CallIndex, "RecEmpty", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Current state read live on each access.
        /// </summary>
        public override bool RecNearEnd
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecNearEnd");
                    bool objReturn = m_objInnerService.RecNearEnd;
                    m_objHelper.ReturnFunction(CallIndex, "RecNearEnd", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int pass-through.
        /// </summary>
        public override int RecSidewaysMaxLines
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecSidewaysMaxLines");
                    int objReturn = m_objInnerService.RecSidewaysMaxLines;
                    m_objHelper.ReturnFunction(CallIndex, "RecSidewaysMaxLines", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int pass-through.
        /// </summary>
        public override int RecSidewaysMaxChars
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecSidewaysMaxChars");
                    int objReturn = m_objInnerService.RecSidewaysMaxChars;
                    m_objHelper.ReturnFunction(CallIndex, "RecSidewaysMaxChars", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int pass-through; CutPaper does not consult it.
        /// </summary>
        public override int RecLinesToPaperCut
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecLinesToPaperCut");
                    int objReturn = m_objInnerService.RecLinesToPaperCut;
                    m_objHelper.ReturnFunction(CallIndex, "RecLinesToPaperCut", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Array of Rotation values shared by reference with the helper and the caller.
        /// </summary>
        public override Rotation[] RecBarCodeRotationList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecBarCodeRotationList");
                    Rotation[] objReturn = m_objInnerService.RecBarCodeRotationList;
                    m_objHelper.ReturnFunction(CallIndex, "RecBarCodeRotationList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Array of Rotation values shared by reference with the helper and the caller.
        /// </summary>
        public override Rotation[] RecBitmapRotationList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecBitmapRotationList");
                    Rotation[] objReturn = m_objInnerService.RecBitmapRotationList;
                    m_objHelper.ReturnFunction(CallIndex, "RecBitmapRotationList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Cartridge state enum reported raw.
        /// </summary>
        public override PrinterCartridgeStates RecCartridgeState
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecCartridgeState");
                    PrinterCartridgeStates objReturn = m_objInnerService.RecCartridgeState;
                    m_objHelper.ReturnFunction(CallIndex, "RecCartridgeState", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write PrinterColors value; the setter passes any value on, unchecked against
        /// CapRecColor.
        /// </summary>
        public override PrinterColors RecCurrentCartridge
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "RecCurrentCartridge");
                    PrinterColors objReturn = m_objInnerService.RecCurrentCartridge;
                    m_objHelper.ReturnFunction(CallIndex, "RecCurrentCartridge", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "RecCurrentCartridge", value);
                    m_objInnerService.RecCurrentCartridge = value;
                    m_objHelper.ReturnFunction(CallIndex, "RecCurrentCartridge", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int, forwarded without comparing it to SlpLineCharsList.
        /// </summary>
        public override int SlpLineChars
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpLineChars");
                    int objReturn = m_objInnerService.SlpLineChars;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineChars", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm; the boxed int is what the helper receives.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "SlpLineChars", value);
                    m_objInnerService.SlpLineChars = value;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineChars", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Array reference passed through unchanged.
        /// </summary>
        public override int[] SlpLineCharsList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpLineCharsList");
                    int[] objReturn = m_objInnerService.SlpLineCharsList;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineCharsList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int in the common pattern.
        /// </summary>
        public override int SlpLineHeight
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpLineHeight");
                    int objReturn = m_objInnerService.SlpLineHeight;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineHeight", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "SlpLineHeight", value);
                    m_objInnerService.SlpLineHeight = value;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineHeight", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write int in the common pattern.
        /// </summary>
        public override int SlpLineSpacing
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpLineSpacing");
                    int objReturn = m_objInnerService.SlpLineSpacing;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineSpacing", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "SlpLineSpacing", value);
                    m_objInnerService.SlpLineSpacing = value;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineSpacing", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int, reported raw.
        /// </summary>
        public override int SlpLineWidth
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpLineWidth");
                    int objReturn = m_objInnerService.SlpLineWidth;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLineWidth", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool forwarded in both directions.
        /// </summary>
        public override bool SlpLetterQuality
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpLetterQuality");
                    bool objReturn = m_objInnerService.SlpLetterQuality;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLetterQuality", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The raw bool goes to CallSetProperty, then to the inner service.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "SlpLetterQuality", value);
                    m_objInnerService.SlpLetterQuality = value;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLetterQuality", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Current state read live on each access.
        /// </summary>
        public override bool SlpEmpty
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpEmpty");
                    bool objReturn = m_objInnerService.SlpEmpty;
                    m_objHelper.ReturnFunction(CallIndex, "SlpEmpty", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Current state read live on each access.
        /// </summary>
        public override bool SlpNearEnd
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpNearEnd");
                    bool objReturn = m_objInnerService.SlpNearEnd;
                    m_objHelper.ReturnFunction(CallIndex, "SlpNearEnd", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int pass-through.
        /// </summary>
        public override int SlpSidewaysMaxLines
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpSidewaysMaxLines");
                    int objReturn = m_objInnerService.SlpSidewaysMaxLines;
                    m_objHelper.ReturnFunction(CallIndex, "SlpSidewaysMaxLines", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int pass-through.
        /// </summary>
        public override int SlpSidewaysMaxChars
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpSidewaysMaxChars");
                    int objReturn = m_objInnerService.SlpSidewaysMaxChars;
                    m_objHelper.ReturnFunction(CallIndex, "SlpSidewaysMaxChars", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int pass-through.
        /// </summary>
        public override int SlpMaxLines
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpMaxLines");
                    int objReturn = m_objInnerService.SlpMaxLines;
                    m_objHelper.ReturnFunction(CallIndex, "SlpMaxLines", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only int pass-through.
        /// </summary>
        public override int SlpLinesNearEndToEnd
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpLinesNearEndToEnd");
                    int objReturn = m_objInnerService.SlpLinesNearEndToEnd;
                    m_objHelper.ReturnFunction(CallIndex, "SlpLinesNearEndToEnd", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Rotation array shared by reference with the helper and the caller.
        /// </summary>
        public override Rotation[] SlpBarCodeRotationList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpBarCodeRotationList");
                    Rotation[] objReturn = m_objInnerService.SlpBarCodeRotationList;
                    m_objHelper.ReturnFunction(CallIndex, "SlpBarCodeRotationList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Rotation array shared by reference with the helper and the caller.
        /// </summary>
        public override Rotation[] SlpBitmapRotationList
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpBitmapRotationList");
                    Rotation[] objReturn = m_objInnerService.SlpBitmapRotationList;
                    m_objHelper.ReturnFunction(CallIndex, "SlpBitmapRotationList", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-only here; changing the side goes through ChangePrintSide below, and this getter
        /// reads whatever the inner service then reports.
        /// </summary>
        public override PrinterSide SlpPrintSide
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpPrintSide");
                    PrinterSide objReturn = m_objInnerService.SlpPrintSide;
                    m_objHelper.ReturnFunction(CallIndex, "SlpPrintSide", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Cartridge state enum reported raw.
        /// </summary>
        public override PrinterCartridgeStates SlpCartridgeState
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpCartridgeState");
                    PrinterCartridgeStates objReturn = m_objInnerService.SlpCartridgeState;
                    m_objHelper.ReturnFunction(CallIndex, "SlpCartridgeState", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write PrinterColors value forwarded unchecked against CapSlpColor.
        /// </summary>
        public override PrinterColors SlpCurrentCartridge
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "SlpCurrentCartridge");
                    PrinterColors objReturn = m_objInnerService.SlpCurrentCartridge;
                    m_objHelper.ReturnFunction(CallIndex, "SlpCurrentCartridge", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "SlpCurrentCartridge", value);
                    m_objInnerService.SlpCurrentCartridge = value;
                    m_objHelper.ReturnFunction(CallIndex, "SlpCurrentCartridge", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read on demand from the inner service; the wrapper keeps no output identifiers of its
        /// own, so relating this number to OutputCompleteEvent is left to the caller.
        /// </summary>
        public override int OutputId
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "OutputId");
                    int objReturn = m_objInnerService.OutputId;
                    m_objHelper.ReturnFunction(CallIndex, "OutputId", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// PowerReporting enum reported raw.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapPowerReporting");
                    PowerReporting objReturn = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(CallIndex, "CapPowerReporting", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; the statistics methods below are forwarded without consulting it.
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapStatisticsReporting");
                    bool objReturn = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(CallIndex, "CapStatisticsReporting", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Capability flag; UpdateStatistics and UpdateStatistic are forwarded without consulting
        /// it.
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CapUpdateStatistics");
                    bool objReturn = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(CallIndex, "CapUpdateStatistics", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// String read from the inner service; CheckHealth is forwarded separately and does not
        /// read this property itself.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "CheckHealthText");
                    string objReturn = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(CallIndex, "CheckHealthText", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read from the inner service; the wrapper does not track claims, so this always reflects
        /// whatever the inner service reports.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "Claimed");
                    bool objReturn = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(CallIndex, "Claimed", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// String pass-through, null included.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "DeviceDescription");
                    string objReturn = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(CallIndex, "DeviceDescription", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool; enabling and disabling happen only in the inner service, with the
        /// wrapper recording the change.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "DeviceEnabled");
                    bool objReturn = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(CallIndex, "DeviceEnabled", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // The raw bool is announced before the inner write, so an attempt to enable that the
            // inner service refuses still appears before the exception report.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
                    m_objHelper.ReturnFunction(CallIndex, "DeviceEnabled", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read from the inner service rather than from m_strDeviceName, so the two can differ.
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "DeviceName");
                    string objReturn = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(CallIndex, "DeviceName", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write bool forwarded to the inner service; the relay handlers below do not check
        /// it, so any holding back of events depends on the inner service.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "FreezeEvents");
                    bool objReturn = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(CallIndex, "FreezeEvents", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;
                    m_objHelper.ReturnFunction(CallIndex, "FreezeEvents", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Read-write enum forwarded in both directions with a boxed value for the helper.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PowerNotify");
                    PowerNotification objReturn = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(CallIndex, "PowerNotify", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
            // Announce, write, confirm.
            set
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(CallIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;
                    m_objHelper.ReturnFunction(CallIndex, "PowerNotify", false, null);
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Current power state enum read live and reported raw.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "PowerState");
                    PowerState objReturn = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(CallIndex, "PowerState", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// String pass-through from the inner service; the wrapper does not describe itself.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "ServiceObjectDescription");
                    string objReturn = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(CallIndex, "ServiceObjectDescription", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the inner service's Version object; the helper receives the same reference.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "ServiceObjectVersion");
                    Version objReturn = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(CallIndex, "ServiceObjectVersion", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// ControlState read live from the inner service; the wrapper keeps no state machine of its
        /// own.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long CallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(CallIndex, "State");
                    ControlState objReturn = m_objInnerService.State;
                    m_objHelper.ReturnFunction(CallIndex, "State", true, objReturn);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    this.m_objHelper.ThrowException(CallIndex, ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// From here the methods report completion with ReturnFunction and false rather than
        /// CallEndMethod. Arguments are boxed into an object array in parameter order, station
        /// first and then data.
        /// </summary>
        public override void ValidateData(PrinterStation station, string data)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ValidateData", new Object[] { station, data });
                m_objInnerService.ValidateData(station, data);
                m_objHelper.ReturnFunction(CallIndex, "ValidateData", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Both enum arguments are boxed in order; the wrapper does not track whether a transaction
        /// is open.
        /// </summary>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "TransactionPrint", new Object[] { station, control });
                m_objInnerService.TransactionPrint(station, control);
                m_objHelper.ReturnFunction(CallIndex, "TransactionPrint", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Location and data are recorded in order and then forwarded unchanged.
        /// </summary>
        public override void SetLogo(PrinterLogoLocation location, string data)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "SetLogo", new Object[] { location, data });
                m_objInnerService.SetLogo(location, data);
                m_objHelper.ReturnFunction(CallIndex, "SetLogo", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// All five arguments are boxed into the array in parameter order, so the helper sees the
        /// bitmap number first and the alignment last.
        /// </summary>
        public override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, int width, int alignment)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "SetBitmap", new Object[] { bitmapNumber, station, fileName, width, alignment });
                m_objInnerService.SetBitmap(bitmapNumber, station, fileName, width, alignment);
                m_objHelper.ReturnFunction(CallIndex, "SetBitmap", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Station and rotation are recorded and forwarded; the wrapper applies nothing itself.
        /// </summary>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "RotatePrint", new Object[] { station, rotation });
                m_objInnerService.RotatePrint(station, rotation);
                m_objHelper.ReturnFunction(CallIndex, "RotatePrint", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Both data strings are placed in the array after the station value, in the order they are
        /// passed to the inner call.
        /// </summary>
        public override void PrintTwoNormal(PrinterStation stations, string data1, string data2)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "PrintTwoNormal", new Object[] { stations, data1, data2 });
                m_objInnerService.PrintTwoNormal(stations, data1, data2);
                m_objHelper.ReturnFunction(CallIndex, "PrintTwoNormal", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The data string is recorded as given, null included, before the inner call sees it.
        /// </summary>
        public override void PrintNormal(PrinterStation station, string data)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "PrintNormal", new Object[] { station, data });
                m_objInnerService.PrintNormal(station, data);
                m_objHelper.ReturnFunction(CallIndex, "PrintNormal", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as PrintNormal; the inner service decides how the two differ.
        /// </summary>
        public override void PrintImmediate(PrinterStation station, string data)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "PrintImmediate", new Object[] { station, data });
                m_objInnerService.PrintImmediate(station, data);
                m_objHelper.ReturnFunction(CallIndex, "PrintImmediate", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The Bitmap reference is placed in the argument array, so the helper and the inner
        /// service work on the same object; the wrapper neither copies nor disposes it.
        /// </summary>
        public override void PrintMemoryBitmap(PrinterStation station, Bitmap objData, int width, int alignment)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "PrintMemoryBitmap", new Object[] { station, objData, width, alignment });
                m_objInnerService.PrintMemoryBitmap(station, objData, width, alignment);
                m_objHelper.ReturnFunction(CallIndex, "PrintMemoryBitmap", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The file name is recorded and forwarded; the wrapper does not open or check the file.
        /// </summary>
        public override void PrintBitmap(PrinterStation station, string fileName, int width, int alignment)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "PrintBitmap", new Object[] { station, fileName, width, alignment });
                m_objInnerService.PrintBitmap(station, fileName, width, alignment);
                m_objHelper.ReturnFunction(CallIndex, "PrintBitmap", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The seven arguments are boxed in parameter order, ints and enums alike, and then
        /// forwarded unchanged.
        /// </summary>
        public override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "PrintBarCode", new Object[] { station, data, symbology, height, width, alignment, textPosition });
                m_objInnerService.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
                m_objHelper.ReturnFunction(CallIndex, "PrintBarCode", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The single enum argument is boxed into a one-element array.
        /// </summary>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "MarkFeed", new Object[] { type });
                m_objInnerService.MarkFeed(type);
                m_objHelper.ReturnFunction(CallIndex, "MarkFeed", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// No arguments, so CallMethod receives null rather than an empty array.
        /// </summary>
        public override void EndRemoval()
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "EndRemoval", null);
                m_objInnerService.EndRemoval();
                m_objHelper.ReturnFunction(CallIndex, "EndRemoval", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// No arguments; null is sent to CallMethod.
        /// </summary>
        public override void EndInsertion()
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "EndInsertion", null);
                m_objInnerService.EndInsertion();
                m_objHelper.ReturnFunction(CallIndex, "EndInsertion", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The percentage is forwarded as given; any range check is left to the inner service.
        /// </summary>
        public override void CutPaper(int percentage)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "CutPaper", new Object[] { percentage });
                m_objInnerService.CutPaper(percentage);
                m_objHelper.ReturnFunction(CallIndex, "CutPaper", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The side enum is recorded and forwarded; SlpPrintSide reads the result afterwards.
        /// </summary>
        public override void ChangePrintSide(PrinterSide side)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ChangePrintSide", new Object[] { side });
                m_objInnerService.ChangePrintSide(side);
                m_objHelper.ReturnFunction(CallIndex, "ChangePrintSide", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The timeout is boxed and forwarded; the wrapper adds no wait of its own, so the call
        /// takes as long as the inner call does.
        /// </summary>
        public override void BeginRemoval(int timeout)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "BeginRemoval", new Object[] { timeout });
                m_objInnerService.BeginRemoval(timeout);
                m_objHelper.ReturnFunction(CallIndex, "BeginRemoval", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same as BeginRemoval: the timeout is recorded and the inner service does the waiting.
        /// </summary>
        public override void BeginInsertion(int timeout)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "BeginInsertion", new Object[] { timeout });
                m_objInnerService.BeginInsertion(timeout);
                m_objHelper.ReturnFunction(CallIndex, "BeginInsertion", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// No arguments; null is sent to CallMethod.
        /// </summary>
        public override void ClearOutput()
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ClearOutput", null);
                m_objInnerService.ClearOutput();
                m_objHelper.ReturnFunction(CallIndex, "ClearOutput", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// This overload and the array overload below both report the name "UpdateStatistics", so
        /// only the argument array tells them apart.
        /// </summary>
        public override void UpdateStatistics (StatisticCategories statistics, object value)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "UpdateStatistics", new Object[] { statistics, value });
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(CallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The whole Statistic array is the single element of the argument array, shared by
        /// reference.
        /// </summary>
        public override void UpdateStatistics (Statistic[] statistics)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "UpdateStatistics", new Object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(CallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Name and value are boxed in order and forwarded.
        /// </summary>
        public override void UpdateStatistic (string name, object value)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "UpdateStatistic", new Object[] { name, value });
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(CallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The returned string is reported and then returned unchanged.
        /// </summary>
        public override string RetrieveStatistic (string statistic)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "RetrieveStatistic", new Object[] { statistic });
                string objReturn = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(CallIndex, "RetrieveStatistic", true, objReturn);
                return objReturn;
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Three overloads share the name "RetrieveStatistics"; this one puts the string array, as
        /// one element, in the argument array.
        /// </summary>
        public override string RetrieveStatistics (string[] statistics)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "RetrieveStatistics", new Object[] { statistics });
                string objReturn = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(CallIndex, "RetrieveStatistics", true, objReturn);
                return objReturn;
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same reported name as the other overloads; the argument is the boxed category enum.
        /// </summary>
        public override string RetrieveStatistics (StatisticCategories statistics)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "RetrieveStatistics", new Object[] { statistics });
                string objReturn = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(CallIndex, "RetrieveStatistics", true, objReturn);
                return objReturn;
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Parameterless overload; null is sent to CallMethod, and the returned string is reported.
        /// </summary>
        public override string RetrieveStatistics ()
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "RetrieveStatistics", null);
                string objReturn = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(CallIndex, "RetrieveStatistics", true, objReturn);
                return objReturn;
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The single statistic name is recorded and forwarded.
        /// </summary>
        public override void ResetStatistic (string statistic)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ResetStatistic", new Object[] { statistic });
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(CallIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Like RetrieveStatistics, the ResetStatistics overloads share one reported name, told
        /// apart by their arguments.
        /// </summary>
        public override void ResetStatistics (string[] statistics)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ResetStatistics", new Object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(CallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The category enum is boxed as the single argument.
        /// </summary>
        public override void ResetStatistics (StatisticCategories statistics)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ResetStatistics", new Object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(CallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Parameterless overload; null is sent to CallMethod.
        /// </summary>
        public override void ResetStatistics ()
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "ResetStatistics", null);
                m_objInnerService.ResetStatistics();
                m_objHelper.ReturnFunction(CallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Released through the inner service only; the wrapper changes none of its own state.
        /// </summary>
        public override void Release ()
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "Release", null);
                m_objInnerService.Release();
                m_objHelper.ReturnFunction(CallIndex, "Release", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The command, data and object are recorded in order; obj is the same reference the inner
        /// service receives. Whatever DirectIO returns is reported and then returned unchanged.
        /// </summary>
        public override DirectIOData DirectIO (int command, int data, object obj)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "DirectIO", new Object[] { command, data, obj });
                DirectIOData objReturn = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(CallIndex, "DirectIO", true, objReturn);
                return objReturn;
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Only this method, apart from Close, changes the trace lifecycle: it reads three
        /// configuration entries, initialises and starts the helper, and only then forwards Open
        /// under a call number. The configuration entries are read even when tracing will end up
        /// disabled.
        /// </summary>
        public override void Open ()
        {
            // The three entries are read by key; a key that is absent yields null here, which the
            // check below turns into tracing disabled.
            string FilePath = GetConfigurationProperty("mivolix.trace.file");
            string MaxSize = GetConfigurationProperty("mivolix.trace.max.size");
            string TraceValid = GetConfigurationProperty("mivolix.tracing");

            // 適正チェック
            int iMaxSize = 0;
            // Defaults passed to StartTrace when a setting is missing or malformed: tracing
            // disabled and a size of 0.
            bool bTraceValid = false;
            // All three entries must be present; if any is null, parsing is skipped and the
            // defaults stay, for example a configured file with no size entry still leaves tracing
            // off.
            if (FilePath != null && MaxSize != null && TraceValid != null)
            {
                try
                {
                    // The configured size is multiplied by 1024, so a value of 512 gives 524288; a
                    // non-numeric value such as "512K" throws and lands in the catch.
                    iMaxSize = int.Parse(MaxSize) * 1024;
                    // Boolean.Parse accepts "true" or "false" in any letter case, with surrounding
                    // white space; "1" or "yes" throws, which turns tracing off.
                    bTraceValid = Boolean.Parse(TraceValid);
                }
                catch
                {
                    // Only the flag is reset here, so if the size parsed but the flag did not,
                    // iMaxSize keeps its computed value while tracing is off.
                    bTraceValid = false;
                }
            }

            // The logical name is read separately and can be null; it goes to the helper with the
            // category and device name.
            string LogicalName = GetConfigurationProperty("LogicalName");
            // Device information is set before StartTrace, and both run before the Open call is
            // announced, so the helper is fully set up when CallMethod for Open arrives.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, LogicalName);
            m_objHelper.StartTrace(bTraceValid, FilePath, iMaxSize);

            // The number is taken after StartTrace, so it reflects the trace mode just applied
            // rather than the state before Open.
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "Open", null);
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(CallIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                // On a failed Open the trace is ended after the exception is reported, so the
                // helper is started and ended within this single call; a later Open starts it
                // again.
                m_objHelper.EndTrace();
                throw ex;
            }
        }

        /// <summary>
        /// Ends the trace only after the inner Close and its ReturnFunction have both succeeded; if
        /// either throws, the exception is reported and rethrown and EndTrace is not called here.
        /// </summary>
        public override void Close ()
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(CallIndex, "Close", false, null);
                // EndTrace comes last, after the Close record, so that record is made while the
                // trace is still running.
                m_objHelper.EndTrace();
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The timeout is boxed and forwarded; the claim itself is held by the inner service.
        /// </summary>
        public override void Claim (int timeout)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "Claim", new Object[] { timeout });
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(CallIndex, "Claim", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// The level enum is recorded and the returned text is reported, then returned unchanged.
        /// </summary>
        public override string CheckHealth (HealthCheckLevel level)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "CheckHealth", new Object[] { level });
                string objReturn = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(CallIndex, "CheckHealth", true, objReturn);
                return objReturn;
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Private list of this wrapper's own subscribers; the public event below routes add and
        /// remove to it, and the relay handler invokes it.
        /// </summary>
        private event OutputCompleteEventHandler TraceOutputCompleteEvent;
        /// <summary>
        /// Custom accessors keep exactly one relay handler on the inner event while this wrapper
        /// has any subscriber, rather than passing subscribers straight through, so each event goes
        /// through the handler that reports it.
        /// </summary>
        public override event OutputCompleteEventHandler OutputCompleteEvent
        {
            add
            {
                // The relay is attached only when the list goes from empty to non-empty, so adding
                // two subscribers still attaches it once and each event is reported once.
                if (TraceOutputCompleteEvent == null)
                {
                    m_objInnerService.OutputCompleteEvent +=
                        new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
                // The subscriber is added after the relay is attached; an event raised in between
                // finds the list still empty and is reported without being invoked.
                TraceOutputCompleteEvent += value;
            }
            remove
            {
                // Removing a delegate that was never added leaves the list unchanged.
                TraceOutputCompleteEvent -= value;
                // Once the last subscriber is gone the relay is detached; the new delegate
                // compares equal to the one attached earlier because delegate equality uses the
                // target and method, so -= removes the original.
                if (TraceOutputCompleteEvent == null)
                {
                    m_objInnerService.OutputCompleteEvent -=
                            new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
            }
        }

        /// <summary>
        /// Records the event, invokes this wrapper's subscribers with the inner service's sender
        /// and arguments, then records the end of the event; a subscriber therefore sees the inner
        /// service, not the wrapper, as sender.
        /// </summary>
        private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(CallIndex, "OutputCompleteEvent", e);
                // The null check covers an event that arrives after the last subscriber has been
                // removed but before the relay is detached.
                if (TraceOutputCompleteEvent != null)
                {
                    TraceOutputCompleteEvent.Invoke(sender, e);
                }
                // EndEvent runs only after every subscriber has returned; if a subscriber throws,
                // EndEvent is skipped and the exception is reported and rethrown back into the
                // inner service's raising code.
                m_objHelper.EndEvent(CallIndex, "OutputCompleteEvent", e);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Subscriber list for ErrorEvent, managed in the same way as TraceOutputCompleteEvent.
        /// </summary>
        private event DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// One relay handler on the inner ErrorEvent while any subscriber exists, attached on the
        /// first add and detached on the last remove.
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                // Attaches the relay only for the first subscriber, so the inner event never holds
                // more than one copy of it from this wrapper.
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent +=
                        new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
            }
            remove
            {
                // The subscriber is removed first, so the null check below sees the list after
                // removal.
                TraceErrorEvent -= value;
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -=
                                new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        /// <summary>
        /// The same event arguments object is passed to the helper, to every subscriber and to
        /// EndEvent, in that order; changes a subscriber makes to it are therefore visible to
        /// EndEvent and to the inner service after the handler returns.
        /// </summary>
        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(CallIndex, "ErrorEvent", e);
                if (TraceErrorEvent != null)
                {
                    // Invoking the multicast delegate calls subscribers in the order they were
                    // added; an exception in one stops the rest.
                    TraceErrorEvent.Invoke(sender, e);
                }
                m_objHelper.EndEvent(CallIndex, "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Subscriber list for DirectIOEvent, managed like the other relayed events.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// Same attach-on-first, detach-on-last scheme as the other events.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                if (TraceDirectIOEvent == null)
                {
                    // A new delegate for the private relay method is attached only when no
                    // subscriber existed before.
                    m_objInnerService.DirectIOEvent +=
                        new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                TraceDirectIOEvent += value;
            }
            remove
            {
                // Remove runs without a lock, like the other event accessors; the delegate list
                // itself is replaced, not mutated, on each add or remove.
                TraceDirectIOEvent -= value;
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -=
                                new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// Records the DirectIO event, passes it to subscribers with the arguments object
        /// unchanged, then records its end under the same number.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(CallIndex, "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    // Subscribers receive the inner service as sender and the same arguments
                    // object the helper saw.
                    TraceDirectIOEvent.Invoke(sender, e);
                }
                m_objHelper.EndEvent(CallIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Subscriber list for StatusUpdateEvent, managed like the other relayed events.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// Relay attached on the first add and detached when the last subscriber is removed.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (TraceStatusUpdateEvent == null)
                {
                    // The relay is attached once, however many subscribers are added later.
                    m_objInnerService.StatusUpdateEvent +=
                        new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                // After removal, an empty list detaches the relay so the inner service stops
                // calling this wrapper.
                TraceStatusUpdateEvent -= value;
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -=
                                new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        /// <summary>
        /// Records the status update, relays it to subscribers, and records its end; a failure
        /// anywhere in the sequence is reported under the event's number and rethrown.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(CallIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent.Invoke(sender, e);
                }
                // Reached only if every subscriber returned normally.
                m_objHelper.EndEvent(CallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }
        
        /// <summary>
        /// All six arguments are boxed in parameter order and forwarded unchanged; the wrapper does
        /// not check the direction against CapRecRuledLine or CapSlpRuledLine, nor the position
        /// list format.
        /// </summary>
        public override void DrawRuledLine (PrinterStation station, string positionList, LineDirection direction, int lineWidth, LineStyle style, int lineColor)
        {
            long CallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(CallIndex, "DrawRuledLine", new Object[] { station, positionList, direction, lineWidth, style, lineColor });
                m_objInnerService.DrawRuledLine(station, positionList, direction, lineWidth, style, lineColor);
                m_objHelper.ReturnFunction(CallIndex, "DrawRuledLine", false, null);
            }
            catch (Exception ex)
            {
                this.m_objHelper.ThrowException(CallIndex, ex);
                throw ex;
            }
        }
    }
}
