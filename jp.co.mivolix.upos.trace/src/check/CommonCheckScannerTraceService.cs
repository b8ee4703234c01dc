/*
 * Wraps another CheckScanner service and passes its properties, methods and events through,
 * writing a trace record around each step with a CommonTraceServiceHelper. Each traced member
 * first takes a number from GetCallIndex, logs the call and its arguments, calls the inner
 * service, then logs the returned value or a plain completion. If the inner call throws, the
 * member logs the exception under the same number and throws it again. Open reads the trace
 * settings from configuration and starts the helper's trace before the inner Open runs; Close, and
 * an Open that fails, end it. Events from the inner service reach this object's subscribers
 * through private forwarding handlers, attached only while at least one subscriber exists.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;


namespace jp.co.mivolix.upos.trace.check
{
    /// <summary>
    /// Abstract base that only adds tracing: no member here changes an argument or a result, apart
    /// from the int CheckHealth overload, which casts its level. Nothing in this class assigns
    /// m_objInnerService, so it must refer to a working CheckScanner before any member is used.
    /// Without it, a property or method fails with a NullReferenceException inside its try block,
    /// which is logged and rethrown. Adding an event handler fails the same way, but without a log
    /// record.
    /// </summary>
    public abstract class CommonCheckScannerTraceService : CheckScanner
    {
        /// <summary>
        /// Target of every forwarded call. Each getter reads from it, each setter writes to it, and
        /// each method calls the same-named method on it with the same arguments. Each event
        /// accessor adds or removes this object's forwarding handler on the matching event here.
        /// </summary>
        protected CheckScanner m_objInnerService = null;
        /// <summary>
        /// Receives every trace record. Open configures it through InitializeDeviceInformation and
        /// StartTrace. Its IsTraceMode answer decides whether calls get real numbers or 0.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;
        /// <summary>
        /// Category label handed to the helper in Open, together with the device name and the
        /// configured logical name.
        /// </summary>
        protected string m_strDeviceCategory;
        /// <summary>
        /// Passed to InitializeDeviceInformation exactly as it stands when Open runs; no code in
        /// this class sets it.
        /// </summary>
        protected string m_strDeviceName;
    
        /// <summary>
        /// Static, so one counter is shared by every instance of every class derived from this one
        /// in the process. It is only changed inside GetCallIndexCount under g_objCountLock. It
        /// starts at 0, so the first traced call gets number 1.
        /// </summary>
        protected static long g_lCallIndex;
        /// <summary>
        /// Static lock guarding g_lCallIndex, so that two instances numbering calls on different
        /// threads never get the same number.
        /// </summary>
        protected static object g_objCountLock = new object();

        /// <summary>
        /// Builds the helper before any traced member can run and fixes the category label. The
        /// inner service and the device name are left as they are.
        /// </summary>
        public CommonCheckScannerTraceService()
        {
            m_objHelper = new CommonTraceServiceHelper();
            m_strDeviceCategory = "CheckScanner";
        }
    
        /// <summary>
        /// Only clears the two references. It calls nothing on the inner service or the helper, so
        /// it neither closes the device nor ends the trace.
        /// </summary>
        ~CommonCheckScannerTraceService()
        {
    
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Returns 0 without touching the shared counter when the helper is not in trace mode, so
        /// numbers are used up only by traced calls. When tracing, three calls made from any
        /// instances get 1, 2 and 3 in the order they reach the lock. Each member takes its number
        /// once and reuses it for its call, return and exception records, which lets those records
        /// be matched.
        /// </summary>
        protected long GetCallIndex()
        {
            long lCallIndex = 0;
            if (m_objHelper.IsTraceMode() == true)
            {
                lCallIndex = GetCallIndexCount();
            }
            return lCallIndex;
        }
    
        /// <summary>
        /// The increment and the read happen under one lock, so the value returned is exactly the
        /// one this call produced. For example, with the counter at 4, the caller gets 5 even if
        /// another thread is waiting to make it 6.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            lock (g_objCountLock)
            {
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }
    
        #region 1.9.3 Common Properties

        //-------------------------------
        // Trace non-common properties
        //-------------------------------
        // CapAutoContrast property
        public override Boolean CapAutoContrast
        {
            // Reference pattern for every getter below: number the call, log the read, read the
            // inner property, log the result with true as the flag for a returned value, and
            // return the value unchanged. On failure the exception is logged against the same
            // number and thrown again.
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The read is logged before the inner service is touched. So if reading the
                    // property throws, the log still has a call record that pairs with the
                    // exception record.
                    m_objHelper.CallGetProperty(lCallIndex, "CapAutoContrast");
                    Boolean ret = m_objInnerService.CapAutoContrast;
                    // The first four getters and Contrast turn the value into a string before
                    // logging it, so a true value is recorded as "True". Later getters hand the
                    // raw value to the helper instead.
                    String strValue = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapAutoContrast", true, strValue);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    // Throwing again after ThrowException means the caller still sees the
                    // exception from the inner service; tracing only adds a record.
                    throw ex;
                }
            }
        }

        // CapCompareFirmwareVersion property
        public override Boolean CapCompareFirmwareVersion
        {
            // Same steps as CapAutoContrast; only the property name in the records and the
            // forwarded property differ.
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
                    // The value comes straight from the inner service and is logged as "True" or
                    // "False" by the ToString call below.
                    Boolean ret = m_objInnerService.CapCompareFirmwareVersion;
                    String strValue = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strValue);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapContrast property
        public override Boolean CapContrast
        {
            // Same read-and-log steps as the other string-logging getters above.
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapContrast");
                    Boolean ret = m_objInnerService.CapContrast;
                    String strValue = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapContrast", true, strValue);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapUpdateFirmware property
        public override Boolean CapUpdateFirmware
        {
            // Same read-and-log steps. Like the other getters, it keeps no cached value, so every
            // read reaches the inner service.
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
                    Boolean ret = m_objInnerService.CapUpdateFirmware;
                    String strValue = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strValue);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        //-------------------------------
        // Trace Common properties
        //-------------------------------

        // Contrast property
        public override int Contrast
        {
            // Traced getter for an int. ToString makes a value of 50 appear in the log as "50".
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Contrast");
                    int ret = m_objInnerService.Contrast;
                    String strValue = ret.ToString();
                    m_objHelper.ReturnFunction(lCallIndex, "Contrast", true, strValue);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            // Setter pattern: log the requested value, assign it to the inner service, then log a
            // completion with false and null because nothing is returned. If the inner service
            // rejects the value, the log shows the attempted value followed by the exception.
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // This setter passes the value as a string; the setters further down pass the
                    // raw value and leave formatting to the helper.
                    m_objHelper.CallSetProperty(lCallIndex, "Contrast", value.ToString());
                    m_objInnerService.Contrast = value;
                    m_objHelper.ReturnFunction(lCallIndex, "Contrast", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CompareFirmwareVersion method
        public override CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
        {
            // Unlike most methods here, it closes with CallEndMethod rather than ReturnFunction.
            // The end record repeats the file name alongside the CompareFirmwareResult, so both
            // appear in one entry.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", new object[] { firmwareFileName });
                CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Called only after the inner call succeeds, so a failed comparison leaves the
                // call record and an exception record but no end record.
                m_objHelper.CallEndMethod(lCallIndex,
                      "CompareFirmwareVersion",
                      new object[] { firmwareFileName, ret });
                return (ret);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // UpdateFirmware method
        public override void UpdateFirmware(String firmwareFileName)
        {
            // Ends with CallEndMethod, whose argument array holds only the file name because
            // nothing is returned.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", new object[] { firmwareFileName });
                m_objInnerService.UpdateFirmware(firmwareFileName);
                m_objHelper.CallEndMethod(lCallIndex,
                      "UpdateFirmware",
                      new object[] { firmwareFileName });
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion

        #region 1.9.4 CheckScanner Device Specific Methods and Properties

        // returned methods and properties

        // CapAutoGenerateFileId property
        public override Boolean CapAutoGenerateFileId
        {
            // From this getter on, the raw value is passed to ReturnFunction instead of a string,
            // so how it is shown in the trace depends on the helper.
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapAutoGenerateFileId");
                    Boolean ret = m_objInnerService.CapAutoGenerateFileId;
                    m_objHelper.ReturnFunction(lCallIndex, "CapAutoGenerateFileId", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapAutoGenerateImageTagData property
        public override Boolean CapAutoGenerateImageTagData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapAutoGenerateImageTagData");
                    Boolean ret = m_objInnerService.CapAutoGenerateImageTagData;
                    m_objHelper.ReturnFunction(lCallIndex, "CapAutoGenerateImageTagData", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapAutoSize property
        public override Boolean CapAutoSize
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapAutoSize");
                    Boolean ret = m_objInnerService.CapAutoSize;
                    m_objHelper.ReturnFunction(lCallIndex, "CapAutoSize", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapColor property
        public override CheckColors CapColor
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapColor");
                    // A CheckColors value is passed through as is; if the inner service returns
                    // combined flags, they are neither checked nor changed.
                    CheckColors ret = m_objInnerService.CapColor;
                    m_objHelper.ReturnFunction(lCallIndex, "CapColor", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapConcurrentMicr property
        public override Boolean CapConcurrentMicr
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentMicr");
                    Boolean ret = m_objInnerService.CapConcurrentMicr;
                    m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentMicr", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapDefineCropArea property
        public override Boolean CapDefineCropArea
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapDefineCropArea");
                    Boolean ret = m_objInnerService.CapDefineCropArea;
                    m_objHelper.ReturnFunction(lCallIndex, "CapDefineCropArea", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapImageFormat property
        public override CheckImageFormats CapImageFormat
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapImageFormat");
                    // The CheckImageFormats value is logged and returned unchanged, with no check
                    // against ImageFormat.
                    CheckImageFormats ret = m_objInnerService.CapImageFormat;
                    m_objHelper.ReturnFunction(lCallIndex, "CapImageFormat", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapImageTagData property
        public override Boolean CapImageTagData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapImageTagData");
                    Boolean ret = m_objInnerService.CapImageTagData;
                    m_objHelper.ReturnFunction(lCallIndex, "CapImageTagData", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapMicrDevice property
        public override Boolean CapMicrDevice
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapMicrDevice");
                    Boolean ret = m_objInnerService.CapMicrDevice;
                    m_objHelper.ReturnFunction(lCallIndex, "CapMicrDevice", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapPowerReporting property
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
                    // The PowerReporting value goes to the log and the caller exactly as the inner
                    // service gives it.
                    PowerReporting ret = m_objInnerService.CapPowerReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapStoreImageFiles property
        public override Boolean CapStoreImageFiles
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStoreImageFiles");
                    Boolean ret = m_objInnerService.CapStoreImageFiles;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStoreImageFiles", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapValidationDevice property
        public override Boolean CapValidationDevice
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapValidationDevice");
                    Boolean ret = m_objInnerService.CapValidationDevice;
                    m_objHelper.ReturnFunction(lCallIndex, "CapValidationDevice", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
        // Trace properties
        // AutoDisable property
        public override Boolean AutoDisable
        {
            // Read and write both reach the inner service; this class holds no copy of
            // AutoDisable.
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "AutoDisable");
                    Boolean ret = m_objInnerService.AutoDisable;
                    m_objHelper.ReturnFunction(lCallIndex, "AutoDisable", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            // Setters from here on pass the raw value to CallSetProperty, where the Contrast
            // setter passed a string.
            set
            {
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

        // Color property
        public override CheckColors Color
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Color");
                    CheckColors ret = m_objInnerService.Color;
                    m_objHelper.ReturnFunction(lCallIndex, "Color", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The requested colour is logged before the inner service sees it, so a value
                    // the inner service refuses still shows up in the trace.
                    m_objHelper.CallSetProperty(lCallIndex, "Color", value);
                    m_objInnerService.Color = value;
                    m_objHelper.ReturnFunction(lCallIndex, "Color", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // ConcurrentMicr property
        public override Boolean ConcurrentMicr
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ConcurrentMicr");
                    Boolean ret = m_objInnerService.ConcurrentMicr;
                    m_objHelper.ReturnFunction(lCallIndex, "ConcurrentMicr", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "ConcurrentMicr", value);
                    m_objInnerService.ConcurrentMicr = value;
                    m_objHelper.ReturnFunction(lCallIndex, "ConcurrentMicr", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CropAreaCount property
        public override int CropAreaCount
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CropAreaCount");
                    // Read-only here: no setter is defined, so assigning it is a compile error.
                    int ret = m_objInnerService.CropAreaCount;
                    m_objHelper.ReturnFunction(lCallIndex, "CropAreaCount", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // DataCount property
        public override int DataCount
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DataCount");
                    // Each read is a separate traced call with its own number, so polling
                    // DataCount adds a call record and a return record to the log every time.
                    int ret = m_objInnerService.DataCount;
                    m_objHelper.ReturnFunction(lCallIndex, "DataCount", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // DataEventEnabled property
        public override Boolean DataEventEnabled
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DataEventEnabled");
                    Boolean ret = m_objInnerService.DataEventEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DataEventEnabled", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // The log record for the set is written before the inner service changes the
                    // value, so any records the change itself produces come after it.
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

        // DocumentHeight property
        public override int DocumentHeight
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DocumentHeight");
                    int ret = m_objInnerService.DocumentHeight;
                    m_objHelper.ReturnFunction(lCallIndex, "DocumentHeight", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DocumentHeight", value);
                    m_objInnerService.DocumentHeight = value;
                    m_objHelper.ReturnFunction(lCallIndex, "DocumentHeight", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // DocumentWidth property
        public override int DocumentWidth
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DocumentWidth");
                    int ret = m_objInnerService.DocumentWidth;
                    m_objHelper.ReturnFunction(lCallIndex, "DocumentWidth", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "DocumentWidth", value);
                    m_objInnerService.DocumentWidth = value;
                    m_objHelper.ReturnFunction(lCallIndex, "DocumentWidth", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // FileId property
        public override String FileId
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FileId");
                    // The string is handed on as is, so a null FileId reaches both the helper and
                    // the caller as null.
                    string ret = m_objInnerService.FileId;
                    m_objHelper.ReturnFunction(lCallIndex, "FileId", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    // Logged before assignment, including null or empty values; this class does
                    // not validate them.
                    m_objHelper.CallSetProperty(lCallIndex, "FileId", value);
                    m_objInnerService.FileId = value;
                    m_objHelper.ReturnFunction(lCallIndex, "FileId", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // FileIndex property
        public override int FileIndex
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FileIndex");
                    int ret = m_objInnerService.FileIndex;
                    m_objHelper.ReturnFunction(lCallIndex, "FileIndex", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "FileIndex", value);
                    m_objInnerService.FileIndex = value;
                    m_objHelper.ReturnFunction(lCallIndex, "FileIndex", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // ImageData property
        public override Bitmap ImageData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ImageData");
                    // The same Bitmap reference goes to the helper and to the caller. No copy is
                    // made here, so both hold the object the inner service returned.
                    Bitmap ret = m_objInnerService.ImageData;
                    m_objHelper.ReturnFunction(lCallIndex, "ImageData", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // ImageFormat property
        public override CheckImageFormats ImageFormat
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ImageFormat");
                    // The getter and setter forward to the inner service's ImageFormat without
                    // comparing it with CapImageFormat.
                    CheckImageFormats ret = m_objInnerService.ImageFormat;
                    m_objHelper.ReturnFunction(lCallIndex, "ImageFormat", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "ImageFormat", value);
                    m_objInnerService.ImageFormat = value;
                    m_objHelper.ReturnFunction(lCallIndex, "ImageFormat", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // ImageMemoryStatus property
        public override ImageMemoryStatus ImageMemoryStatus
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ImageMemoryStatus");
                    // An ImageMemoryStatus value passed through unchanged.
                    ImageMemoryStatus ret = m_objInnerService.ImageMemoryStatus;
                    m_objHelper.ReturnFunction(lCallIndex, "ImageMemoryStatus", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // ImageTagData property
        public override String ImageTagData
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ImageTagData");
                    // The tag string may be null or empty; it is logged and returned without
                    // change.
                    String ret = m_objInnerService.ImageTagData;
                    m_objHelper.ReturnFunction(lCallIndex, "ImageTagData", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "ImageTagData", value);
                    m_objInnerService.ImageTagData = value;
                    m_objHelper.ReturnFunction(lCallIndex, "ImageTagData", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // MapMode property
        public override MapMode MapMode
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "MapMode");
                    // The MapMode value is logged and returned unchanged; the unit it selects is
                    // not used anywhere in this class.
                    MapMode ret = m_objInnerService.MapMode;
                    m_objHelper.ReturnFunction(lCallIndex, "MapMode", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "MapMode", value);
                    // The inner service receives the new MapMode only after the set has been
                    // logged, so a rejected mode still leaves its record.
                    m_objInnerService.MapMode = value;
                    m_objHelper.ReturnFunction(lCallIndex, "MapMode", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // MaxCropAreas property
        public override int MaxCropAreas
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "MaxCropAreas");
                    int ret = m_objInnerService.MaxCropAreas;
                    m_objHelper.ReturnFunction(lCallIndex, "MaxCropAreas", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // PowerNotify property
        public override PowerNotification PowerNotify
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
                    // The PowerNotification value is returned exactly as read from the inner
                    // service.
                    PowerNotification ret = m_objInnerService.PowerNotify;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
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

        // PowerState property
        public override PowerState PowerState
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "PowerState");
                    // Read-only PowerState, traced like the other getters.
                    PowerState ret = m_objInnerService.PowerState;
                    m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // Quality property
        public override int Quality
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Quality");
                    // The int is logged as is; no range check is made against QualityList.
                    int ret = m_objInnerService.Quality;
                    m_objHelper.ReturnFunction(lCallIndex, "Quality", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lCallIndex, "Quality", value);
                    // The requested quality goes to the inner service unchecked, so any
                    // out-of-range handling happens there.
                    m_objInnerService.Quality = value;
                    m_objHelper.ReturnFunction(lCallIndex, "Quality", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // QualityList property
        public override int[] QualityList
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "QualityList");
                    // The same array reference is logged and returned, so a caller that changes
                    // its elements changes the array the helper was given.
                    int[] ret = m_objInnerService.QualityList;
                    m_objHelper.ReturnFunction(lCallIndex, "QualityList", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // RemainingImagesEstimate property
        public override int RemainingImagesEstimate
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "RemainingImagesEstimate");
                    // Each read returns the inner service's current estimate; nothing is cached
                    // between reads.
                    int ret = m_objInnerService.RemainingImagesEstimate;
                    m_objHelper.ReturnFunction(lCallIndex, "RemainingImagesEstimate", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        // BeginInsertion method
        public override void BeginInsertion(int timeout)
        {
            // Void methods in this region close with ReturnFunction(false, null), where the
            // firmware methods close with CallEndMethod.
            long lCallIndex = GetCallIndex();
            try
            {
                // The timeout is boxed into a one-element array so the helper records it as the
                // single argument.
                m_objHelper.CallMethod(lCallIndex, "BeginInsertion",
                      new object[] { timeout });
                m_objInnerService.BeginInsertion(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "BeginInsertion", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // BeginRemoval method
        public override void BeginRemoval(int timeout)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "BeginRemoval",
                      new object[] { timeout });
                // If the removal call throws, the completion record is skipped and only the
                // exception is logged.
                m_objInnerService.BeginRemoval(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "BeginRemoval", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // ClearImage method
        public override void ClearImage(CheckImageClear by)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The CheckImageClear value is recorded as the only argument before the inner
                // call.
                m_objHelper.CallMethod(lCallIndex, "ClearImage",
                      new object[] { by });
                m_objInnerService.ClearImage(by);
                m_objHelper.ReturnFunction(lCallIndex, "ClearImage", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // ClearInput method
        public override void ClearInput()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Parameterless methods pass null rather than an empty array as the argument list.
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

        // ClearInputProperties method
        public override void ClearInputProperties()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // Same shape as ClearInput: number, log, forward, log completion.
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

        // DefineCropArea method
        public override void DefineCropArea(int cropAreaId, int x, int y, int width, int height)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The five arguments are recorded in the same order they are passed to the inner
                // service, so the trace matches the call exactly.
                m_objHelper.CallMethod(lCallIndex, "DefineCropArea",
                      new object[] { cropAreaId, x, y, width, height });
                m_objInnerService.DefineCropArea(cropAreaId, x, y, width, height);
                m_objHelper.ReturnFunction(lCallIndex, "DefineCropArea", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // EndInsertion method
        public override void EndInsertion()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // A parameterless method traced with a null argument list, like the other
                // parameterless calls.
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

        // EndRemoval method
        public override void EndRemoval()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "EndRemoval", null);
                // If the inner call throws, the exception is logged under this call's number and
                // thrown again to the caller.
                m_objInnerService.EndRemoval();
                m_objHelper.ReturnFunction(lCallIndex, "EndRemoval", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // RetrieveImage method
        public override void RetrieveImage(int cropAreaId)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The crop area id is logged before the inner service uses it, so an invalid id
                // still appears in the trace.
                m_objHelper.CallMethod(lCallIndex, "RetrieveImage",
                      new object[] { cropAreaId });
                m_objInnerService.RetrieveImage(cropAreaId);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveImage", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // RetrieveMemory method
        public override void RetrieveMemory(CheckImageLocate by)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveMemory",
                      new object[] { by });
                // The CheckImageLocate value is logged as the only argument.
                m_objInnerService.RetrieveMemory(by);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveMemory", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // StoreImage method
        public override void StoreImage(int cropAreaId)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "StoreImage",
                      new object[] { cropAreaId });
                // Forwards the crop area id unchanged and logs only a completion, since nothing is
                // returned.
                m_objInnerService.StoreImage(cropAreaId);
                m_objHelper.ReturnFunction(lCallIndex, "StoreImage", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion

        #region 1.9.2.1 Device Common Properties

        //returned properties

        // CheckHealthText property
        public override String CheckHealthText
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
                    // The health text is returned as the inner service holds it; this class does
                    // not store the result of its own CheckHealth calls.
                    String ret = m_objInnerService.CheckHealthText;
                    m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // Claimed property
        public override Boolean Claimed
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "Claimed");
                    // Claimed is read from the inner service each time, not tracked by Claim or
                    // Release here.
                    Boolean ret = m_objInnerService.Claimed;
                    m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // DeviceEnabled property
        public override Boolean DeviceEnabled
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
                    // DeviceEnabled is traced in both directions; the set is logged before it
                    // reaches the inner service.
                    Boolean ret = m_objInnerService.DeviceEnabled;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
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

        // FreezeEvents property
        public override Boolean FreezeEvents
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
                    // FreezeEvents is only forwarded. It is the inner service that decides whether
                    // to raise the events this class relays.
                    Boolean ret = m_objInnerService.FreezeEvents;
                    m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
            set
            {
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

        // State property
        public override ControlState State
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "State");
                    // The ControlState comes from the inner service, so it reflects the inner
                    // service's state, not any state kept by this wrapper.
                    ControlState ret = m_objInnerService.State;
                    m_objHelper.ReturnFunction(lCallIndex, "State", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        // Claim method
        public override void Claim(int timeout)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The timeout is recorded as the only argument before the inner Claim blocks.
                m_objHelper.CallMethod(lCallIndex, "Claim", new object[] { timeout });
                m_objInnerService.Claim(timeout);
                m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // Close method
        public override void Close()
        {
            // Closes the inner service and then ends the trace. Because the trace is still open
            // during these steps, the Close call and its return are both recorded.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
                m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
                // Reached only after the inner Close succeeds. If it throws, the exception is
                // logged and the trace is left running.
                m_objHelper.EndTrace();
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // CheckHealth method
        public override String CheckHealth(HealthCheckLevel level)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The HealthCheckLevel is logged as the only argument; the text from the inner
                // service is logged and returned.
                m_objHelper.CallMethod(lCallIndex, "CheckHealth",
                      new object[] { level });
                String ret = m_objInnerService.CheckHealth(level);
                m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, ret);
                return (ret);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // CheckHealth method(for trace)
        public virtual void CheckHealth(int level)
        {
            // An extra overload that takes the level as an int and casts it to HealthCheckLevel
            // with no range check. The resulting text is neither returned nor logged.
            long lCallIndex = GetCallIndex();
            try
            {
                // The level is logged as its decimal string, so 2 is recorded as "2", not as an
                // enum name.
                String level_str = level.ToString();
                m_objHelper.CallMethod(lCallIndex, "CheckHealth",
                      new object[] { level_str });
                m_objInnerService.CheckHealth( (HealthCheckLevel)level );
                // Ends with CallEndMethod and a null argument list, since this overload passes
                // nothing back.
                m_objHelper.CallEndMethod(lCallIndex,
                      "CheckHealth", null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // DirectIO method
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            // Logs the command, data and object before the call, then logs and returns the
            // DirectIOData produced by the inner service.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "DirectIO",
                  new object[] { command, data, obj });
                // The obj reference goes to the inner service unchanged, so any change it makes to
                // that object is visible to the caller.
                DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
                m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, ret);
                return (ret);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // Open method
        public override void Open()
        {
            /* Trace settings  */

            /* Dump file name */
            String strDumpFile = GetConfigurationProperty("mivolix.trace.file");

            /* Max file size of dump data  */
            String strMaxSize = GetConfigurationProperty("mivolix.trace.max.size");

            /* Trace on/off */
            String strTraceEnabled = GetConfigurationProperty("mivolix.tracing");

            /* Check setting */
            int iMaxSize = 0;
            // The three trace settings above are read through this object's own
            // GetConfigurationProperty, not the inner service's. This happens before the try
            // block, so a failure there is neither traced nor turned into an EndTrace.
            Boolean bTraceEnabled = false;
            // Tracing is turned on only when all three settings exist. If any is null, it stays
            // off with a size of 0, and the null file name is still passed to StartTrace.
            if ((strDumpFile != null) && (strMaxSize != null) && (strTraceEnabled != null))
            {
                try
                {
                    // The size setting is multiplied by 1024, so "512" gives 524288.
                    iMaxSize = Int32.Parse(strMaxSize) * 1024;
                    // Boolean.Parse accepts "true" or "false" in any letter case, with surrounding
                    // spaces ignored. Any other text throws and turns tracing off.
                    bTraceEnabled = Boolean.Parse(strTraceEnabled);
                }
                catch
                {
                    // Any parse failure turns tracing off, but iMaxSize keeps the value it already
                    // got if the size parsed before the flag failed.
                    bTraceEnabled = false;
                }
            }

            // Logical name for trace printing
            String strDeviceName = null;
            // The logical name from configuration is passed to the helper as the third device
            // label.
            strDeviceName = GetConfigurationProperty("LogicalName");

            // The helper must know the device labels before StartTrace, so the first records of
            // this session carry them.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory,
                                                    m_strDeviceName,
                                                    strDeviceName);
            // Start  Trace
            m_objHelper.StartTrace(bTraceEnabled, strDumpFile, iMaxSize);

            // The number is taken after StartTrace, so Open's own call is numbered whenever the
            // configuration turned tracing on.
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "Open", null);
                // The inner Open runs only after tracing has started, so anything it triggers can
                // already be logged.
                m_objInnerService.Open();
                m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                // Ends the trace only after the failure is logged, so the last record in the trace
                // is the exception from Open.
                m_objHelper.EndTrace();
                throw ex;
            }
        }

        // Release method
        public override void Release()
        {
            // Release is traced and forwarded; this class keeps no claim state of its own.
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

        #endregion

        #region 1.9.2.2 Device Statistics

        // returned properties

        // CapStatisticsReporting property
        public override Boolean CapStatisticsReporting
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
                    Boolean ret = m_objInnerService.CapStatisticsReporting;
                    m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // CapUpdateStatistics property
        public override Boolean CapUpdateStatistics
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
                    Boolean ret = m_objInnerService.CapUpdateStatistics;
                    m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }


        // ResetStatistics method
        public override void ResetStatistics(String[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The string array is wrapped as one element of a new object array, so the helper
                // receives it as one argument rather than one argument per name.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics",
                      new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // ResetStatistics method
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The StatisticCategories value is recorded as the single argument.
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics",
                      new object[] { statistics });
                m_objInnerService.ResetStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // ResetStatistics method
        public override void ResetStatistics()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The parameterless overload logs a null argument list.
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

        // RetrieveStatistics method
        public override String RetrieveStatistics(String[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The array is wrapped as one argument, and the returned string is logged in full
                // before it is handed back.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics",
                      new object[] { statistics });
                String ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
                return (ret);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // RetrieveStatistics method
        public override String RetrieveStatistics(StatisticCategories statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics",
                      new object[] { statistics });
                // The category value goes in as the single argument; the result string is logged
                // and returned unchanged.
                String ret = m_objInnerService.RetrieveStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
                return (ret);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // RetrieveStatistics method
        public override String RetrieveStatistics()
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                // The overload with no arguments is logged with a null argument list; its result
                // is traced like the others.
                String ret = m_objInnerService.RetrieveStatistics();
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
                return (ret);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // UpdateStatistics method
        public override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The category and the new value are logged as two arguments, in call order.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics",
                      new object[] { statistics, value });
                m_objInnerService.UpdateStatistics(statistics, value);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // UpdateStatistics method
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The Statistic array is wrapped so that the helper sees one argument holding the
                // whole array.
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics",
                      new object[] { statistics });
                m_objInnerService.UpdateStatistics(statistics);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // UpdateStatistic method
        public override void UpdateStatistic(String name, Object value)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic",
                      new object[] { name, value });
                // The name and value are forwarded unchanged after logging.
                m_objInnerService.UpdateStatistic(name, value);
                m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion

        #region 1.9.2.6 Common Properties

        // returned properties

        // DeviceDescription property
        public override String DeviceDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
                    // This and the following descriptive getters are traced like any other read,
                    // so each access adds a call record and a return record.
                    String ret = m_objInnerService.DeviceDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // DeviceName property
        public override String DeviceName
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
                    // Returns the inner service's DeviceName, not the m_strDeviceName label held
                    // by this class.
                    String ret = m_objInnerService.DeviceName;
                    m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // ServiceObjectDescription property
        public override String ServiceObjectDescription
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
                    // The description text is the inner service's, passed through unchanged.
                    String ret = m_objInnerService.ServiceObjectDescription;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // ServiceObjectVersion property
        public override Version ServiceObjectVersion
        {
            get
            {
                long lCallIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
                    // The Version object from the inner service is logged and returned as the same
                    // reference.
                    Version ret = m_objInnerService.ServiceObjectVersion;
                    m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, ret);
                    return (ret);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }

        // RetrieveStatistic method
        public override String RetrieveStatistic(String statistic)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The statistic name is recorded as the only argument, and the result string is
                // logged before it is returned.
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic",
                      new object[] { statistic });
                String ret = m_objInnerService.RetrieveStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, ret);
                return (ret);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // ResetStatistic method
        public override void ResetStatistic(String statistic)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic",
                      new object[] { statistic });
                // Forwards the statistic name unchanged and logs only a completion.
                m_objInnerService.ResetStatistic(statistic);
                m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        #endregion

        #region 1.8.5 Device Events

        // DataEvent/Handler
        private event DataEventHandler TraceDataEvent;
        /// <summary>
        /// Custom accessors keep this object's subscribers in TraceDataEvent and attach one
        /// forwarding handler to the inner service only while that list is non-empty. For example:
        /// add A attaches the forwarder; add B does not attach it again; removing A keeps it;
        /// removing B detaches it.
        /// </summary>
        public override event DataEventHandler DataEvent
        {  
            add
            {
                // Checked before adding, so the forwarder is attached once, when the subscriber
                // list goes from empty to non-empty.
                if (TraceDataEvent == null)
                {
                    m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }
                TraceDataEvent += value;
            }
            remove
            {
                TraceDataEvent -= value;
                // A null list after removal means no subscribers remain, so the inner subscription
                // is dropped too.
                if (TraceDataEvent == null)
                {
                    // A new delegate instance can remove the old one because delegates compare
                    // equal when they have the same target and method.
                    m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }

        /// <summary>
        /// Runs on whatever thread the inner service raises DataEvent on. It takes a call number
        /// from the same shared counter, so event records are numbered in line with method and
        /// property calls.
        /// </summary>
        private void m_objInnerService_DataEvent(Object sender, DataEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                // The event is logged before any subscriber runs, so an exception from a
                // subscriber follows its FireEvent record in the log.
                m_objHelper.FireEvent(lCallIndex,
                  "DataEvent", e);
                // Guards against the list having become empty between the inner service raising
                // the event and this handler running.
                if (TraceDataEvent != null)
                {
                    // The sender from the inner service is passed on, so subscribers see the inner
                    // service as the sender, not this wrapper.
                    TraceDataEvent(sender, e);
                }
                // Reached only when every subscriber returns normally. An exception from a
                // subscriber skips this, is logged, and is thrown back to the code in the inner
                // service that raised the event.
                m_objHelper.EndEvent(lCallIndex,
                  "DataEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        // ErrorEvent/Handler
        private event DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// Same add and remove scheme as DataEvent, with the subscribers held in TraceErrorEvent.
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
        /// Logs the DeviceErrorEventArgs before and after the subscribers run. Any change a
        /// subscriber makes to the args is on the same object that EndEvent receives.
        /// </summary>
        private void m_objInnerService_ErrorEvent(Object sender, DeviceErrorEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex,
                  "ErrorEvent", e);
                if (TraceErrorEvent != null)
                {
                    TraceErrorEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex,
                  "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // DirectIOEvent/Handler
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// Same add and remove scheme, with the subscribers held in TraceDirectIOEvent.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }
        /// <summary>
        /// The DirectIOEventArgs object passed to subscribers is the same one given to FireEvent
        /// and EndEvent, so both records refer to it.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(Object sender, DirectIOEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex,
                  "DirectIOEvent", e);
                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex,
                  "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }

        // StatusUpdateEvent/Handler
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// Same add and remove scheme, with the subscribers held in TraceStatusUpdateEvent.
        /// </summary>
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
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
        /// Status updates are traced like the other events: numbered, logged, relayed with the
        /// original sender, then logged again once the subscribers return.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(Object sender, StatusUpdateEventArgs e)
        {
            long lCallIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lCallIndex,
                  "StatusUpdateEvent", e);
                if (TraceStatusUpdateEvent != null)
                {
                    TraceStatusUpdateEvent(sender, e);
                }
                m_objHelper.EndEvent(lCallIndex,
                  "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
        #endregion
    }
}
