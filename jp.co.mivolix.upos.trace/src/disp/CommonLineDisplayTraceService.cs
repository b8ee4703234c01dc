/*
 * Wraps another LineDisplay service object and forwards each method, property and event to it,
 * recording each step through a CommonTraceServiceHelper. The wrapper derives from LineDisplay, so
 * it can stand wherever a line display is expected, while m_objInnerService does the real device
 * work. Each forwarded member follows the same sequence: take a call index, log entry with its
 * arguments, call the inner service, then write an end record, or log the exception and rethrow
 * it. Open reads the trace settings from configuration and starts the trace before anything is
 * logged, and Close ends it after the inner close. Events raised by the inner service are relayed
 * to this wrapper's subscribers, with a start record and an end record around each one.
 */
namespace jp.co.mivolix.upos.trace.disp
{
    using Microsoft.PointOfService;
    using System;

    /// <summary>
    /// Abstract base for a tracing line display. Nothing in this class assigns m_objInnerService or
    /// m_strDeviceName, so both have to be set through the protected fields before Open or any
    /// forwarding member runs. Otherwise each forwarded call writes its entry record, then fails
    /// with a NullReferenceException, which is logged and rethrown like any other error.
    /// </summary>
    public abstract class CommonLineDisplayTraceService : LineDisplay
    {
        /// <summary>
        /// The wrapped service that does the real work; each override forwards to it. The event
        /// accessors also attach a relay handler to this instance, so replacing it while handlers
        /// are subscribed would leave the relay attached to the old instance.
        /// </summary>
        protected LineDisplay m_objInnerService;
        /// <summary>
        /// Receives every trace record and is asked by GetCallIndex whether tracing is on. It is
        /// created in the constructor so it exists before Open; the finalizer sets it to null.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;
        /// <summary>
        /// Set to "LineDisplay" by the constructor and handed to InitializeDeviceInformation in
        /// Open, together with the device name and the configured logical name.
        /// </summary>
        protected string m_strDeviceCategory;
        /// <summary>
        /// Passed to InitializeDeviceInformation in Open; this class never assigns it, so it stays
        /// null unless it is set through this protected field before Open.
        /// </summary>
        protected string m_strDeviceName;
        /// <summary>
        /// Running count of traced calls. Because it is static, it is shared by every instance of
        /// this class and of any type derived from it, so indices from two displays interleave in
        /// one sequence. Only GetCallIndexCount changes it, and only while holding g_objCountLock.
        /// </summary>
        protected static long g_lCallIndex;
        /// <summary>
        /// Guards g_lCallIndex, so two threads tracing at the same moment cannot read the same
        /// total. It is static and created once with the type, so one lock serves all instances,
        /// matching the shared counter.
        /// </summary>
        protected static object g_objCountLock = new object();

        /// <summary>
        /// Holds the handlers attached to this wrapper's DirectIOEvent. Whether it is null decides
        /// when the relay method is attached to or detached from the inner service, so the inner
        /// service carries at most one relay subscription however many handlers are added here.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// Subscriber list for StatusUpdateEvent, kept apart from the inner service's own event.
        /// Its null state drives attaching and detaching the status relay in the same way as the
        /// DirectIO list.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// Creates the helper at once, so a property getter called before Open can still ask it for
        /// the trace mode through GetCallIndex. The inner service is left unset here.
        /// </summary>
        public CommonLineDisplayTraceService()
        {
            this.m_objHelper = new CommonTraceServiceHelper();
            this.m_strDeviceCategory = "LineDisplay";
        }

        /// <summary>
        /// Drops the references to the inner service and helper when the object is finalized. It
        /// neither closes the inner service nor calls EndTrace, so a trace started by Open is ended
        /// only by Close or by a failing Open.
        /// </summary>
        ~CommonLineDisplayTraceService()
        {
            this.m_objInnerService = null;
            this.m_objHelper = null;
        }

