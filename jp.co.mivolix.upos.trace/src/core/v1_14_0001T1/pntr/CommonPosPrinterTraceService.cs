/*
 * Wraps another PosPrinter service object and forwards every property read, property write, method
 * call and event to it, writing a trace record before and after each forward through a helper
 * object. A subclass supplies the wrapped service in m_objInnerService and a device name; the
 * constructor creates the helper and fixes the device category. Open reads three configuration
 * properties to decide whether tracing is on, where the trace goes and how large it may grow,
 * starts the helper, and only then forwards the call. Close ends the trace after the wrapped Close
 * returns. Each forwarded member draws a number from a static counter shared by all instances, so
 * its entry record and its exit or exception record can be paired in the log. Events are relayed
 * by subscribing to the wrapped service's event only while at least one outside handler is
 * attached.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.pntr
{
    public abstract class CommonPosPrinterTraceService : PosPrinter
    {
        /// <summary>
        /// The service object every member forwards to. The constructor leaves it null, so a
        /// subclass must assign it before any member is used. Otherwise each wrapper fails inside
        /// its try block, and the resulting NullReferenceException is logged and rethrown like any
        /// other failure.
        /// </summary>
        protected PosPrinter m_objInnerService = null;
        /// <summary>
        /// Trace writer used by every member of this instance. It is created in the constructor, so
        /// it is never null during normal calls, and Open starts it with the settings it reads from
        /// configuration.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper = null;
        /// <summary>
        /// Category handed to the helper when Open initializes device information, together with
        /// the device name and logical name. The constructor sets it once, and nothing shown
        /// changes it afterwards.
        /// </summary>
        protected String m_strDeviceCategory = null;
        /// <summary>
        /// Device name passed to the helper in Open. Nothing in this class assigns it, so Open
        /// passes whatever a subclass stored before Open runs, or null if it stored nothing.
        /// </summary>
        protected String m_strDeviceName = null;

        /// <summary>
        /// 処理番号。
        /// </summary>
        protected static long g_lCallIndex = 0;

        /// <summary>
        /// 処理番号用ロック。
        /// </summary>
        protected static Object g_objCountLock = new Object();

        /// <summary>
        /// 処理番号を取得する。
        /// </summary>
        /// <returns>処理番号</returns>
        protected static long GetCallIndexCount()
        {
            // The increment and the read happen under one lock, so no two threads can receive the
            // same number. For example, with the counter at 5, two concurrent callers get 6 and 7
            // in some order. The first number issued is 1, which leaves 0 free to mean an untraced
            // call.
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }

        /// <summary>
        /// The helper is created here, before any other member can run, so GetCallIndex and the
        /// trace calls never meet a null helper. The wrapped service and the device name are left
        /// for a subclass to fill in.
        /// </summary>
        public CommonPosPrinterTraceService()
        {
            m_objHelper = new CommonTraceServiceHelper();
            m_strDeviceCategory = "PosPrinter";
        }

        /// <summary>
        /// Clears both references when the garbage collector finalizes the wrapper. It calls
        /// neither Close nor EndTrace, so a trace left running by a device that was never closed is
        /// not ended here.
        /// </summary>
        ~CommonPosPrinterTraceService()
        {
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// 処理番号を取得する。
        /// </summary>
        protected long GetCallIndex()
        {
            // Returns 0 unless the helper reports trace mode, so the shared counter advances only
            // for traced calls. For example, three untraced calls followed by one traced call
            // raise the counter by one, and the three untraced calls are all logged with number 0.
            // The helper's logging methods are still called in that case; only the number changes.
            long lResult = 0;

            if (m_objHelper.IsTraceMode())
            {
                lResult = GetCallIndexCount();
            }

            return lResult;
        }

        /// <summary>
        /// This is the getter pattern used throughout the class. It takes a call number, logs the
        /// property read, reads the wrapped service, logs the result under the same number and
        /// returns it unchanged. This first group converts the bool to its text, True or False,
        /// before logging, while most getters further down pass the raw value to the helper.
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                // The number is drawn outside the try block so that the catch block can log a
                // failure under the same number as the entry record. If it were drawn inside and
                // the draw failed, the catch would have no number to log.
                long lCallIndex = GetCallIndex();
                try
                {
                    // The read is logged before the wrapped service is touched. A read that throws
                    // therefore still leaves an entry record, followed by the exception record
                    // instead of a return record.
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
                    bool boolResult = m_objInnerService.CapCompareFirmwareVersion;
                    String strResult = boolResult.ToString();
                    // The true flag goes with a value to record. Every member that returns a
                    // result passes true with that result, and every void member or setter passes
                    // false with null.
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    // Any exception, whether it comes from the helper's logging or from the
                    // wrapped service, is recorded under this call number and then thrown again.
                    // The caller therefore receives the same exception object the failing code
                    // raised, and no return record is written for this call.
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapConcurrentPageMode from the wrapped service. As in the getter above, the
        /// value is written to the log as text and returned to the caller as the original bool.
        /// </summary>
        public override bool CapConcurrentPageMode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentPageMode");
                    bool boolResult = m_objInnerService.CapConcurrentPageMode;
                    String strResult = boolResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentPageMode", true, strResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecPageMode. The log receives the text form of the bool, and the caller
        /// receives the value exactly as the wrapped service reported it.
        /// </summary>
        public override bool CapRecPageMode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecPageMode");
                    bool boolResult = m_objInnerService.CapRecPageMode;
                    String strResult = boolResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecPageMode", true, strResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpPageMode with the same log-then-return sequence. If the wrapped read
        /// throws, only the entry and exception records appear for this number.
        /// </summary>
        public override bool CapSlpPageMode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpPageMode");
                    bool boolResult = m_objInnerService.CapSlpPageMode;
                    String strResult = boolResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpPageMode", true, strResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapUpdateFirmware. Like the other capability getters, it has no setter
        /// override, so the wrapper only reads and logs the value.
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
                    bool boolResult = m_objInnerService.CapUpdateFirmware;
                    String strResult = boolResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards PageModeArea as a Point. Unlike the bool getters just above, the Point is
        /// handed to the helper as a value rather than as text, so the helper decides how its X and
        /// Y appear in the log.
        /// </summary>
        public override System.Drawing.Point PageModeArea
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PageModeArea");
                    System.Drawing.Point objResult = m_objInnerService.PageModeArea;
                    // The Point is a value type, so it is boxed when passed to the helper. The
                    // copy returned to the caller is the one read on the line above, not anything
                    // the helper saw.
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeArea", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards PageModeDescriptor. The enum is logged through ToString, which gives the member
        /// name where the value matches one and the number otherwise; the enum value itself is
        /// returned unchanged.
        /// </summary>
        public override PageModeDescriptors PageModeDescriptor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PageModeDescriptor");
                    PageModeDescriptors nResult = m_objInnerService.PageModeDescriptor;
                    // The text conversion happens before ReturnFunction, so an unexpected value
                    // still produces a return record, written as its number rather than a name.
                    String strResult = nResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeDescriptor", true, strResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write PageModeHorizontalPosition. The getter logs the int as text. The setter logs
        /// the requested value before assigning it, so a value the wrapped service rejects still
        /// appears in the trace, followed by the exception record.
        /// </summary>
        public override int PageModeHorizontalPosition
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PageModeHorizontalPosition");
                    // Reads the position once and reuses that value for both the log text and the
                    // return value. The logged and returned positions therefore always agree, even
                    // if the device moves between calls.
                    int nResult = m_objInnerService.PageModeHorizontalPosition;
                    String strResult = nResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeHorizontalPosition", true, strResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The setter uses its own call number, separate from any getter call. A read followed
            // by a write of this property therefore appears as two numbered pairs in the log.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The value is logged before it is forwarded, so the trace shows what the
                    // application asked for even when the assignment throws.
                    m_objHelper.CallSetProperty(lCallIndex, "PageModeHorizontalPosition", value.ToString());
                    m_objInnerService.PageModeHorizontalPosition = value;
                    // Setters report completion with false and null, the same pair every void
                    // member here uses, since there is no result to record.
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeHorizontalPosition", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write PageModePrintArea. The Rectangle is passed to the helper as a boxed value in
        /// both directions, unlike the horizontal position above, which is converted to text first.
        /// </summary>
        public override System.Drawing.Rectangle PageModePrintArea
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PageModePrintArea");
                    System.Drawing.Rectangle objResult = m_objInnerService.PageModePrintArea;
                    // The Rectangle read from the wrapped service is logged and then returned as
                    // the same struct value, without being turned into text first.
                    m_objHelper.ReturnFunction(lCallIndex, "PageModePrintArea", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Each assignment of the print area gets a fresh call number. Setting it twice in a
            // row, for example, logs two separate numbered entry and exit pairs.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The Rectangle itself is handed to the helper here, not its ToString text as
                    // the int and enum setters nearby do.
                    m_objHelper.CallSetProperty(lCallIndex, "PageModePrintArea", value);
                    m_objInnerService.PageModePrintArea = value;
                    m_objHelper.ReturnFunction(lCallIndex, "PageModePrintArea", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write PageModePrintDirection. Both the getter and the setter convert the enum to
        /// text for logging, while the wrapped service always receives and returns the enum value
        /// itself.
        /// </summary>
        public override PageModePrintDirection PageModePrintDirection
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PageModePrintDirection");
                    PageModePrintDirection nResult = m_objInnerService.PageModePrintDirection;
                    String strResult = nResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "PageModePrintDirection", true, strResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // A failed assignment leaves the entry record with the requested direction and then
            // the exception record. The caller sees the exception and the wrapped service's state
            // is whatever it kept.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PageModePrintDirection", value.ToString());
                    m_objInnerService.PageModePrintDirection = value;
                    m_objHelper.ReturnFunction(lCallIndex, "PageModePrintDirection", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write PageModeStation. The PrinterStation value is logged as text in both
        /// directions and passed through unchanged.
        /// </summary>
        public override PrinterStation PageModeStation
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PageModeStation");
                    PrinterStation nResult = m_objInnerService.PageModeStation;
                    String strResult = nResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeStation", true, strResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The station is converted to text once, for the entry record. The original enum value
            // is what reaches the wrapped service.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PageModeStation", value.ToString());
                    m_objInnerService.PageModeStation = value;
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeStation", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write PageModeVerticalPosition, handled the same way as the horizontal position: it
        /// is logged as text, and the setter logs the value before assigning it.
        /// </summary>
        public override int PageModeVerticalPosition
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PageModeVerticalPosition");
                    int nResult = m_objInnerService.PageModeVerticalPosition;
                    String strResult = nResult.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeVerticalPosition", true, strResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The setter draws its number before any logging, so even a failure inside
            // CallSetProperty is recorded under a valid call number.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PageModeVerticalPosition", value.ToString());
                    m_objInnerService.PageModeVerticalPosition = value;
                    m_objHelper.ReturnFunction(lCallIndex, "PageModeVerticalPosition", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Methods follow the property pattern, with CallMethod for the entry record. This method
        /// and the next three close with CallEndMethod and repeat their argument, whereas the later
        /// methods close with ReturnFunction.
        /// </summary>
        public override void ClearPrintArea()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Here null stands for an empty argument list, as in the other parameterless
                // methods of the class.
                m_objHelper.CallMethod(lCallIndex, "ClearPrintArea", null);
                m_objInnerService.ClearPrintArea();
                // The closing record is written only after the wrapped call returns. A throw skips
                // it and goes straight to the exception record.
                m_objHelper.CallEndMethod(lCallIndex, "ClearPrintArea", null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards CompareFirmwareVersion. The closing record carries both the file name and the
        /// comparison result, and the result is then returned exactly as the wrapped service
        /// produced it.
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
                CompareFirmwareResult objResult = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // The file name is logged a second time here, together with the result, so the
                // exit record can be read on its own without the entry record.
                m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, objResult);
                return objResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards PageModePrint. The control value is converted to text twice, once for each
        /// record, and both texts match because the enum value does not change between them.
        /// </summary>
        public override void PageModePrint(PageModePrintControl control)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The control argument is a value-type enum, so calling ToString on it cannot
                // throw for a null argument.
                m_objHelper.CallMethod(lCallIndex, "PageModePrint", control.ToString());
                m_objInnerService.PageModePrint(control);
                m_objHelper.CallEndMethod(lCallIndex, "PageModePrint", control.ToString());
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards UpdateFirmware and closes the trace with CallEndMethod, repeating the file
        /// name. There is no result to log.
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long lCallIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // This line is reached only after the wrapped update returns normally. A failing
                // update is logged by the catch block instead.
                m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards CapCharacterSet. The enum value is passed to the helper as a boxed value
        /// instead of text.
        /// </summary>
        public override CharacterSetCapability CapCharacterSet
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCharacterSet");
                    CharacterSetCapability objResult = m_objInnerService.CapCharacterSet;
                    // The same value that was logged is returned. The wrapper does not map or
                    // check it.
                    m_objHelper.ReturnFunction(lCallIndex, "CapCharacterSet", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }


        /// <summary>
        /// From here on, getters pass the bool itself to ReturnFunction instead of its ToString
        /// text, so the helper receives a boxed bool.
        /// </summary>
        public override bool CapConcurrentJrnRec
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentJrnRec");
                    bool boolResult = m_objInnerService.CapConcurrentJrnRec;
                    // The boxed bool is what reaches the helper. Formatting it for the log is left
                    // to the helper.
                    m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentJrnRec", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapConcurrentJrnSlp unchanged. The entry and exit records share one call
        /// number, or both carry 0 when the helper is not in trace mode.
        /// </summary>
        public override bool CapConcurrentJrnSlp
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentJrnSlp");
                    bool boolResult = m_objInnerService.CapConcurrentJrnSlp;
                    m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentJrnSlp", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapConcurrentRecSlp with the read-log-return sequence and no caching; every
        /// access reaches the wrapped service again.
        /// </summary>
        public override bool CapConcurrentRecSlp
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentRecSlp");
                    bool boolResult = m_objInnerService.CapConcurrentRecSlp;
                    m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentRecSlp", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapCoverSensor. Each read is logged separately, so polling this property in a
        /// loop adds one numbered pair to the log per poll.
        /// </summary>
        public override bool CapCoverSensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCoverSensor");
                    bool boolResult = m_objInnerService.CapCoverSensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapCoverSensor", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapMapCharacterSet, the read-only counterpart to the MapCharacterSet property
        /// further down. This one has no setter.
        /// </summary>
        public override bool CapMapCharacterSet
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapMapCharacterSet");
                    bool boolResult = m_objInnerService.CapMapCharacterSet;
                    m_objHelper.ReturnFunction(lCallIndex, "CapMapCharacterSet", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapTransaction. A failure in the wrapped read is logged and rethrown, and no
        /// default value is substituted.
        /// </summary>
        public override bool CapTransaction
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapTransaction");
                    bool boolResult = m_objInnerService.CapTransaction;
                    m_objHelper.ReturnFunction(lCallIndex, "CapTransaction", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnPresent unchanged. The wrapper adds only the two log records around the
        /// read.
        /// </summary>
        public override bool CapJrnPresent
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnPresent");
                    bool boolResult = m_objInnerService.CapJrnPresent;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnPresent", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrn2Color. Like every bool getter from CapConcurrentJrnRec onward, it logs
        /// the raw bool.
        /// </summary>
        public override bool CapJrn2Color
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrn2Color");
                    bool boolResult = m_objInnerService.CapJrn2Color;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrn2Color", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnBold with the standard getter sequence and the same exception handling.
        /// </summary>
        public override bool CapJrnBold
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnBold");
                    bool boolResult = m_objInnerService.CapJrnBold;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnBold", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnDHigh, logging the read and the value under one call number.
        /// </summary>
        public override bool CapJrnDHigh
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnDHigh");
                    bool boolResult = m_objInnerService.CapJrnDHigh;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnDHigh", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnDWide. The wrapped service is read exactly once per access.
        /// </summary>
        public override bool CapJrnDWide
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnDWide");
                    bool boolResult = m_objInnerService.CapJrnDWide;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnDWide", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnDWideDHigh unchanged. It is logged the same way as the two neighbouring
        /// capability reads.
        /// </summary>
        public override bool CapJrnDWideDHigh
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnDWideDHigh");
                    bool boolResult = m_objInnerService.CapJrnDWideDHigh;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnDWideDHigh", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnEmptySensor. If the wrapped service throws, the exception is logged and
        /// then passed on to the caller.
        /// </summary>
        public override bool CapJrnEmptySensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnEmptySensor");
                    bool boolResult = m_objInnerService.CapJrnEmptySensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnEmptySensor", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnItalic. The wrapper neither caches nor alters the value.
        /// </summary>
        public override bool CapJrnItalic
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnItalic");
                    bool boolResult = m_objInnerService.CapJrnItalic;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnItalic", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnNearEndSensor, logging entry and result under a shared call number.
        /// </summary>
        public override bool CapJrnNearEndSensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnNearEndSensor");
                    bool boolResult = m_objInnerService.CapJrnNearEndSensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnNearEndSensor", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnUnderline with the standard read-log-return sequence.
        /// </summary>
        public override bool CapJrnUnderline
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnUnderline");
                    bool boolResult = m_objInnerService.CapJrnUnderline;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnUnderline", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnCartridgeSensor. The enum is handed to the helper boxed, so the helper
        /// decides whether it is written as a name or a number.
        /// </summary>
        public override PrinterCartridgeSensors CapJrnCartridgeSensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnCartridgeSensor");
                    PrinterCartridgeSensors nResult = m_objInnerService.CapJrnCartridgeSensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnCartridgeSensor", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapJrnColor. Like the cartridge sensor above, the enum is logged as a boxed
        /// value rather than as text.
        /// </summary>
        public override PrinterColors CapJrnColor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapJrnColor");
                    PrinterColors nResult = m_objInnerService.CapJrnColor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapJrnColor", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecPresent. This is the first of the Rec capability getters, all of which
        /// use the raw-value logging form.
        /// </summary>
        public override bool CapRecPresent
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecPresent");
                    bool boolResult = m_objInnerService.CapRecPresent;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecPresent", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRec2Color unchanged. Only the log records are added around the read.
        /// </summary>
        public override bool CapRec2Color
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRec2Color");
                    bool boolResult = m_objInnerService.CapRec2Color;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRec2Color", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecBarCode. A throw inside the wrapped read leaves an entry record followed
        /// by an exception record under the same number.
        /// </summary>
        public override bool CapRecBarCode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecBarCode");
                    bool boolResult = m_objInnerService.CapRecBarCode;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecBarCode", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecBitmap with the standard getter sequence.
        /// </summary>
        public override bool CapRecBitmap
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecBitmap");
                    bool boolResult = m_objInnerService.CapRecBitmap;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecBitmap", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecBold. The value is read once and used for both the log record and the
        /// return value.
        /// </summary>
        public override bool CapRecBold
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecBold");
                    bool boolResult = m_objInnerService.CapRecBold;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecBold", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecDHigh, logging the boxed bool.
        /// </summary>
        public override bool CapRecDHigh
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecDHigh");
                    bool boolResult = m_objInnerService.CapRecDHigh;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecDHigh", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecDWide unchanged, with its own call number.
        /// </summary>
        public override bool CapRecDWide
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecDWide");
                    bool boolResult = m_objInnerService.CapRecDWide;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecDWide", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecDWideDHigh, with the same logging and exception path as its neighbours.
        /// </summary>
        public override bool CapRecDWideDHigh
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecDWideDHigh");
                    bool boolResult = m_objInnerService.CapRecDWideDHigh;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecDWideDHigh", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecEmptySensor. No value is substituted on failure; the exception reaches
        /// the caller.
        /// </summary>
        public override bool CapRecEmptySensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecEmptySensor");
                    bool boolResult = m_objInnerService.CapRecEmptySensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecEmptySensor", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecItalic, reading the wrapped service on every access.
        /// </summary>
        public override bool CapRecItalic
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecItalic");
                    bool boolResult = m_objInnerService.CapRecItalic;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecItalic", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecLeft90, logging the read and the result.
        /// </summary>
        public override bool CapRecLeft90
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecLeft90");
                    bool boolResult = m_objInnerService.CapRecLeft90;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecLeft90", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecNearEndSensor unchanged.
        /// </summary>
        public override bool CapRecNearEndSensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecNearEndSensor");
                    bool boolResult = m_objInnerService.CapRecNearEndSensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecNearEndSensor", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecPaperCut. The wrapper does not act on the value; it only logs and returns
        /// it.
        /// </summary>
        public override bool CapRecPaperCut
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecPaperCut");
                    bool boolResult = m_objInnerService.CapRecPaperCut;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecPaperCut", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecRight90 with the standard getter sequence.
        /// </summary>
        public override bool CapRecRight90
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecRight90");
                    bool boolResult = m_objInnerService.CapRecRight90;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecRight90", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecRotate180, logging the boxed bool under this call's number.
        /// </summary>
        public override bool CapRecRotate180
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecRotate180");
                    bool boolResult = m_objInnerService.CapRecRotate180;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecRotate180", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecStamp unchanged.
        /// </summary>
        public override bool CapRecStamp
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecStamp");
                    bool boolResult = m_objInnerService.CapRecStamp;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecStamp", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecUnderline. A failure is logged and rethrown.
        /// </summary>
        public override bool CapRecUnderline
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecUnderline");
                    bool boolResult = m_objInnerService.CapRecUnderline;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecUnderline", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecCartridgeSensor. The enum is passed to the helper boxed.
        /// </summary>
        public override PrinterCartridgeSensors CapRecCartridgeSensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecCartridgeSensor");
                    PrinterCartridgeSensors nResult = m_objInnerService.CapRecCartridgeSensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecCartridgeSensor", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecColor. The returned enum is the one the wrapped service reported.
        /// </summary>
        public override PrinterColors CapRecColor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecColor");
                    PrinterColors nResult = m_objInnerService.CapRecColor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecColor", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecMarkFeed, whose type is the same one MarkFeed later accepts as its
        /// argument.
        /// </summary>
        public override PrinterMarkFeeds CapRecMarkFeed
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecMarkFeed");
                    PrinterMarkFeeds nResult = m_objInnerService.CapRecMarkFeed;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecMarkFeed", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapRecRuledLine. The LineDirection value is logged boxed and returned
        /// unchanged.
        /// </summary>
        public override LineDirection CapRecRuledLine
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapRecRuledLine");
                    LineDirection nResult = m_objInnerService.CapRecRuledLine;
                    m_objHelper.ReturnFunction(lCallIndex, "CapRecRuledLine", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpPresent. This is the first of the Slp capability getters, which repeat
        /// the Rec group's pattern.
        /// </summary>
        public override bool CapSlpPresent
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpPresent");
                    bool boolResult = m_objInnerService.CapSlpPresent;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpPresent", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpFullSlip unchanged, with entry and result records.
        /// </summary>
        public override bool CapSlpFullSlip
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpFullSlip");
                    bool boolResult = m_objInnerService.CapSlpFullSlip;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpFullSlip", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlp2Color with the standard getter sequence.
        /// </summary>
        public override bool CapSlp2Color
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlp2Color");
                    bool boolResult = m_objInnerService.CapSlp2Color;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlp2Color", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpBarCode. The wrapped read happens once per access.
        /// </summary>
        public override bool CapSlpBarCode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpBarCode");
                    bool boolResult = m_objInnerService.CapSlpBarCode;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpBarCode", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpBitmap, logging the raw bool.
        /// </summary>
        public override bool CapSlpBitmap
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpBitmap");
                    bool boolResult = m_objInnerService.CapSlpBitmap;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpBitmap", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpBold unchanged.
        /// </summary>
        public override bool CapSlpBold
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpBold");
                    bool boolResult = m_objInnerService.CapSlpBold;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpBold", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpDHigh. On failure, only the entry and exception records are written.
        /// </summary>
        public override bool CapSlpDHigh
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpDHigh");
                    bool boolResult = m_objInnerService.CapSlpDHigh;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpDHigh", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpDWide with the standard sequence.
        /// </summary>
        public override bool CapSlpDWide
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpDWide");
                    bool boolResult = m_objInnerService.CapSlpDWide;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpDWide", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpDWideDHigh unchanged.
        /// </summary>
        public override bool CapSlpDWideDHigh
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpDWideDHigh");
                    bool boolResult = m_objInnerService.CapSlpDWideDHigh;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpDWideDHigh", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpEmptySensor, logging the read and the value.
        /// </summary>
        public override bool CapSlpEmptySensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpEmptySensor");
                    bool boolResult = m_objInnerService.CapSlpEmptySensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpEmptySensor", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpItalic.
        /// </summary>
        public override bool CapSlpItalic
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpItalic");
                    bool boolResult = m_objInnerService.CapSlpItalic;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpItalic", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpLeft90 with the standard getter sequence.
        /// </summary>
        public override bool CapSlpLeft90
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpLeft90");
                    bool boolResult = m_objInnerService.CapSlpLeft90;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpLeft90", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpNearEndSensor unchanged.
        /// </summary>
        public override bool CapSlpNearEndSensor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpNearEndSensor");
                    bool boolResult = m_objInnerService.CapSlpNearEndSensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpNearEndSensor", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpRight90, logging the boxed bool.
        /// </summary>
        public override bool CapSlpRight90
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpRight90");
                    bool boolResult = m_objInnerService.CapSlpRight90;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpRight90", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpRotate180 unchanged.
        /// </summary>
        public override bool CapSlpRotate180
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpRotate180");
                    bool boolResult = m_objInnerService.CapSlpRotate180;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpRotate180", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpUnderline with the standard sequence.
        /// </summary>
        public override bool CapSlpUnderline
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpUnderline");
                    bool boolResult = m_objInnerService.CapSlpUnderline;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpUnderline", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpBothSidesPrint. It is read-only here; the print side itself is changed
        /// through ChangePrintSide further down.
        /// </summary>
        public override bool CapSlpBothSidesPrint
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpBothSidesPrint");
                    bool boolResult = m_objInnerService.CapSlpBothSidesPrint;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpBothSidesPrint", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpCartridgeSensor, using the same boxed-enum logging as the Jrn and Rec
        /// versions.
        /// </summary>
        public override PrinterCartridgeSensors CapSlpCartridgeSensor
        {
            get { 
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpCartridgeSensor");
                    PrinterCartridgeSensors nResult = m_objInnerService.CapSlpCartridgeSensor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpCartridgeSensor", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpColor. The enum reaches both the log and the caller unchanged.
        /// </summary>
        public override PrinterColors CapSlpColor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpColor");
                    PrinterColors nResult = m_objInnerService.CapSlpColor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpColor", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapSlpRuledLine, which is logged boxed.
        /// </summary>
        public override LineDirection CapSlpRuledLine
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapSlpRuledLine");
                    LineDirection nResult = m_objInnerService.CapSlpRuledLine;
                    m_objHelper.ReturnFunction(lCallIndex, "CapSlpRuledLine", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write AsyncMode. The getter and the setter each log under their own number. The
        /// setter passes the bool itself to CallSetProperty, not text as the page-mode setters do.
        /// </summary>
        public override bool AsyncMode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "AsyncMode");
                    bool boolResult = m_objInnerService.AsyncMode;
                    m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Writing AsyncMode is forwarded only after the requested value is logged, so the
            // trace records the request even if the assignment fails.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The boxed bool is handed to the helper. From this property onward, setters
                    // pass raw values rather than ToString text.
                    m_objHelper.CallSetProperty(lCallIndex, "AsyncMode", value);
                    m_objInnerService.AsyncMode = value;
                    m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write CartridgeNotify. The value is logged as a boxed enum in both directions and
        /// forwarded unchanged.
        /// </summary>
        public override PrinterCartridgeNotify CartridgeNotify
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CartridgeNotify");

                    PrinterCartridgeNotify objResult = m_objInnerService.CartridgeNotify;
                    m_objHelper.ReturnFunction(lCallIndex, "CartridgeNotify", true, objResult);

                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // A rejected assignment appears as an entry record carrying the requested value,
            // followed by an exception record.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "CartridgeNotify", value);

                    m_objInnerService.CartridgeNotify = value;

                    m_objHelper.ReturnFunction(lCallIndex, "CartridgeNotify", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write CharacterSet as an int. The getter returns whatever number the wrapped
        /// service holds, and the setter forwards the caller's number without checking it against
        /// CharacterSetList.
        /// </summary>
        public override int CharacterSet
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CharacterSet");
                    int nResult = m_objInnerService.CharacterSet;
                    m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // No validation is done here; whether the number is acceptable is left entirely to the
            // wrapped service.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "CharacterSet", value);
                    m_objInnerService.CharacterSet = value;
                    m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// The array reference from the wrapped service goes to both the helper and the caller, and
        /// no copy is made here. A caller that changes an element therefore changes the same array
        /// the helper was given.
        /// </summary>
        public override int[] CharacterSetList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CharacterSetList");
                    int[] objResult = m_objInnerService.CharacterSetList;
                    m_objHelper.ReturnFunction(lCallIndex, "CharacterSetList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CoverOpen. Each read reaches the wrapped service again, so repeated reads can
        /// log different values.
        /// </summary>
        public override bool CoverOpen
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CoverOpen");
                    bool boolResult = m_objInnerService.CoverOpen;
                    m_objHelper.ReturnFunction(lCallIndex, "CoverOpen", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards ErrorLevel, which is logged as a boxed enum.
        /// </summary>
        public override PrinterErrorLevel ErrorLevel
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ErrorLevel");
                    PrinterErrorLevel nResult = m_objInnerService.ErrorLevel;
                    m_objHelper.ReturnFunction(lCallIndex, "ErrorLevel", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards ErrorStation, with the same boxed-enum logging.
        /// </summary>
        public override PrinterStation ErrorStation
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ErrorStation");
                    PrinterStation nResult = m_objInnerService.ErrorStation;
                    m_objHelper.ReturnFunction(lCallIndex, "ErrorStation", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards ErrorString. A null from the wrapped service is passed to the helper and
        /// returned as it is.
        /// </summary>
        public override string ErrorString
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ErrorString");
                    string strResult = m_objInnerService.ErrorString;
                    m_objHelper.ReturnFunction(lCallIndex, "ErrorString", true, strResult);
                    return strResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards FontTypefaceList. The string array reference is shared between the log call and
        /// the caller, as with the int list above.
        /// </summary>
        public override string[] FontTypefaceList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FontTypefaceList");
                    string[] strResult = m_objInnerService.FontTypefaceList;
                    m_objHelper.ReturnFunction(lCallIndex, "FontTypefaceList", true, strResult);
                    return strResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write FlagWhenIdle. Each direction logs separately, and the setter logs the bool
        /// before forwarding it.
        /// </summary>
        public override bool FlagWhenIdle
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FlagWhenIdle");
                    bool boolResult = m_objInnerService.FlagWhenIdle;
                    m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The assignment reaches the wrapped service only after CallSetProperty returns. An
            // exception from the helper therefore stops the write from being forwarded.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "FlagWhenIdle", value);
                    m_objInnerService.FlagWhenIdle = value;
                    m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write MapCharacterSet. Setting it is forwarded whatever CapMapCharacterSet reports,
        /// because the wrapper does not consult that property.
        /// </summary>
        public override bool MapCharacterSet
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "MapCharacterSet");
                    bool boolResult = m_objInnerService.MapCharacterSet;
                    m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs and forwards the new mapping flag; the completion record carries false and
            // null.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "MapCharacterSet", value);
                    m_objInnerService.MapCharacterSet = value;
                    m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write MapMode. The enum is logged boxed and passed through unchanged.
        /// </summary>
        public override MapMode MapMode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "MapMode");
                    MapMode nResult = m_objInnerService.MapMode;
                    m_objHelper.ReturnFunction(lCallIndex, "MapMode", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // A new map mode is logged first and then assigned. A failure leaves the entry and
            // exception records.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "MapMode", value);
                    m_objInnerService.MapMode = value;
                    m_objHelper.ReturnFunction(lCallIndex, "MapMode", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write RotateSpecial, with the Rotation value passed through unchanged in both
        /// directions.
        /// </summary>
        public override Rotation RotateSpecial
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RotateSpecial");
                    Rotation nResult = m_objInnerService.RotateSpecial;
                    m_objHelper.ReturnFunction(lCallIndex, "RotateSpecial", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The requested rotation is logged before it is forwarded.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "RotateSpecial", value);
                    m_objInnerService.RotateSpecial = value;
                    m_objHelper.ReturnFunction(lCallIndex, "RotateSpecial", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write JrnLineChars. The setter forwards any int, leaving range checks against
        /// JrnLineCharsList to the wrapped service.
        /// </summary>
        public override int JrnLineChars
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnLineChars");
                    int nResult = m_objInnerService.JrnLineChars;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineChars", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // A fresh call number pairs this write's entry and completion records.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "JrnLineChars", value);
                    m_objInnerService.JrnLineChars = value;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineChars", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards JrnLineCharsList. The array is handed out by reference, as with the other list
        /// getters.
        /// </summary>
        public override int[] JrnLineCharsList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnLineCharsList");
                    int[] objResult = m_objInnerService.JrnLineCharsList;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineCharsList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write JrnLineHeight as an int, logged boxed.
        /// </summary>
        public override int JrnLineHeight
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnLineHeight");
                    int nResult = m_objInnerService.JrnLineHeight;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineHeight", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs the requested height, then assigns it.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "JrnLineHeight", value);
                    m_objInnerService.JrnLineHeight = value;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineHeight", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write JrnLineSpacing, forwarded unchanged in both directions.
        /// </summary>
        public override int JrnLineSpacing
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnLineSpacing");
                    int nResult = m_objInnerService.JrnLineSpacing;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineSpacing", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The requested spacing is logged before the assignment, so a rejected value is still
            // visible in the trace.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "JrnLineSpacing", value);
                    m_objInnerService.JrnLineSpacing = value;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineSpacing", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards JrnLineWidth. It is read-only here.
        /// </summary>
        public override int JrnLineWidth
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnLineWidth");
                    int nResult = m_objInnerService.JrnLineWidth;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLineWidth", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write JrnLetterQuality. The bool is logged boxed.
        /// </summary>
        public override bool JrnLetterQuality
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnLetterQuality");
                    bool boolResult = m_objInnerService.JrnLetterQuality;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLetterQuality", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs and forwards the new quality flag.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "JrnLetterQuality", value);
                    m_objInnerService.JrnLetterQuality = value;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnLetterQuality", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards JrnEmpty. This status property is read from the wrapped service on each access.
        /// </summary>
        public override bool JrnEmpty
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnEmpty");
                    bool boolResult = m_objInnerService.JrnEmpty;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnEmpty", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards JrnNearEnd with the standard getter sequence.
        /// </summary>
        public override bool JrnNearEnd
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnNearEnd");
                    bool boolResult = m_objInnerService.JrnNearEnd;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnNearEnd", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards JrnCartridgeState as a boxed enum.
        /// </summary>
        public override PrinterCartridgeStates JrnCartridgeState
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnCartridgeState");
                    PrinterCartridgeStates nResult = m_objInnerService.JrnCartridgeState;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnCartridgeState", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write JrnCurrentCartridge. The PrinterColors value is logged boxed and forwarded
        /// unchanged.
        /// </summary>
        public override PrinterColors JrnCurrentCartridge
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "JrnCurrentCartridge");
                    PrinterColors nResult = m_objInnerService.JrnCurrentCartridge;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnCurrentCartridge", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The cartridge choice is logged before it reaches the wrapped service.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "JrnCurrentCartridge", value);
                    m_objInnerService.JrnCurrentCartridge = value;
                    m_objHelper.ReturnFunction(lCallIndex, "JrnCurrentCartridge", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write RecLineChars. Like JrnLineChars, the setter does no range checks of its own.
        /// </summary>
        public override int RecLineChars
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecLineChars");
                    int nResult = m_objInnerService.RecLineChars;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineChars", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Each write of this property draws its own number before logging.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "RecLineChars", value);
                    m_objInnerService.RecLineChars = value;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineChars", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecLineCharsList, returning the wrapped service's array reference.
        /// </summary>
        public override int[] RecLineCharsList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecLineCharsList");
                    int[] objResult = m_objInnerService.RecLineCharsList;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineCharsList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write RecLineHeight, logged as a boxed int.
        /// </summary>
        public override int RecLineHeight
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecLineHeight");
                    int nResult = m_objInnerService.RecLineHeight;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineHeight", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs the requested height, then assigns it; a throw skips the completion record.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "RecLineHeight", value);
                    m_objInnerService.RecLineHeight = value;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineHeight", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write RecLineSpacing, forwarded unchanged.
        /// </summary>
        public override int RecLineSpacing
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecLineSpacing");
                    int nResult = m_objInnerService.RecLineSpacing;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineSpacing", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The requested spacing is logged first.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "RecLineSpacing", value);
                    m_objInnerService.RecLineSpacing = value;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineSpacing", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecLineWidth. It is read-only.
        /// </summary>
        public override int RecLineWidth
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecLineWidth");
                    int nResult = m_objInnerService.RecLineWidth;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLineWidth", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write RecLetterQuality.
        /// </summary>
        public override bool RecLetterQuality
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecLetterQuality");
                    bool boolResult = m_objInnerService.RecLetterQuality;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLetterQuality", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs and then forwards the flag; completion is recorded as false and null.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "RecLetterQuality", value);
                    m_objInnerService.RecLetterQuality = value;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLetterQuality", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecEmpty, reading the wrapped service on every access.
        /// </summary>
        public override bool RecEmpty
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecEmpty");
                    bool boolResult = m_objInnerService.RecEmpty;
                    m_objHelper.ReturnFunction(lCallIndex, "RecEmpty", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecNearEnd unchanged.
        /// </summary>
        public override bool RecNearEnd
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecNearEnd");
                    bool boolResult = m_objInnerService.RecNearEnd;
                    m_objHelper.ReturnFunction(lCallIndex, "RecNearEnd", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecSidewaysMaxLines as an int.
        /// </summary>
        public override int RecSidewaysMaxLines
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecSidewaysMaxLines");
                    int nResult = m_objInnerService.RecSidewaysMaxLines;
                    m_objHelper.ReturnFunction(lCallIndex, "RecSidewaysMaxLines", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecSidewaysMaxChars as an int.
        /// </summary>
        public override int RecSidewaysMaxChars
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecSidewaysMaxChars");
                    int nResult = m_objInnerService.RecSidewaysMaxChars;
                    m_objHelper.ReturnFunction(lCallIndex, "RecSidewaysMaxChars", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecLinesToPaperCut. The value is not used by the wrapper itself.
        /// </summary>
        public override int RecLinesToPaperCut
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecLinesToPaperCut");
                    int nResult = m_objInnerService.RecLinesToPaperCut;
                    m_objHelper.ReturnFunction(lCallIndex, "RecLinesToPaperCut", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecBarCodeRotationList. The Rotation array reference is shared between the log
        /// call and the caller.
        /// </summary>
        public override Rotation[] RecBarCodeRotationList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecBarCodeRotationList");
                    Rotation[] objResult = m_objInnerService.RecBarCodeRotationList;
                    m_objHelper.ReturnFunction(lCallIndex, "RecBarCodeRotationList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecBitmapRotationList, again without copying the array.
        /// </summary>
        public override Rotation[] RecBitmapRotationList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecBitmapRotationList");
                    Rotation[] objResult = m_objInnerService.RecBitmapRotationList;
                    m_objHelper.ReturnFunction(lCallIndex, "RecBitmapRotationList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards RecCartridgeState as a boxed enum.
        /// </summary>
        public override PrinterCartridgeStates RecCartridgeState
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecCartridgeState");
                    PrinterCartridgeStates nResult = m_objInnerService.RecCartridgeState;
                    m_objHelper.ReturnFunction(lCallIndex, "RecCartridgeState", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write RecCurrentCartridge, passed through unchanged.
        /// </summary>
        public override PrinterColors RecCurrentCartridge
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RecCurrentCartridge");
                    PrinterColors nResult = m_objInnerService.RecCurrentCartridge;
                    m_objHelper.ReturnFunction(lCallIndex, "RecCurrentCartridge", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The requested cartridge is logged before assignment.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "RecCurrentCartridge", value);
                    m_objInnerService.RecCurrentCartridge = value;
                    m_objHelper.ReturnFunction(lCallIndex, "RecCurrentCartridge", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write SlpLineChars. The wrapper does no range checks.
        /// </summary>
        public override int SlpLineChars
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpLineChars");
                    int nResult = m_objInnerService.SlpLineChars;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineChars", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs and forwards the new character count.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "SlpLineChars", value);
                    m_objInnerService.SlpLineChars = value;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineChars", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpLineCharsList by reference.
        /// </summary>
        public override int[] SlpLineCharsList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpLineCharsList");
                    int[] objResult = m_objInnerService.SlpLineCharsList;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineCharsList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write SlpLineHeight.
        /// </summary>
        public override int SlpLineHeight
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpLineHeight");
                    int nResult = m_objInnerService.SlpLineHeight;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineHeight", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The requested height is logged first, then assigned.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "SlpLineHeight", value);
                    m_objInnerService.SlpLineHeight = value;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineHeight", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write SlpLineSpacing.
        /// </summary>
        public override int SlpLineSpacing
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpLineSpacing");
                    int nResult = m_objInnerService.SlpLineSpacing;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineSpacing", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs the requested spacing before forwarding it.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "SlpLineSpacing", value);
                    m_objInnerService.SlpLineSpacing = value;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineSpacing", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpLineWidth. It is read-only.
        /// </summary>
        public override int SlpLineWidth
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpLineWidth");
                    int nResult = m_objInnerService.SlpLineWidth;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLineWidth", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write SlpLetterQuality.
        /// </summary>
        public override bool SlpLetterQuality
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpLetterQuality");
                    bool boolResult = m_objInnerService.SlpLetterQuality;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLetterQuality", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs and forwards the new quality flag.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "SlpLetterQuality", value);
                    m_objInnerService.SlpLetterQuality = value;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLetterQuality", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpEmpty on every access.
        /// </summary>
        public override bool SlpEmpty
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpEmpty");
                    bool boolResult = m_objInnerService.SlpEmpty;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpEmpty", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpNearEnd unchanged.
        /// </summary>
        public override bool SlpNearEnd
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpNearEnd");
                    bool boolResult = m_objInnerService.SlpNearEnd;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpNearEnd", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpSidewaysMaxLines.
        /// </summary>
        public override int SlpSidewaysMaxLines
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpSidewaysMaxLines");
                    int nResult = m_objInnerService.SlpSidewaysMaxLines;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpSidewaysMaxLines", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpSidewaysMaxChars.
        /// </summary>
        public override int SlpSidewaysMaxChars
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpSidewaysMaxChars");
                    int nResult = m_objInnerService.SlpSidewaysMaxChars;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpSidewaysMaxChars", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpMaxLines as an int.
        /// </summary>
        public override int SlpMaxLines
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpMaxLines");
                    int nResult = m_objInnerService.SlpMaxLines;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpMaxLines", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpLinesNearEndToEnd as an int.
        /// </summary>
        public override int SlpLinesNearEndToEnd
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpLinesNearEndToEnd");
                    int nResult = m_objInnerService.SlpLinesNearEndToEnd;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpLinesNearEndToEnd", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpBarCodeRotationList. The array reference is shared, not copied.
        /// </summary>
        public override Rotation[] SlpBarCodeRotationList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpBarCodeRotationList");
                    Rotation[] objResult = m_objInnerService.SlpBarCodeRotationList;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpBarCodeRotationList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpBitmapRotationList by reference.
        /// </summary>
        public override Rotation[] SlpBitmapRotationList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpBitmapRotationList");
                    Rotation[] objResult = m_objInnerService.SlpBitmapRotationList;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpBitmapRotationList", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpPrintSide. It is read-only here; ChangePrintSide is the method that alters
        /// it.
        /// </summary>
        public override PrinterSide SlpPrintSide
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpPrintSide");
                    PrinterSide nResult = m_objInnerService.SlpPrintSide;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpPrintSide", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards SlpCartridgeState as a boxed enum.
        /// </summary>
        public override PrinterCartridgeStates SlpCartridgeState
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpCartridgeState");
                    PrinterCartridgeStates nResult = m_objInnerService.SlpCartridgeState;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpCartridgeState", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write SlpCurrentCartridge, passed through unchanged.
        /// </summary>
        public override PrinterColors SlpCurrentCartridge
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "SlpCurrentCartridge");
                    PrinterColors nResult = m_objInnerService.SlpCurrentCartridge;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpCurrentCartridge", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The requested cartridge is logged before the assignment.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "SlpCurrentCartridge", value);
                    m_objInnerService.SlpCurrentCartridge = value;
                    m_objHelper.ReturnFunction(lCallIndex, "SlpCurrentCartridge", false, null);
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards OutputId, the int the wrapped service reports. It is read-only.
        /// </summary>
        public override int OutputId
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "OutputId");
                    int nResult = m_objInnerService.OutputId;
                    m_objHelper.ReturnFunction(lCallIndex, "OutputId", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapPowerReporting. The common device properties start here and follow the same
        /// getter pattern.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
                    PowerReporting objResult = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapStatisticsReporting unchanged.
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
                    bool boolResult = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CapUpdateStatistics unchanged. The statistics methods below do not consult it.
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
                    bool boolResult = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards CheckHealthText. The string is returned exactly as the wrapped service gave it,
        /// including null.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
                    string strResult = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, strResult);
                    return strResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards Claimed, reading the wrapped service's state on each access.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");
                    bool boolResult = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards DeviceDescription unchanged.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
                    string strResult = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, strResult);
                    return strResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write DeviceEnabled. Enabling or disabling is forwarded after the request is
        /// logged.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
                    bool boolResult = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // A failed enable or disable produces an entry record and an exception record, and the
            // exception reaches the caller.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;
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
        /// Forwards the wrapped service's DeviceName. This is separate from m_strDeviceName, which
        /// only Open passes to the helper.
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
                    string strResult = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, strResult);
                    return strResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Read-write FreezeEvents, forwarded unchanged. The event relays below do not check it.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
                    bool boolResult = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, boolResult);
                    return boolResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // The requested freeze flag is logged first, then assigned.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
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
        /// Read-write PowerNotify, with the PowerNotification value logged boxed.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
                    PowerNotification nResult = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
            // Logs and forwards the new notification setting.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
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
        /// Forwards PowerState. It is read-only.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerState");
                    PowerState nResult = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards ServiceObjectDescription, the wrapped service's own description rather than one
        /// for this wrapper.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
                    string strResult = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, strResult);
                    return strResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards ServiceObjectVersion. The wrapped service's Version object is returned as it
        /// is.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
                    Version objResult = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, objResult);
                    return objResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Forwards State, the wrapped service's control state.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");
                    ControlState nResult = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lCallIndex, "State", true, nResult);
                    return nResult;
                }
                catch (Exception e)
                {
                    m_objHelper.ThrowException(lCallIndex, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Void methods from here on close with ReturnFunction and false, null. The arguments go to
        /// CallMethod in the same order as in the method signature.
        /// </summary>
        public override void ValidateData(PrinterStation station, string data)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ValidateData", station, data);
                m_objInnerService.ValidateData(station, data);
                m_objHelper.ReturnFunction(lCallIndex, "ValidateData", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards TransactionPrint, logging the station and the control value before the call.
        /// </summary>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "TransactionPrint", station, control);
                m_objInnerService.TransactionPrint(station, control);
                m_objHelper.ReturnFunction(lCallIndex, "TransactionPrint", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards SetLogo with its location and data. The data string is passed to the helper as
        /// given.
        /// </summary>
        public override void SetLogo(PrinterLogoLocation location, string data)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "SetLogo", location, data);
                m_objInnerService.SetLogo(location, data);
                m_objHelper.ReturnFunction(lCallIndex, "SetLogo", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards SetBitmap. All five arguments are logged in signature order before the wrapped
        /// call.
        /// </summary>
        public override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, int width, int alignment)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "SetBitmap", bitmapNumber, station, fileName, width, alignment);
                m_objInnerService.SetBitmap(bitmapNumber, station, fileName, width, alignment);
                m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards RotatePrint, logging the station and the rotation.
        /// </summary>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RotatePrint", station, rotation);
                m_objInnerService.RotatePrint(station, rotation);
                m_objHelper.ReturnFunction(lCallIndex, "RotatePrint", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards PrintTwoNormal. Both data strings are logged together with the stations value.
        /// </summary>
        public override void PrintTwoNormal(PrinterStation stations, string data1, string data2)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "PrintTwoNormal", stations, data1, data2);
                m_objInnerService.PrintTwoNormal(stations, data1, data2);
                m_objHelper.ReturnFunction(lCallIndex, "PrintTwoNormal", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards PrintNormal, logging the station and the data before printing.
        /// </summary>
        public override void PrintNormal(PrinterStation station, string data)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "PrintNormal", station, data);
                m_objInnerService.PrintNormal(station, data);
                m_objHelper.ReturnFunction(lCallIndex, "PrintNormal", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards PrintImmediate with the same logging as PrintNormal.
        /// </summary>
        public override void PrintImmediate(PrinterStation station, string data)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "PrintImmediate", station, data);
                m_objInnerService.PrintImmediate(station, data);
                m_objHelper.ReturnFunction(lCallIndex, "PrintImmediate", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards PrintMemoryBitmap. The Bitmap object itself is handed to the helper and then to
        /// the wrapped service.
        /// </summary>
        public override void PrintMemoryBitmap(PrinterStation station, Bitmap objData, int width, int alignment)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "PrintMemoryBitmap", station, objData, width, alignment);
                m_objInnerService.PrintMemoryBitmap(station, objData, width, alignment);
                m_objHelper.ReturnFunction(lCallIndex, "PrintMemoryBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards PrintBitmap, logging the file name, width and alignment.
        /// </summary>
        public override void PrintBitmap(PrinterStation station, string fileName, int width, int alignment)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "PrintBitmap", station, fileName, width, alignment);
                m_objInnerService.PrintBitmap(station, fileName, width, alignment);
                m_objHelper.ReturnFunction(lCallIndex, "PrintBitmap", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards PrintBarCode. All seven arguments are logged in order.
        /// </summary>
        public override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "PrintBarCode", station, data, symbology, height, width, alignment, textPosition);
                m_objInnerService.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
                m_objHelper.ReturnFunction(lCallIndex, "PrintBarCode", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards MarkFeed with its PrinterMarkFeeds argument.
        /// </summary>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "MarkFeed", type);
                m_objInnerService.MarkFeed(type);
                m_objHelper.ReturnFunction(lCallIndex, "MarkFeed", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards EndRemoval, which has no arguments, so null is logged in their place.
        /// </summary>
        public override void EndRemoval()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "EndRemoval", null);
                m_objInnerService.EndRemoval();
                m_objHelper.ReturnFunction(lCallIndex, "EndRemoval", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards EndInsertion in the same way as EndRemoval.
        /// </summary>
        public override void EndInsertion()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "EndInsertion", null);
                m_objInnerService.EndInsertion();
                m_objHelper.ReturnFunction(lCallIndex, "EndInsertion", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards CutPaper. The percentage is logged and passed on without range checks here.
        /// </summary>
        public override void CutPaper(int percentage)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CutPaper", percentage);
                m_objInnerService.CutPaper(percentage);
                m_objHelper.ReturnFunction(lCallIndex, "CutPaper", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards ChangePrintSide with its side argument.
        /// </summary>
        public override void ChangePrintSide(PrinterSide side)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ChangePrintSide", side);
                m_objInnerService.ChangePrintSide(side);
                m_objHelper.ReturnFunction(lCallIndex, "ChangePrintSide", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards BeginRemoval. The timeout is logged and passed through unchanged.
        /// </summary>
        public override void BeginRemoval(int timeout)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "BeginRemoval", timeout);
                m_objInnerService.BeginRemoval(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "BeginRemoval", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards BeginInsertion, the insertion counterpart to BeginRemoval.
        /// </summary>
        public override void BeginInsertion(int timeout)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "BeginInsertion", timeout);
                m_objInnerService.BeginInsertion(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "BeginInsertion", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards ClearOutput, which has no arguments.
        /// </summary>
        public override void ClearOutput()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ClearOutput", null);
                m_objInnerService.ClearOutput();
                m_objHelper.ReturnFunction(lCallIndex, "ClearOutput", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards the category-and-value overload of UpdateStatistics. All three UpdateStatistics
        /// and UpdateStatistic variants log under their own name with their own arguments.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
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
        /// Forwards the array overload of UpdateStatistics. It logs under the same name as the
        /// overload above, so the logged arguments are what tell the two apart.
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics);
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
        /// Forwards UpdateStatistic with a name and a value.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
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
        /// Forwards RetrieveStatistic. The result string is logged with true and then returned.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
                string strResult = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, strResult);
                return strResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards the string-array overload of RetrieveStatistics. The overloads share one logged
        /// name.
        /// </summary>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
                string strResult = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strResult);
                return strResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards the category overload of RetrieveStatistics.
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
                string strResult = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strResult);
                return strResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards the parameterless RetrieveStatistics, logging null as its argument list.
        /// </summary>
        public override string RetrieveStatistics()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                string strResult = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, strResult);
                return strResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards ResetStatistic for a single name.
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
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
        /// Forwards the array overload of ResetStatistics.
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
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
        /// Forwards the category overload of ResetStatistics.
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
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
        /// Forwards the parameterless ResetStatistics.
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
        /// Forwards Release. Tracing continues afterwards, because only Close and a failed Open end
        /// the trace.
        /// </summary>
        public override void Release()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Release", null);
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
        /// Forwards DirectIO. The command, data and object are logged, and the wrapped service's
        /// DirectIOData is logged and returned unchanged.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
                DirectIOData objResult = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, objResult);
                return objResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Configures and starts tracing before forwarding Open. The trace settings therefore come
        /// from configuration each time Open runs, and the Open call itself is the first record of
        /// the session.
        /// </summary>
        public override void Open()
        {
            // Reads the trace location, the size limit and the on/off switch. If any of the three
            // is missing, the block below is skipped and tracing stays off with a size of 0.
            String strFilePath = GetConfigurationProperty("mivolix.trace.file");
            String strMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
            String strEnabledTrace = GetConfigurationProperty("mivolix.tracing");
            int intTraceFileSize = 0;
            bool blnEnabledTrace = false;
            // All three properties must be present for any of them to be used. A location without
            // a size limit, for example, leaves tracing disabled.
            if (strFilePath != null && strMaxSize != null && strEnabledTrace != null)
            {
                try
                {
                    // The configured size is multiplied by 1024, so a setting of 64 gives 65536.
                    // Unless the build enables overflow checking, settings above 2097151 wrap
                    // around instead of throwing.
                    intTraceFileSize = Int32.Parse(strMaxSize) * 1024;
                    // Boolean.Parse accepts True or False in any letter case. Any other text
                    // throws and disables tracing through the catch block.
                    blnEnabledTrace = Boolean.Parse(strEnabledTrace);
                } catch
                {
                    // Any parse failure turns tracing off. If the size parsed but the switch did
                    // not, the parsed size is kept and is still passed on below.
                    blnEnabledTrace = false;
                }
            }

            string logInalName = null;
            // The logical name is read separately and may be null. It is passed to the helper
            // whether or not tracing is enabled.
            logInalName = GetConfigurationProperty("LogicalName");

            // Device information is given to the helper before StartTrace, so it is already set
            // when the trace begins.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, logInalName);
            // Called on every Open, including when tracing is disabled, with the flag, location
            // and byte size worked out above.
            m_objHelper.StartTrace(blnEnabledTrace, strFilePath, intTraceFileSize);

            // The number for Open is drawn after StartTrace, so it reflects whatever trace mode
            // the helper is in once started.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Open", null);
                // Only now is the wrapped service opened. A failure in the configuration reads
                // above would therefore leave it unopened.
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);

            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                // The exception is logged first and the trace is then ended, so the failure is the
                // last record of the session. A later Open starts a new trace.
                m_objHelper.EndTrace();
                throw e;
            }
        }

        /// <summary>
        /// Forwards Close and then ends the trace. A failing Close leaves the trace running,
        /// because EndTrace sits after the wrapped call inside the try block.
        /// </summary>
        public override void Close()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
                // The return record is written before EndTrace, so Close appears in the trace it
                // is ending.
                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
                // Reached only when the wrapped Close succeeded.
                m_objHelper.EndTrace();
            }
            catch (Exception e)
            {
                // On failure, the trace is not ended here, so later calls, including a retried
                // Close, are still logged.
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Forwards Claim. The timeout is logged and passed through unchanged.
        /// </summary>
        public override void Claim(int timeout)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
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
        /// Forwards CheckHealth. The level is logged, and the result text is logged and returned.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
                string strResult = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, strResult);
                return strResult;
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

        /// <summary>
        /// Private list holding the application's OutputCompleteEvent handlers. While it is null,
        /// the wrapper is not subscribed to the wrapped service's event.
        /// </summary>
        private event OutputCompleteEventHandler TraceOutputCompleteEvent = null;

        /// <summary>
        /// Relays OutputCompleteEvent through the private list. For example, adding A subscribes
        /// the relay to the wrapped service and stores A; adding B stores A and B; removing A
        /// leaves B; removing B empties the list and unsubscribes the relay.
        /// </summary>
        public override event OutputCompleteEventHandler OutputCompleteEvent
        {
            add
            {
                // Subscribes to the wrapped service only for the first handler, so the relay is
                // attached once however many handlers are added.
                if (TraceOutputCompleteEvent == null)
                {
                    m_objInnerService.OutputCompleteEvent +=
                        new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
                // The handler is stored only in the private list. The wrapped service only ever
                // sees the relay method.
                TraceOutputCompleteEvent += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the list unchanged. If the list
                // is empty, the code still reaches the unsubscribe below.
                TraceOutputCompleteEvent -= value;
                // Once the last handler is gone, the wrapped service stops calling the relay.
                if (TraceOutputCompleteEvent == null)
                {
                    // A new delegate for the same method on the same object compares equal to the
                    // one added earlier, so this removes the subscription made in add.
                    m_objInnerService.OutputCompleteEvent -=
                        new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
            }
        }

        /// <summary>
        /// Called by the wrapped service. It logs the event, runs the application's handlers and
        /// logs completion, all under one call number.
        /// </summary>
        private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Logged before any handler runs, so a handler that throws still leaves a record
                // of the event.
                m_objHelper.FireEvent(lCallIndex, "OutputCompleteEvent", e);
                // The list may have been emptied since the relay was attached, so it is checked
                // before invoking.
                if (TraceOutputCompleteEvent != null)
                {
                    // The wrapped service's sender is passed on as it is, so handlers see that
                    // object rather than this wrapper.
                    TraceOutputCompleteEvent(sender, e);
                }
                // EndEvent receives the same args object after the handlers ran, so any field a
                // handler set on it is visible to the helper here.
                m_objHelper.EndEvent(lCallIndex, "OutputCompleteEvent", e);

            }
            catch (Exception eve)
            {
                // An exception from a handler or from the helper is logged and then thrown back
                // into the wrapped service's event-raising code.
                m_objHelper.ThrowException(lCallIndex, eve);
                throw eve;
            }
        }

        /// <summary>
        /// Private list of ErrorEvent handlers. It is null exactly when no handler is attached, and
        /// that null state drives subscription to the wrapped service.
        /// </summary>
        private event DeviceErrorEventHandler TraceErrorEvent = null;

        /// <summary>
        /// Same attach-on-first and detach-on-last scheme as OutputCompleteEvent, applied to
        /// ErrorEvent.
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent +=
                        new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
            }
            remove
            {
                TraceErrorEvent -= value;
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -=
                        new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        /// <summary>
        /// Relays ErrorEvent. EndEvent gets the args after the handlers ran, so any response a
        /// handler wrote into them is logged in the completion record.
        /// </summary>
        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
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
            catch (Exception eve)
            {
                m_objHelper.ThrowException(lCallIndex, eve);
                throw eve;
            }
        }

        /// <summary>
        /// Private list of DirectIOEvent handlers, managed by the add and remove accessors below.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent = null;

        /// <summary>
        /// Same attach-on-first and detach-on-last scheme, applied to DirectIOEvent.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent +=
                        new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -=
                        new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }


        /// <summary>
        /// Relays DirectIOEvent with FireEvent before and EndEvent after the handlers, both under
        /// one call number.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch (Exception eve)
            {
                m_objHelper.ThrowException(lCallIndex, eve);
                throw eve;
            }
        }

        /// <summary>
        /// Private list of StatusUpdateEvent handlers.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent = null;

        /// <summary>
        /// Same scheme for StatusUpdateEvent: the wrapped service is subscribed only while this
        /// list holds at least one handler.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent +=
                        new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                TraceStatusUpdateEvent -= value;
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -=
                        new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }


        /// <summary>
        /// Relays StatusUpdateEvent. A throwing handler is logged and rethrown to the wrapped
        /// service.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch (Exception eve)
            {
                m_objHelper.ThrowException(lCallIndex, eve);
                throw eve;
            }
        }

        /// <summary>
        /// Forwards DrawRuledLine. All six arguments, including the position list string, are
        /// logged before the wrapped call.
        /// </summary>
        public override void DrawRuledLine(PrinterStation station, string positionList, LineDirection direction, int lineWidth, LineStyle style, int lineColor)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The arguments are logged in the same order as the signature, so the trace lines
                // up with the wrapped call on the next line.
                m_objHelper.CallMethod(lCallIndex, "DrawRuledLine",
                    station, positionList, direction, lineWidth, style, lineColor);
                m_objInnerService.DrawRuledLine(station, positionList, direction, lineWidth, style, lineColor);
                m_objHelper.ReturnFunction(lCallIndex, "DrawRuledLine", false, null);
            }
            catch (Exception e)
            {
                m_objHelper.ThrowException(lCallIndex, e);
                throw e;
            }
        }

    }
}