        /// <summary>
        /// Forwards Claim with the timeout as the only logged argument. The method is void, so the
        /// return record carries false and no value.
        /// </summary>
        public override void Claim(int timeout)
        {
            // The index is 0 when tracing is off. The same index goes to the entry, return and
            // exception records of this one call, so they can be matched in the trace.
            long index = this.GetCallIndex();
            try
            {
                // The entry record is written before the inner call, so a call that fails or does
                // not return still shows up in the trace.
                this.m_objHelper.CallMethod(index, "Claim", new object[] { timeout });
                this.m_objInnerService.Claim(timeout);
                this.m_objHelper.ReturnFunction(index, "Claim", false, null);
            }
            catch (Exception exception)
            {
                // The failure is logged under the call's own index, then the same exception object
                // is rethrown. The wrapper never swallows an error from the inner service; every
                // catch block in this class follows this order.
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Closes the inner service and then ends the trace started in Open.
        /// </summary>
        public override void Close()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "Close", null);
                this.m_objInnerService.Close();
                this.m_objHelper.ReturnFunction(index, "Close", false, null);
                // EndTrace comes after ReturnFunction, so the Close return is still written. If
                // the inner Close throws, control jumps to the catch, EndTrace is skipped, and the
                // trace stays running.
                this.m_objHelper.EndTrace();
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Forwards the health-check level and logs the returned text with hasResult set to true.
        /// This is the pattern every value-returning member here follows: the value is logged
        /// first, then returned unchanged.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "CheckHealth", new object[] { level });
                string healthCheckText = this.m_objInnerService.CheckHealth(level);
                this.m_objHelper.ReturnFunction(index, "CheckHealth", true, healthCheckText);
                return healthCheckText;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Takes no arguments, so CallMethod receives null rather than an empty array. Being void,
        /// its return record is false with null.
        /// </summary>
        public override void ClearDescriptors()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ClearDescriptors", null);
                this.m_objInnerService.ClearDescriptors();
                this.m_objHelper.ReturnFunction(index, "ClearDescriptors", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Forwarded with the same no-argument shape as ClearDescriptors; the wrapper itself
        /// changes nothing on the display.
        /// </summary>
        public override void ClearText()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ClearText", null);
                this.m_objInnerService.ClearText();
                this.m_objHelper.ReturnFunction(index, "ClearText", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Logs command, data and obj in parameter order, then logs the DirectIOData returned by
        /// the inner service before handing it back. The obj reference is passed through untouched.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DirectIO", new object[] { command, data, obj });
                DirectIOData result = this.m_objInnerService.DirectIO(command, data, obj);
                this.m_objHelper.ReturnFunction(index, "DirectIO", true, result);
                return result;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// The argument array mirrors the parameter list exactly, so the trace shows the six values
        /// in declaration order. Keep the array and the forwarded call in step if the signature
        /// changes.
        /// </summary>
        public override void CreateWindow(int viewportRow, int viewportColumn, int viewportHeight, int viewportWidth, int windowHeight, int windowWidth)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "CreateWindow", new object[] { viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight, windowWidth });
                this.m_objInnerService.CreateWindow(viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight, windowWidth);
                this.m_objHelper.ReturnFunction(index, "CreateWindow", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// The glyph byte array is logged together with its code, and this class passes that same
        /// array reference on to the inner service without making a copy of its own.
        /// </summary>
        public override void DefineGlyph(int glyphCode, byte[] glyph)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DefineGlyph", new object[] { glyphCode, glyph });
                this.m_objInnerService.DefineGlyph(glyphCode, glyph);
                this.m_objHelper.ReturnFunction(index, "DefineGlyph", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Parameterless and void, so it is forwarded with a null argument list and a valueless
        /// return record.
        /// </summary>
        public override void DestroyWindow()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DestroyWindow", null);
                this.m_objInnerService.DestroyWindow();
                this.m_objHelper.ReturnFunction(index, "DestroyWindow", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Overload without a width: the file name and both alignments are logged and then
        /// forwarded.
        /// </summary>
        public override void DisplayBitmap(string fileName, int alignmentX, int alignmentY)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DisplayBitmap", new object[] { fileName, alignmentX, alignmentY });
                this.m_objInnerService.DisplayBitmap(fileName, alignmentX, alignmentY);
                this.m_objHelper.ReturnFunction(index, "DisplayBitmap", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Overload with a width. It is logged under the same method name as the three-argument
        /// form, so in the trace the two differ only by argument count (four here against three).
        /// </summary>
        public override void DisplayBitmap(string fileName, int width, int alignmentX, int alignmentY)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DisplayBitmap", new object[] { fileName, width, alignmentX, alignmentY });
                this.m_objInnerService.DisplayBitmap(fileName, width, alignmentX, alignmentY);
                this.m_objHelper.ReturnFunction(index, "DisplayBitmap", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Logs the text as a single argument. The record name is the same as for the overload that
        /// also takes an attribute.
        /// </summary>
        public override void DisplayText(string data)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DisplayText", new object[] { data });
                this.m_objInnerService.DisplayText(data);
                this.m_objHelper.ReturnFunction(index, "DisplayText", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Two-argument form: the DisplayTextMode attribute follows the text in the logged array,
        /// matching the forwarded call.
        /// </summary>
        public override void DisplayText(string data, DisplayTextMode attribute)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DisplayText", new object[] { data, attribute });
                this.m_objInnerService.DisplayText(data, attribute);
                this.m_objHelper.ReturnFunction(index, "DisplayText", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Position first, then text. Row, column, data is the order both in the trace and in the
        /// call to the inner service.
        /// </summary>
        public override void DisplayTextAt(int row, int column, string data)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DisplayTextAt", new object[] { row, column, data });
                this.m_objInnerService.DisplayTextAt(row, column, data);
                this.m_objHelper.ReturnFunction(index, "DisplayTextAt", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Adds the attribute as a fourth logged value, under the same "DisplayTextAt" record name
        /// as the three-argument overload.
        /// </summary>
        public override void DisplayTextAt(int row, int column, string data, DisplayTextMode attribute)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "DisplayTextAt", new object[] { row, column, data, attribute });
                this.m_objInnerService.DisplayTextAt(row, column, data, attribute);
                this.m_objHelper.ReturnFunction(index, "DisplayTextAt", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Increments and reads the shared counter inside one lock, so each caller gets the value
        /// its own increment produced. Without the lock, two threads could both read the same
        /// total. The first call after the type loads returns 1, the next 2, and so on.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            lock (g_objCountLock)
            {
                g_lCallIndex += 1L;
                return g_lCallIndex;
            }
        }

        /// <summary>
        /// Returns 0 without touching the counter when the helper reports that tracing is off, so
        /// untraced calls use up no indices. Example: with tracing on, three calls get 1, 2 and 3.
        /// Calls made while tracing is off all get 0. When tracing is on again, numbering resumes
        /// at 4, as long as no other instance traced in between.
        /// </summary>
        protected long GetCallIndex()
        {
            long callIndex = 0L;
            if (this.m_objHelper.IsTraceMode())
            {
                callIndex = GetCallIndexCount();
            }
            return callIndex;
        }

        /// <summary>
        /// Sets up tracing from this service's configuration, then opens the inner service. The
        /// trace settings come from three properties read through the base class. Tracing is turned
        /// on only when all three are present and both values parse.
        /// </summary>
        public override void Open()
        {
            string traceFile = base.GetConfigurationProperty("mivolix.trace.file");
            string traceMaxSize = base.GetConfigurationProperty("mivolix.trace.max.size");
            string tracing = base.GetConfigurationProperty("mivolix.tracing");
            int maxSize = 0;
            bool isTracing = false;
            // If any of the three properties is missing, isTracing stays false and maxSize stays
            // 0. StartTrace is still called, with those values.
            if (traceFile != null && traceMaxSize != null && tracing != null)
            {
                try
                {
                    // The configured size is in kilobytes, so "512" becomes 524288. int.Parse
                    // throws on text such as "512KB" or an empty string, and bool.Parse accepts
                    // only true or false in any letter case. Anything else ends up in the catch.
                    maxSize = int.Parse(traceMaxSize) * 1024;
                    isTracing = bool.Parse(tracing);
                }
                catch
                {
                    // Any parse failure switches tracing off. maxSize keeps whatever was already
                    // parsed, because it is assigned before bool.Parse runs.
                    isTracing = false;
                }
            }
            // LogicalName is read whatever the trace settings are, so device information is
            // recorded even when tracing is off.
            string logicalName = base.GetConfigurationProperty("LogicalName");
            this.m_objHelper.InitializeDeviceInformation(this.m_strDeviceCategory, this.m_strDeviceName, logicalName);
            // StartTrace runs before the call index is taken, so GetCallIndex sees whatever trace
            // mode StartTrace has just set up. The Open entry itself is numbered and logged under
            // that mode.
            this.m_objHelper.StartTrace(isTracing, traceFile, maxSize);

            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "Open", null);
                this.m_objInnerService.Open();
                this.m_objHelper.ReturnFunction(index, "Open", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                // A failed Open ends the trace it has just started, so no trace stays running for
                // a service that never opened. The exception is still rethrown afterwards.
                this.m_objHelper.EndTrace();
                throw exception;
            }
        }

        /// <summary>
        /// The window number is logged as the only argument before the inner refresh.
        /// </summary>
        public override void RefreshWindow(int window)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "RefreshWindow", new object[] { window });
                this.m_objInnerService.RefreshWindow(window);
                this.m_objHelper.ReturnFunction(index, "RefreshWindow", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Forwarded like Claim, but with no argument list. The trace is not ended here; only Close
        /// or a failing Open does that.
        /// </summary>
        public override void Release()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "Release", null);
                this.m_objInnerService.Release();
                this.m_objHelper.ReturnFunction(index, "Release", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// The int read from the inner service is boxed into the return record and then returned as
        /// is.
        /// </summary>
        public override int ReadCharacterAtCursor()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ReadCharacterAtCursor", null);
                int character = this.m_objInnerService.ReadCharacterAtCursor();
                this.m_objHelper.ReturnFunction(index, "ReadCharacterAtCursor", true, character);
                return character;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Logs the requested statistic name, then logs the string the inner service returns.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistic", new object[] { statistic });
                string str = this.m_objInnerService.RetrieveStatistic(statistic);
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistic", true, str);
                return str;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Parameterless overload. This one and the two overloads that follow all log under
        /// "RetrieveStatistics", so in the trace they differ only by their arguments.
        /// </summary>
        public override string RetrieveStatistics()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistics", null);
                string str = this.m_objInnerService.RetrieveStatistics();
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistics", true, str);
                return str;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Category overload: the StatisticCategories value is logged as the single argument.
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistics", new object[] { statistics });
                string str = this.m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistics", true, str);
                return str;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// The string array is placed as one element of a new object array, so it is logged as a
        /// single argument rather than spread out as one argument per name.
        /// </summary>
        public override string RetrieveStatistics(string[] statistics)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistics", new object[] { statistics });
                string str = this.m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistics", true, str);
                return str;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Resets one named statistic. Being void, only the name and a valueless return are traced.
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ResetStatistic", new object[] { statistic });
                this.m_objInnerService.ResetStatistic(statistic);
                this.m_objHelper.ReturnFunction(index, "ResetStatistic", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Parameterless reset, traced with a null argument list.
        /// </summary>
        public override void ResetStatistics()
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ResetStatistics", null);
                this.m_objInnerService.ResetStatistics();
                this.m_objHelper.ReturnFunction(index, "ResetStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Category reset, logging the StatisticCategories value before forwarding it.
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ResetStatistics", new object[] { statistics });
                this.m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "ResetStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// As in the RetrieveStatistics name-array overload, the string array is logged as one
        /// element of the argument array.
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ResetStatistics", new object[] { statistics });
                this.m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "ResetStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Direction, then units, are logged and forwarded. The wrapper does no range checking of
        /// units and leaves that to the inner service.
        /// </summary>
        public override void ScrollText(DisplayScrollText direction, int units)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "ScrollText", new object[] { direction, units });
                this.m_objInnerService.ScrollText(direction, units);
                this.m_objHelper.ReturnFunction(index, "ScrollText", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Logs bitmap number, file name and both alignments, then forwards them unchanged.
        /// </summary>
        public override void SetBitmap(int bitmapNumber, string fileName, int alignmentX, int alignmentY)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "SetBitmap", new object[] { bitmapNumber, fileName, alignmentX, alignmentY });
                this.m_objInnerService.SetBitmap(bitmapNumber, fileName, alignmentX, alignmentY);
                this.m_objHelper.ReturnFunction(index, "SetBitmap", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Width variant: five values are logged under the same "SetBitmap" name as the
        /// four-argument form.
        /// </summary>
        public override void SetBitmap(int bitmapNumber, string fileName, int width, int alignmentX, int alignmentY)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "SetBitmap", new object[] { bitmapNumber, fileName, width, alignmentX, alignmentY });
                this.m_objInnerService.SetBitmap(bitmapNumber, fileName, width, alignmentX, alignmentY);
                this.m_objHelper.ReturnFunction(index, "SetBitmap", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// The descriptor index and its DisplaySetDescriptor attribute are logged and forwarded in
        /// that order.
        /// </summary>
        public override void SetDescriptor(int descriptor, DisplaySetDescriptor attribute)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "SetDescriptor", new object[] { descriptor, attribute });
                this.m_objInnerService.SetDescriptor(descriptor, attribute);
                this.m_objHelper.ReturnFunction(index, "SetDescriptor", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// The value parameter is typed object, so whatever type the caller passes is what the
        /// entry record receives.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "UpdateStatistic", new object[] { name, value });
                this.m_objInnerService.UpdateStatistic(name, value);
                this.m_objHelper.ReturnFunction(index, "UpdateStatistic", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Category form: the category comes first in the trace, followed by the value.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "UpdateStatistics", new object[] { statistics, value });
                this.m_objInnerService.UpdateStatistics(statistics, value);
                this.m_objHelper.ReturnFunction(index, "UpdateStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }

        /// <summary>
        /// The Statistic array is logged as one argument, like the other array overloads.
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "UpdateStatistics", new object[] { statistics });
                this.m_objInnerService.UpdateStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "UpdateStatistics", false, null);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(index, exception);
                throw exception;
            }
        }


        /// <summary>
        /// Property getters follow the method pattern, but log entry through CallGetProperty, which
        /// takes only the property name. They then log the value with hasResult set to true. The
        /// wrapper caches nothing, so each read goes to the inner service and gets its own call
        /// index.
        /// </summary>
        public override DisplayBlink CapBlink
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapBlink");
                    DisplayBlink capBlink = this.m_objInnerService.CapBlink;
                    this.m_objHelper.ReturnFunction(callIndex, "CapBlink", true, capBlink);
                    return capBlink;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Boolean capability read from the inner service; the boxed bool is what gets logged.
        /// </summary>
        public override bool CapBitmap
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapBitmap");
                    bool capBitmap = this.m_objInnerService.CapBitmap;
                    this.m_objHelper.ReturnFunction(callIndex, "CapBitmap", true, capBitmap);
                    return capBitmap;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Boolean capability; traced and returned the same way as CapBitmap.
        /// </summary>
        public override bool CapBlinkRate
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapBlinkRate");
                    bool capBlinkRate = this.m_objInnerService.CapBlinkRate;
                    this.m_objHelper.ReturnFunction(callIndex, "CapBlinkRate", true, capBlinkRate);
                    return capBlinkRate;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Boolean capability, read live from the inner service on each access.
        /// </summary>
        public override bool CapBrightness
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapBrightness");
                    bool capBrightness = this.m_objInnerService.CapBrightness;
                    this.m_objHelper.ReturnFunction(callIndex, "CapBrightness", true, capBrightness);
                    return capBrightness;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Unlike the other boolean getters, this one logs the value's string form ("True" or
        /// "False") rather than the boxed bool. The caller still receives the bool.
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapCompareFirmwareVersion");
                    bool capCompareFirmwareVersion = this.m_objInnerService.CapCompareFirmwareVersion;
                    this.m_objHelper.ReturnFunction(callIndex, "CapCompareFirmwareVersion", true, capCompareFirmwareVersion.ToString());
                    return capCompareFirmwareVersion;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Logged as a string in the same way as CapCompareFirmwareVersion; the returned value is
        /// the plain bool.
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapUpdateFirmware");
                    bool capUpdateFirmware = this.m_objInnerService.CapUpdateFirmware;
                    this.m_objHelper.ReturnFunction(callIndex, "CapUpdateFirmware", true, capUpdateFirmware.ToString());
                    return capUpdateFirmware;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The CharacterSetCapability enum value is logged boxed and returned unchanged.
        /// </summary>
        public override CharacterSetCapability CapCharacterSet
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapCharacterSet");
                    CharacterSetCapability capCharacterSet = this.m_objInnerService.CapCharacterSet;
                    this.m_objHelper.ReturnFunction(callIndex, "CapCharacterSet", true, capCharacterSet);
                    return capCharacterSet;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Reports the inner service's DisplayCursors capability; compare with the read-write
        /// CursorType further down, which is a separate property.
        /// </summary>
        public override DisplayCursors CapCursorType
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapCursorType");
                    DisplayCursors capCursorType = this.m_objInnerService.CapCursorType;
                    this.m_objHelper.ReturnFunction(callIndex, "CapCursorType", true, capCursorType);
                    return capCursorType;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Boolean capability, traced as a getter with its value.
        /// </summary>
        public override bool CapCustomGlyph
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapCustomGlyph");
                    bool capCustomGlyph = this.m_objInnerService.CapCustomGlyph;
                    this.m_objHelper.ReturnFunction(callIndex, "CapCustomGlyph", true, capCustomGlyph);
                    return capCustomGlyph;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Boolean capability. It is read-only here, and no setter is forwarded.
        /// </summary>
        public override bool CapDescriptors
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapDescriptors");
                    bool capDescriptors = this.m_objInnerService.CapDescriptors;
                    this.m_objHelper.ReturnFunction(callIndex, "CapDescriptors", true, capDescriptors);
                    return capDescriptors;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        public override bool CapHMarquee
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapHMarquee");
                    bool capHMarquee = this.m_objInnerService.CapHMarquee;
                    this.m_objHelper.ReturnFunction(callIndex, "CapHMarquee", true, capHMarquee);
                    return capHMarquee;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        public override bool CapICharWait
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapICharWait");
                    bool capICharWait = this.m_objInnerService.CapICharWait;
                    this.m_objHelper.ReturnFunction(callIndex, "CapICharWait", true, capICharWait);
                    return capICharWait;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Boolean capability; the MapCharacterSet property further down is the read-write switch
        /// it relates to.
        /// </summary>
        public override bool CapMapCharacterSet
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapMapCharacterSet");
                    bool capMapCharacterSet = this.m_objInnerService.CapMapCharacterSet;
                    this.m_objHelper.ReturnFunction(callIndex, "CapMapCharacterSet", true, capMapCharacterSet);
                    return capMapCharacterSet;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// PowerReporting enum value from the inner service, logged and returned.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapPowerReporting");
                    PowerReporting capPowerReporting = this.m_objInnerService.CapPowerReporting;
                    this.m_objHelper.ReturnFunction(callIndex, "CapPowerReporting", true, capPowerReporting);
                    return capPowerReporting;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The DisplayReadBack enum value is logged boxed.
        /// </summary>
        public override DisplayReadBack CapReadBack
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapReadBack");
                    DisplayReadBack capReadBack = this.m_objInnerService.CapReadBack;
                    this.m_objHelper.ReturnFunction(callIndex, "CapReadBack", true, capReadBack);
                    return capReadBack;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The DisplayReverse enum value is logged boxed.
        /// </summary>
        public override DisplayReverse CapReverse
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapReverse");
                    DisplayReverse capReverse = this.m_objInnerService.CapReverse;
                    this.m_objHelper.ReturnFunction(callIndex, "CapReverse", true, capReverse);
                    return capReverse;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        public override bool CapScreenMode
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapScreenMode");
                    bool capScreenMode = this.m_objInnerService.CapScreenMode;
                    this.m_objHelper.ReturnFunction(callIndex, "CapScreenMode", true, capScreenMode);
                    return capScreenMode;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        public override bool CapStatisticsReporting
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapStatisticsReporting");
                    bool capStatisticsReporting = this.m_objInnerService.CapStatisticsReporting;
                    this.m_objHelper.ReturnFunction(callIndex, "CapStatisticsReporting", true, capStatisticsReporting);
                    return capStatisticsReporting;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        public override bool CapUpdateStatistics
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapUpdateStatistics");
                    bool capUpdateStatistics = this.m_objInnerService.CapUpdateStatistics;
                    this.m_objHelper.ReturnFunction(callIndex, "CapUpdateStatistics", true, capUpdateStatistics);
                    return capUpdateStatistics;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Last of the capability getters; like the others, it has no setter.
        /// </summary>
        public override bool CapVMarquee
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CapVMarquee");
                    bool capVMarquee = this.m_objInnerService.CapVMarquee;
                    this.m_objHelper.ReturnFunction(callIndex, "CapVMarquee", true, capVMarquee);
                    return capVMarquee;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write. The getter traces like the capabilities, and the setter logs the new value
        /// through CallSetProperty before assigning it to the inner service.
        /// </summary>
        public override int BlinkRate
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "BlinkRate");
                    int blinkRate = this.m_objInnerService.BlinkRate;
                    this.m_objHelper.ReturnFunction(callIndex, "BlinkRate", true, blinkRate);
                    return blinkRate;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            // The setter's return record carries no value. If the inner service rejects the value,
            // the exception is logged under the same index and rethrown, and the wrapper has
            // stored nothing of its own.
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "BlinkRate", value);
                    this.m_objInnerService.BlinkRate = value;
                    this.m_objHelper.ReturnFunction(callIndex, "BlinkRate", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The character set number is forwarded in both directions. The wrapper does not check it
        /// against CharacterSetList.
        /// </summary>
        public override int CharacterSet
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CharacterSet");
                    int characterSet = this.m_objInnerService.CharacterSet;
                    this.m_objHelper.ReturnFunction(callIndex, "CharacterSet", true, characterSet);
                    return characterSet;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "CharacterSet", value);
                    this.m_objInnerService.CharacterSet = value;
                    this.m_objHelper.ReturnFunction(callIndex, "CharacterSet", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The array from the inner service is both logged and returned; this class makes no copy
        /// of it.
        /// </summary>
        public override int[] CharacterSetList
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CharacterSetList");
                    int[] characterSetList = this.m_objInnerService.CharacterSetList;
                    this.m_objHelper.ReturnFunction(callIndex, "CharacterSetList", true, characterSetList);
                    return characterSetList;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only int from the inner service, traced with its value.
        /// </summary>
        public override int Columns
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "Columns");
                    int columns = this.m_objInnerService.Columns;
                    this.m_objHelper.ReturnFunction(callIndex, "Columns", true, columns);
                    return columns;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write window number. Both the get and the set take a fresh call index, so a read
        /// after a write appears as two separate entries.
        /// </summary>
        public override int CurrentWindow
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CurrentWindow");
                    int currentWindow = this.m_objInnerService.CurrentWindow;
                    this.m_objHelper.ReturnFunction(callIndex, "CurrentWindow", true, currentWindow);
                    return currentWindow;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "CurrentWindow", value);
                    this.m_objInnerService.CurrentWindow = value;
                    this.m_objHelper.ReturnFunction(callIndex, "CurrentWindow", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Column and row are separate properties, so moving the cursor with both produces two
        /// independently indexed set records.
        /// </summary>
        public override int CursorColumn
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CursorColumn");
                    int cursorColumn = this.m_objInnerService.CursorColumn;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorColumn", true, cursorColumn);
                    return cursorColumn;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "CursorColumn", value);
                    this.m_objInnerService.CursorColumn = value;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorColumn", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Row counterpart of CursorColumn, forwarded the same way in both directions.
        /// </summary>
        public override int CursorRow
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CursorRow");
                    int cursorRow = this.m_objInnerService.CursorRow;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorRow", true, cursorRow);
                    return cursorRow;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "CursorRow", value);
                    this.m_objInnerService.CursorRow = value;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorRow", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write DisplayCursors value, logged boxed on get and passed to CallSetProperty on
        /// set.
        /// </summary>
        public override DisplayCursors CursorType
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CursorType");
                    DisplayCursors cursorType = this.m_objInnerService.CursorType;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorType", true, cursorType);
                    return cursorType;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "CursorType", value);
                    this.m_objInnerService.CursorType = value;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorType", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write boolean, forwarded with no checks by the wrapper.
        /// </summary>
        public override bool CursorUpdate
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CursorUpdate");
                    bool cursorUpdate = this.m_objInnerService.CursorUpdate;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorUpdate", true, cursorUpdate);
                    return cursorUpdate;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "CursorUpdate", value);
                    this.m_objInnerService.CursorUpdate = value;
                    this.m_objHelper.ReturnFunction(callIndex, "CursorUpdate", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The RangeOfCharacters array from the inner service is logged and returned as the same
        /// reference.
        /// </summary>
        public override RangeOfCharacters[] CustomGlyphList
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CustomGlyphList");
                    RangeOfCharacters[] customGlyphList = this.m_objInnerService.CustomGlyphList;
                    this.m_objHelper.ReturnFunction(callIndex, "CustomGlyphList", true, customGlyphList);
                    return customGlyphList;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Comes from the inner service, so it reflects that service's stored text and not anything
        /// this wrapper keeps from earlier CheckHealth calls.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "CheckHealthText");
                    string checkHealthText = this.m_objInnerService.CheckHealthText;
                    this.m_objHelper.ReturnFunction(callIndex, "CheckHealthText", true, checkHealthText);
                    return checkHealthText;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only flag taken from the inner service on each access.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "Claimed");
                    bool claimed = this.m_objInnerService.Claimed;
                    this.m_objHelper.ReturnFunction(callIndex, "Claimed", true, claimed);
                    return claimed;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }
        /// <summary>
        /// The inner service's description, logged and returned.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceDescription");
                    string deviceDescription = this.m_objInnerService.DeviceDescription;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceDescription", true, deviceDescription);
                    return deviceDescription;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write enable flag. The new value is logged before the inner service is asked to
        /// apply it, so a rejected change still appears as an attempted set.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceEnabled");
                    bool deviceEnabled = this.m_objInnerService.DeviceEnabled;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceEnabled", true, deviceEnabled);
                    return deviceEnabled;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "DeviceEnabled", value);
                    this.m_objInnerService.DeviceEnabled = value;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceEnabled", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Reports the inner service's DeviceName. It is not m_strDeviceName, which only feeds the
        /// trace's device information.
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceName");
                    string deviceName = this.m_objInnerService.DeviceName;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceName", true, deviceName);
                    return deviceName;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write brightness, forwarded with no range checks by the wrapper.
        /// </summary>
        public override int DeviceBrightness
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceBrightness");
                    int deviceBrightness = this.m_objInnerService.DeviceBrightness;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceBrightness", true, deviceBrightness);
                    return deviceBrightness;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "DeviceBrightness", value);
                    this.m_objInnerService.DeviceBrightness = value;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceBrightness", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only int from the inner service.
        /// </summary>
        public override int DeviceColumns
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceColumns");
                    int deviceColumns = this.m_objInnerService.DeviceColumns;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceColumns", true, deviceColumns);
                    return deviceColumns;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only count from the inner service, traced with its value.
        /// </summary>
        public override int DeviceDescriptors
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceDescriptors");
                    int deviceDescriptors = this.m_objInnerService.DeviceDescriptors;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceDescriptors", true, deviceDescriptors);
                    return deviceDescriptors;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only int, logged and returned.
        /// </summary>
        public override int DeviceRows
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceRows");
                    int deviceRows = this.m_objInnerService.DeviceRows;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceRows", true, deviceRows);
                    return deviceRows;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only int, logged and returned.
        /// </summary>
        public override int DeviceWindows
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "DeviceWindows");
                    int deviceWindows = this.m_objInnerService.DeviceWindows;
                    this.m_objHelper.ReturnFunction(callIndex, "DeviceWindows", true, deviceWindows);
                    return deviceWindows;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Forwarded in both directions. The wrapper's event relays below do not consult this
        /// value.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "FreezeEvents");
                    bool freezeEvents = this.m_objInnerService.FreezeEvents;
                    this.m_objHelper.ReturnFunction(callIndex, "FreezeEvents", true, freezeEvents);
                    return freezeEvents;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "FreezeEvents", value);
                    this.m_objInnerService.FreezeEvents = value;
                    this.m_objHelper.ReturnFunction(callIndex, "FreezeEvents", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write PowerNotification value, forwarded without checks.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "PowerNotify");
                    PowerNotification powerNotify = this.m_objInnerService.PowerNotify;
                    this.m_objHelper.ReturnFunction(callIndex, "PowerNotify", true, powerNotify);
                    return powerNotify;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "PowerNotify", value);
                    this.m_objInnerService.PowerNotify = value;
                    this.m_objHelper.ReturnFunction(callIndex, "PowerNotify", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only PowerState enum from the inner service.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "PowerState");
                    PowerState powerState = this.m_objInnerService.PowerState;
                    this.m_objHelper.ReturnFunction(callIndex, "PowerState", true, powerState);
                    return powerState;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only glyph dimension from the inner service.
        /// </summary>
        public override int GlyphHeight
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "GlyphHeight");
                    int glyphHeight = this.m_objInnerService.GlyphHeight;
                    this.m_objHelper.ReturnFunction(callIndex, "GlyphHeight", true, glyphHeight);
                    return glyphHeight;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only glyph dimension from the inner service, traced like GlyphHeight.
        /// </summary>
        public override int GlyphWidth
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "GlyphWidth");
                    int glyphWidth = this.m_objInnerService.GlyphWidth;
                    this.m_objHelper.ReturnFunction(callIndex, "GlyphWidth", true, glyphWidth);
                    return glyphWidth;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write int, forwarded in both directions.
        /// </summary>
        public override int InterCharacterWait
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "InterCharacterWait");
                    int interCharacterWait = this.m_objInnerService.InterCharacterWait;
                    this.m_objHelper.ReturnFunction(callIndex, "InterCharacterWait", true, interCharacterWait);
                    return interCharacterWait;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "InterCharacterWait", value);
                    this.m_objInnerService.InterCharacterWait = value;
                    this.m_objHelper.ReturnFunction(callIndex, "InterCharacterWait", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write switch, forwarded in both directions.
        /// </summary>
        public override bool MapCharacterSet
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "MapCharacterSet");
                    bool mapCharacterSet = this.m_objInnerService.MapCharacterSet;
                    this.m_objHelper.ReturnFunction(callIndex, "MapCharacterSet", true, mapCharacterSet);
                    return mapCharacterSet;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "MapCharacterSet", value);
                    this.m_objInnerService.MapCharacterSet = value;
                    this.m_objHelper.ReturnFunction(callIndex, "MapCharacterSet", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write DisplayMarqueeFormat value.
        /// </summary>
        public override DisplayMarqueeFormat MarqueeFormat
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "MarqueeFormat");
                    DisplayMarqueeFormat marqueeFormat = this.m_objInnerService.MarqueeFormat;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeFormat", true, marqueeFormat);
                    return marqueeFormat;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "MarqueeFormat", value);
                    this.m_objInnerService.MarqueeFormat = value;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeFormat", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write int, forwarded without checks.
        /// </summary>
        public override int MarqueeRepeatWait
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "MarqueeRepeatWait");
                    int marqueeRepeatWait = this.m_objInnerService.MarqueeRepeatWait;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeRepeatWait", true, marqueeRepeatWait);
                    return marqueeRepeatWait;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "MarqueeRepeatWait", value);
                    this.m_objInnerService.MarqueeRepeatWait = value;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeRepeatWait", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write DisplayMarqueeType value, logged boxed in both directions.
        /// </summary>
        public override DisplayMarqueeType MarqueeType
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "MarqueeType");
                    DisplayMarqueeType marqueeType = this.m_objInnerService.MarqueeType;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeType", true, marqueeType);
                    return marqueeType;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "MarqueeType", value);
                    this.m_objInnerService.MarqueeType = value;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeType", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write int, forwarded without checks.
        /// </summary>
        public override int MarqueeUnitWait
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "MarqueeUnitWait");
                    int marqueeUnitWait = this.m_objInnerService.MarqueeUnitWait;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeUnitWait", true, marqueeUnitWait);
                    return marqueeUnitWait;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "MarqueeUnitWait", value);
                    this.m_objInnerService.MarqueeUnitWait = value;
                    this.m_objHelper.ReturnFunction(callIndex, "MarqueeUnitWait", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only int from the inner service.
        /// </summary>
        public override int MaximumX
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "MaximumX");
                    int maximumX = this.m_objInnerService.MaximumX;
                    this.m_objHelper.ReturnFunction(callIndex, "MaximumX", true, maximumX);
                    return maximumX;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only int from the inner service, traced like MaximumX.
        /// </summary>
        public override int MaximumY
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "MaximumY");
                    int maximumY = this.m_objInnerService.MaximumY;
                    this.m_objHelper.ReturnFunction(callIndex, "MaximumY", true, maximumY);
                    return maximumY;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-only row count, distinct from DeviceRows, which is a separate property on the inner
        /// service.
        /// </summary>
        public override int Rows
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "Rows");
                    int rows = this.m_objInnerService.Rows;
                    this.m_objHelper.ReturnFunction(callIndex, "Rows", true, rows);
                    return rows;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Describes the inner service object, not this wrapper.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "ServiceObjectDescription");
                    string serviceObjectDescription = this.m_objInnerService.ServiceObjectDescription;
                    this.m_objHelper.ReturnFunction(callIndex, "ServiceObjectDescription", true, serviceObjectDescription);
                    return serviceObjectDescription;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The inner service's Version object is logged and returned; the wrapper reports no
        /// version of its own.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "ServiceObjectVersion");
                    Version serviceObjectVersion = this.m_objInnerService.ServiceObjectVersion;
                    this.m_objHelper.ReturnFunction(callIndex, "ServiceObjectVersion", true, serviceObjectVersion);
                    return serviceObjectVersion;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Live ControlState of the inner service, logged as an enum value.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "State");
                    ControlState state = this.m_objInnerService.State;
                    this.m_objHelper.ReturnFunction(callIndex, "State", true, state);
                    return state;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Read-write screen mode number, forwarded without a check against ScreenModeList.
        /// </summary>
        public override int ScreenMode
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "ScreenMode");
                    int screenMode = this.m_objInnerService.ScreenMode;
                    this.m_objHelper.ReturnFunction(callIndex, "ScreenMode", true, screenMode);
                    return screenMode;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
            set
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallSetProperty(callIndex, "ScreenMode", value);
                    this.m_objInnerService.ScreenMode = value;
                    this.m_objHelper.ReturnFunction(callIndex, "ScreenMode", false, null);
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The DisplayScreenMode array is logged and returned as the same reference the inner
        /// service gave.
        /// </summary>
        public override DisplayScreenMode[] ScreenModeList
        {
            get
            {
                long callIndex = this.GetCallIndex();
                try
                {
                    this.m_objHelper.CallGetProperty(callIndex, "ScreenModeList");
                    DisplayScreenMode[] screenModeList = this.m_objInnerService.ScreenModeList;
                    this.m_objHelper.ReturnFunction(callIndex, "ScreenModeList", true, screenModeList);
                    return screenModeList;
                }
                catch (Exception exception)
                {
                    this.m_objHelper.ThrowException(callIndex, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Ends with CallEndMethod instead of ReturnFunction. It passes the file name again, with
        /// the CompareFirmwareResult as a second element, so the end record carries both the
        /// argument and the result.
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long callIndex = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(callIndex, "CompareFirmwareVersion", new object[] { firmwareFileName });
                CompareFirmwareResult result = this.m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                this.m_objHelper.CallEndMethod(callIndex, "CompareFirmwareVersion", new object[] { firmwareFileName, result });
                return result;
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(callIndex, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Also ends with CallEndMethod, but the array holds only the file name because the method
        /// has no result.
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long callIndex = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(callIndex, "UpdateFirmware", new object[] { firmwareFileName });
                this.m_objInnerService.UpdateFirmware(firmwareFileName);
                this.m_objHelper.CallEndMethod(callIndex, "UpdateFirmware", new object[] { firmwareFileName });
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(callIndex, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Subscription bridge. The first handler added here attaches the relay method to the inner
        /// service; later handlers only join TraceDirectIOEvent.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // Checked before adding, so the relay is attached when the list goes from empty to
                // one handler and not on later adds.
                if (this.TraceDirectIOEvent == null)
                {
                    this.m_objInnerService.DirectIOEvent += new DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
                }
                this.TraceDirectIOEvent += value;
            }
            remove
            {
                this.TraceDirectIOEvent -= value;
                // A null list after removal means the last handler has gone, so the relay is
                // detached. A new delegate instance works for this because delegates with the same
                // target and method compare equal.
                if (this.TraceDirectIOEvent == null)
                {
                    this.m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
                }
            }
        }

        /// <summary>
        /// Runs when the inner service raises DirectIOEvent. It logs the event, passes the original
        /// sender and arguments to this wrapper's subscribers, then writes the end record.
        /// Subscribers therefore see the inner service's sender, not this wrapper.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            long callIndex = this.GetCallIndex();
            try
            {
                this.m_objHelper.FireEvent(callIndex, "DirectIOEvent", e);
                if (this.TraceDirectIOEvent != null)
                {
                    // An exception from a subscriber skips EndEvent. It is logged under this
                    // event's index and rethrown into the code that raised the event on the inner
                    // service.
                    this.TraceDirectIOEvent(sender, e);
                }
                // EndEvent receives the same args object after the subscribers have run, so any
                // change they made to it is what the end record sees.
                this.m_objHelper.EndEvent(callIndex, "DirectIOEvent", e);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(callIndex, exception);
                throw exception;
            }
        }

        /// <summary>
        /// Same attach-on-first, detach-on-last scheme as DirectIOEvent, using its own subscriber
        /// list and relay method.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (this.TraceStatusUpdateEvent == null)
                {
                    // Attached only when the list is still empty, so the inner service holds a
                    // single status relay.
                    this.m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
                }
                this.TraceStatusUpdateEvent += value;
            }
            remove
            {
                this.TraceStatusUpdateEvent -= value;
                if (this.TraceStatusUpdateEvent == null)
                {
                    // Detached once the last handler is removed, so the inner service stops
                    // calling into this wrapper for status updates.
                    this.m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
                }
            }
        }

        /// <summary>
        /// Relay for status updates. Each update gets its own call index and is traced as a
        /// FireEvent and EndEvent pair around the subscribers.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            long callIndex = this.GetCallIndex();
            try
            {
                this.m_objHelper.FireEvent(callIndex, "StatusUpdateEvent", e);
                if (this.TraceStatusUpdateEvent != null)
                {
                    this.TraceStatusUpdateEvent(sender, e);
                }
                // Written only after every subscriber returns normally; a throwing subscriber
                // leaves just the FireEvent and exception records for this index.
                this.m_objHelper.EndEvent(callIndex, "StatusUpdateEvent", e);
            }
            catch (Exception exception)
            {
                this.m_objHelper.ThrowException(callIndex, exception);
                throw exception;
            }
        }
    }
}
