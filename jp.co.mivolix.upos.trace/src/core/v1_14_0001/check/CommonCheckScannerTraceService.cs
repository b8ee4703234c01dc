/*
 * Wraps another CheckScanner service object and forwards each UPOS property, method and event of
 * this class to it, recording every step through a trace helper. Each member takes a call index,
 * logs the call and its arguments, delegates to m_objInnerService, logs the return, and on any
 * exception logs it and rethrows. Open reads the trace file, size and on/off settings from the
 * configuration, hands them with the device names to the helper and starts tracing before the
 * inner Open; Close ends tracing after the inner Close. Events are relayed by subscribing to the
 * inner service only while at least one outside handler is registered.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;

//deviceCategoryのバージョンは、UPOS_Ver.を参照してください。
namespace jp.co.mivolix.upos.trace.core.v1_14_0001.check
{
    /// <summary>
    /// Abstract, so a derived type supplies the inner service. Every member here dereferences
    /// m_objInnerService right after logging the call. If it is unset, that member logs a
    /// NullReferenceException through the helper and rethrows it like any other failure.
    /// </summary>
    public abstract class CommonCheckScannerTraceService : CheckScanner
    {
        /// <summary>
        /// The inner service that receives each forwarded call. It is the only source of the values
        /// returned and of the events re-raised here, so it must be assigned before Open or any
        /// other member is used.
        /// </summary>
        protected CheckScanner m_objInnerService;
        /// <summary>
        /// Created once per instance in the constructor. It holds the trace state that Open starts
        /// and that Close or a failed Open ends. Every member reports to it in call, return or
        /// exception order.
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;

        /// <summary>
        /// Category handed to the helper in Open; the constructor fixes it for this class.
        /// </summary>
        protected string m_strDeviceCategory;
        /// <summary>
        /// Device name handed to the helper in Open. Nothing in this class assigns it, so it stays
        /// null unless it is set before Open runs.
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// Source of call indexes. It is static, so all instances of this class and its subclasses
        /// draw from one sequence, and indexes from different scanner objects in one process do not
        /// repeat. It is read and changed only under g_objCountLock.
        /// </summary>
        protected static long g_lCallIndex;
        /// <summary>
        /// Lock that serialises every increment-and-read of g_lCallIndex. It is created in the
        /// static constructor, so it is never null when GetCallIndexCount locks on it.
        /// </summary>
        protected static object g_objCountLock;

        /// <summary>
        /// The runtime runs this once, before the first instance is built or a static member is
        /// used. That guarantees the lock object exists before any call index is drawn.
        /// </summary>
        static CommonCheckScannerTraceService()
        {
            g_objCountLock = new object();
        }

        /// <summary>
        /// Builds the per-instance helper and sets the category. The inner service and device name
        /// are left for code outside this constructor to set before Open.
        /// </summary>
        public CommonCheckScannerTraceService()
        {
            // Created here rather than in Open because GetCallIndex queries the helper. Every
            // member, including Open itself, needs it before tracing has started.
            m_objHelper = new CommonTraceServiceHelper();
            
            m_strDeviceCategory = "CheckScanner"; 

        }
        /// <summary>
        /// Runs on the finalizer thread and only drops the two references. It does not call Close
        /// or EndTrace, so a trace left open is not ended here.
        /// </summary>
        ~CommonCheckScannerTraceService()
        {
            m_objInnerService = null;
            m_objHelper = null;
        }

        /// <summary>
        /// Returns 0 without touching the shared counter when the helper is not in trace mode;
        /// otherwise it returns the next shared index. Example: with tracing on and the counter at
        /// 41, this returns 42; with tracing off it returns 0 and the counter stays at 41. A zero
        /// index therefore marks a call made while tracing was off.
        /// </summary>
        protected long GetCallIndex()
        {
            long lIndex = 0;
            //トレースモード以外はコールインデックス取得処理は行わない
            if (m_objHelper.IsTraceMode())
            {
                // The counter advances only while tracing, so consecutive traced calls get
                // consecutive numbers even when many untraced calls happen between them.
                lIndex = GetCallIndexCount();
            }
            else
            {
                return lIndex;
            }

            return lIndex;
        }

        /// <summary>
        /// The increment and the read both happen inside the lock, so two threads never receive the
        /// same value. For example, with the counter at 7, threads A and B get 8 and 9 in some
        /// order. Reading the field after leaving the lock could instead return a number already
        /// bumped by the other thread.
        /// </summary>
        protected static long GetCallIndexCount()
        {
            lock ( g_objCountLock )
            {
                g_lCallIndex++;
                return g_lCallIndex;
            }
        }

        //---------- UPOS_Ver.1.11.0011 ----------
        public override bool CapAutoContrast
        {
            // Each member takes its own index. The call record, the return record and any
            // exception record for one access therefore share a number and can be matched in the
            // trace even when threads interleave.
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    // The call is logged before the inner read. A read that throws still leaves a
                    // call entry, which is followed by the exception entry under the same index.
                    m_objHelper.CallGetProperty(lIndex, "CapAutoContrast");
                    bool bReturnValue = m_objInnerService.CapAutoContrast;

                    // In this group of members the result is turned into text before logging, so
                    // the helper receives "True" or "False". From the 1.10 group onward, getters
                    // pass the raw value and the helper formats it.
                    String strReturnParam = bReturnValue.ToString();
                    // The true flag goes with a value on getters and value-returning methods;
                    // setters and void methods pass false with null.
                    m_objHelper.ReturnFunction(lIndex, "CapAutoContrast", true, strReturnParam);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    // The failure is recorded under the same index as the call entry before it
                    // propagates, so every traced call ends with either a return record or an
                    // exception record.
                    m_objHelper.ThrowException(lIndex, ex);

                    // Rethrown so the caller sees the same failure the inner service raised; this
                    // layer never swallows an exception.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same get pattern: log the call, read the inner value, log its text, return it unchanged.
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");
                    bool bReturnValue = m_objInnerService.CapCompareFirmwareVersion;

                    String strReturnParam = bReturnValue.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strReturnParam);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }

        public override bool CapContrast
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapContrast");
                    bool bReturnValue = m_objInnerService.CapContrast;

                    String strReturnParam = bReturnValue.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapContrast", true, strReturnParam);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same get pattern as the other capability getters in this group, with the value logged as
        /// "True" or "False".
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");
                    bool bReturnValue = m_objInnerService.CapUpdateFirmware;

                    String strReturnParam = bReturnValue.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strReturnParam);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Getter and setter each draw a separate index, so a read followed by a write appears as
        /// two independent call pairs in the trace.
        /// </summary>
        public override int Contrast
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty( lIndex, "Contrast");

                    int iRet = m_objInnerService.Contrast;

                    String strReturnParam = iRet.ToString();
                    m_objHelper.ReturnFunction(lIndex, "Contrast", true, strReturnParam);

                    return iRet;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    // This setter logs the new value as text, for example "50" when 50 is
                    // assigned. Later setters hand the value to the helper unchanged.
                    m_objHelper.CallSetProperty( lIndex, "Contrast", value.ToString());

                    // Applied only after the set is logged. If the inner service rejects the
                    // value, the trace shows the attempted value followed by the exception, with
                    // no return record.
                    m_objInnerService.Contrast = value;

                    m_objHelper.ReturnFunction(lIndex, "Contrast", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Unlike most members, completion is logged with CallEndMethod. Both the file name and the
        /// result go into one array, so the end entry pairs the input with the outcome; the result
        /// object is returned unchanged.
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            long lIndex = GetCallIndex();
            try
            {
                // The file name is boxed into a one-element array, so a null name is still logged
                // as a single null argument.
                m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", new Object[] { firmwareFileName });

                CompareFirmwareResult objRet = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

                m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", new Object[] { firmwareFileName, objRet });

                return objRet;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// The end record repeats the file name. If the inner update throws, no end record is
        /// written, only the exception record under the same index.
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
            long lIndex = GetCallIndex();

            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateFirmware", new object[] { firmwareFileName });

                m_objInnerService.UpdateFirmware(firmwareFileName);

                m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", new object[] { firmwareFileName });
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        //---------- UPOS_Ver.1.10.0029 ----------
        public override bool CapAutoGenerateFileId
        {
            // From here on, return values are handed to the helper as objects, for example a boxed
            // bool, and no longer as ToString text.
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapAutoGenerateFileId");
                    bool bReturnValue = m_objInnerService.CapAutoGenerateFileId;

                    m_objHelper.ReturnFunction(lIndex, "CapAutoGenerateFileId", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapAutoGenerateImageTagData
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapAutoGenerateImageTagData");
                    bool bReturnValue = m_objInnerService.CapAutoGenerateImageTagData;

                    m_objHelper.ReturnFunction(lIndex, "CapAutoGenerateImageTagData", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapAutoSize
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapAutoSize");
                    bool bReturnValue = m_objInnerService.CapAutoSize;

                    m_objHelper.ReturnFunction(lIndex, "CapAutoSize", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// The enum value is passed to the helper and returned as read, with no conversion in this
        /// layer.
        /// </summary>
        public override CheckColors CapColor
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapColor");
                    CheckColors objReturnValue = m_objInnerService.CapColor;

                    m_objHelper.ReturnFunction(lIndex, "CapColor", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapConcurrentMicr
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapConcurrentMicr");
                    bool bReturnValue = m_objInnerService.CapConcurrentMicr;

                    m_objHelper.ReturnFunction(lIndex, "CapConcurrentMicr", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapDefineCropArea
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapDefineCropArea");
                    bool bReturnValue = m_objInnerService.CapDefineCropArea;

                    m_objHelper.ReturnFunction(lIndex, "CapDefineCropArea", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// Same get-and-log pattern; the enum the inner service reports is returned as is.
        /// </summary>
        public override CheckImageFormats CapImageFormat
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapImageFormat");
                    CheckImageFormats objReturnValue = m_objInnerService.CapImageFormat;

                    m_objHelper.ReturnFunction(lIndex, "CapImageFormat", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapImageTagData
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapImageTagData");
                    bool bReturnValue = m_objInnerService.CapImageTagData;

                    m_objHelper.ReturnFunction(lIndex, "CapImageTagData", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapMicrDevice
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapMicrDevice");
                    bool bReturnValue = m_objInnerService.CapMicrDevice;

                    m_objHelper.ReturnFunction(lIndex, "CapMicrDevice", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// Read-only here: only a getter is overridden, and every read is logged.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");
                    PowerReporting objReturnValue = m_objInnerService.CapPowerReporting;

                    m_objHelper.ReturnFunction(lIndex, "CapPowerReporting", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapStoreImageFiles
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStoreImageFiles");
                    bool bReturnValue = m_objInnerService.CapStoreImageFiles;

                    m_objHelper.ReturnFunction(lIndex, "CapStoreImageFiles", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override bool CapValidationDevice
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapValidationDevice");
                    bool bReturnValue = m_objInnerService.CapValidationDevice;

                    m_objHelper.ReturnFunction(lIndex, "CapValidationDevice", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// The getter and setter follow the shared pattern; the setter is described with the next
        /// numbered accessor.
        /// </summary>
        public override bool AutoDisable
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "AutoDisable");
                    bool bReturnValue = m_objInnerService.AutoDisable;

                    m_objHelper.ReturnFunction(lIndex, "AutoDisable", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            // The new value is logged before it is applied, so a rejected assignment still shows
            // what was attempted.
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "AutoDisable", value);
                    m_objInnerService.AutoDisable = value;

                    m_objHelper.ReturnFunction(lIndex, "AutoDisable", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Getter and setter pass the enum value through untouched in both directions.
        /// </summary>
        public override CheckColors Color
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Color");
                    CheckColors objReturnValue = m_objInnerService.Color;

                    m_objHelper.ReturnFunction(lIndex, "Color", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "Color", value);
                    m_objInnerService.Color = value;

                    m_objHelper.ReturnFunction(lIndex, "Color", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override bool ConcurrentMicr
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ConcurrentMicr");
                    bool bReturnValue = m_objInnerService.ConcurrentMicr;

                    m_objHelper.ReturnFunction(lIndex, "ConcurrentMicr", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "ConcurrentMicr", value);
                    m_objInnerService.ConcurrentMicr = value;

                    m_objHelper.ReturnFunction(lIndex, "ConcurrentMicr", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Read-only count forwarded from the inner service; zero and negative values are returned
        /// as reported, with no checks here.
        /// </summary>
        public override int CropAreaCount
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CropAreaCount");
                    int iReturnValue = m_objInnerService.CropAreaCount;

                    m_objHelper.ReturnFunction(lIndex, "CropAreaCount", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// Read-only; the value is logged before it is returned to the caller.
        /// </summary>
        public override int DataCount
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DataCount");
                    int iReturnValue = m_objInnerService.DataCount;

                    m_objHelper.ReturnFunction(lIndex, "DataCount", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// Each read and each write is logged separately, with its own index.
        /// </summary>
        public override bool DataEventEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DataEventEnabled");
                    bool bReturnValue = m_objInnerService.DataEventEnabled;

                    m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DataEventEnabled", value);
                    m_objInnerService.DataEventEnabled = value;

                    m_objHelper.ReturnFunction(lIndex, "DataEventEnabled", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Integer sizes are forwarded without range checks, so any value the inner service accepts
        /// or returns passes straight through.
        /// </summary>
        public override int DocumentHeight
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DocumentHeight");
                    int iReturnValue = m_objInnerService.DocumentHeight;

                    m_objHelper.ReturnFunction(lIndex, "DocumentHeight", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DocumentHeight", value);
                    m_objInnerService.DocumentHeight = value;

                    m_objHelper.ReturnFunction(lIndex, "DocumentHeight", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override int DocumentWidth
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DocumentWidth");
                    int iReturnValue = m_objInnerService.DocumentWidth;

                    m_objHelper.ReturnFunction(lIndex, "DocumentWidth", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DocumentWidth", value);
                    m_objInnerService.DocumentWidth = value;

                    m_objHelper.ReturnFunction(lIndex, "DocumentWidth", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// The string may be null; it goes to the helper and back to the caller unchanged in both
        /// directions.
        /// </summary>
        public override string FileId
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FileId");
                    String strReturnValue = m_objInnerService.FileId;

                    m_objHelper.ReturnFunction(lIndex, "FileId", true, strReturnValue);

                    return strReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "FileId", value);
                    m_objInnerService.FileId = value;

                    m_objHelper.ReturnFunction(lIndex, "FileId", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Forwarded in both directions with no bounds check in this layer.
        /// </summary>
        public override int FileIndex
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FileIndex");
                    int iReturnValue = m_objInnerService.FileIndex;

                    m_objHelper.ReturnFunction(lIndex, "FileIndex", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "FileIndex", value);
                    m_objInnerService.FileIndex = value;

                    m_objHelper.ReturnFunction(lIndex, "FileIndex", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// The same Bitmap reference the inner service returned is both logged and returned. No
        /// copy is made here, so the caller and the helper see one object.
        /// </summary>
        public override Bitmap ImageData
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ImageData");
                    Bitmap objReturnValue = m_objInnerService.ImageData;

                    m_objHelper.ReturnFunction(lIndex, "ImageData", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override CheckImageFormats ImageFormat
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ImageFormat");
                    CheckImageFormats objReturnValue = m_objInnerService.ImageFormat;

                    m_objHelper.ReturnFunction(lIndex, "ImageFormat", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "ImageFormat", value);
                    m_objInnerService.ImageFormat = value;

                    m_objHelper.ReturnFunction(lIndex, "ImageFormat", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Read-only status, forwarded and logged.
        /// </summary>
        public override ImageMemoryStatus ImageMemoryStatus
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ImageMemoryStatus");
                    ImageMemoryStatus objReturnValue = m_objInnerService.ImageMemoryStatus;

                    m_objHelper.ReturnFunction(lIndex, "ImageMemoryStatus", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// The tag text is forwarded as given; null and empty strings are passed through without
        /// special handling.
        /// </summary>
        public override string ImageTagData
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ImageTagData");
                    String strReturnValue = m_objInnerService.ImageTagData;

                    m_objHelper.ReturnFunction(lIndex, "ImageTagData", true, strReturnValue);

                    return strReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "ImageTagData", value);
                    m_objInnerService.ImageTagData = value;

                    m_objHelper.ReturnFunction(lIndex, "ImageTagData", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Changing this through the wrapper reaches the inner service directly. Units used by
        /// other size properties therefore follow whatever the inner service applies.
        /// </summary>
        public override MapMode MapMode
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MapMode");
                    MapMode objReturnValue = m_objInnerService.MapMode;

                    m_objHelper.ReturnFunction(lIndex, "MapMode", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "MapMode", value);
                    m_objInnerService.MapMode = value;

                    m_objHelper.ReturnFunction(lIndex, "MapMode", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override int MaxCropAreas
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "MaxCropAreas");
                    int iReturnValue = m_objInnerService.MaxCropAreas;

                    m_objHelper.ReturnFunction(lIndex, "MaxCropAreas", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override PowerNotification PowerNotify
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerNotify");
                    PowerNotification objReturnValue = m_objInnerService.PowerNotify;

                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);
                    m_objInnerService.PowerNotify = value;

                    m_objHelper.ReturnFunction(lIndex, "PowerNotify", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// Read-only; logged on every read like the other getters.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "PowerState");
                    PowerState objReturnValue = m_objInnerService.PowerState;

                    m_objHelper.ReturnFunction(lIndex, "PowerState", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override int Quality
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Quality");
                    int iReturnValue = m_objInnerService.Quality;

                    m_objHelper.ReturnFunction(lIndex, "Quality", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "Quality", value);
                    m_objInnerService.Quality = value;

                    m_objHelper.ReturnFunction(lIndex, "Quality", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// The array reference from the inner service is logged and returned as is; this layer does
        /// not copy it.
        /// </summary>
        public override int[] QualityList
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "QualityList");
                    int[] iReturnValue = m_objInnerService.QualityList;

                    m_objHelper.ReturnFunction(lIndex, "QualityList", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        public override int RemainingImagesEstimate
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "RemainingImagesEstimate");
                    int iReturnValue = m_objInnerService.RemainingImagesEstimate;

                    m_objHelper.ReturnFunction(lIndex, "RemainingImagesEstimate", true, iReturnValue);

                    return iReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// The timeout is boxed into the argument array for the call record. Completion is logged
        /// with ReturnFunction and no value, the form used by every void method in this group.
        /// </summary>
        public override void BeginInsertion(int timeout)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "BeginInsertion", new Object[] { timeout });

                m_objInnerService.BeginInsertion(timeout);

                m_objHelper.ReturnFunction(lIndex, "BeginInsertion", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        public override void BeginRemoval(int timeout)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "BeginRemoval", new Object[] { timeout });

                m_objInnerService.BeginRemoval(timeout);

                m_objHelper.ReturnFunction(lIndex, "BeginRemoval", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// The enum argument is logged as given, then forwarded.
        /// </summary>
        public override void ClearImage(CheckImageClear by)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ClearImage", new Object[] { by });

                m_objInnerService.ClearImage(by);

                m_objHelper.ReturnFunction(lIndex, "ClearImage", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// Methods without parameters pass null rather than an empty array as their argument list
        /// to the helper.
        /// </summary>
        public override void ClearInput()
        {
            long lIndex = GetCallIndex();
            try
            {
                // The argument list here is null, the form used by every parameterless method in
                // this class.
                m_objHelper.CallMethod(lIndex, "ClearInput", null);

                m_objInnerService.ClearInput();

                m_objHelper.ReturnFunction(lIndex, "ClearInput", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        public override void ClearInputProperties()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ClearInputProperties", null);

                m_objInnerService.ClearInputProperties();

                m_objHelper.ReturnFunction(lIndex, "ClearInputProperties", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// The five arguments are logged in parameter order. For example, DefineCropArea(1, 0, 0,
        /// 200, 100) is recorded as {1, 0, 0, 200, 100} before it is forwarded.
        /// </summary>
        public override void DefineCropArea(int cropAreaId, int x, int y, int width, int height)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "DefineCropArea", new Object[] { cropAreaId, x, y, width, height });

                m_objInnerService.DefineCropArea(cropAreaId, x, y, width, height);

                m_objHelper.ReturnFunction(lIndex, "DefineCropArea", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        public override void EndInsertion()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "EndInsertion", null);

                m_objInnerService.EndInsertion();

                m_objHelper.ReturnFunction(lIndex, "EndInsertion", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        public override void EndRemoval()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "EndRemoval", null);

                m_objInnerService.EndRemoval();

                m_objHelper.ReturnFunction(lIndex, "EndRemoval", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// The crop area id is forwarded without validation; an id the inner service rejects
        /// surfaces as a logged and rethrown exception.
        /// </summary>
        public override void RetrieveImage(int cropAreaId)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveImage", new Object[] { cropAreaId });

                m_objInnerService.RetrieveImage(cropAreaId);

                m_objHelper.ReturnFunction(lIndex, "RetrieveImage", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// Same void-method pattern: log the call, forward it, log a return with no value.
        /// </summary>
        public override void RetrieveMemory(CheckImageLocate by)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveMemory", new Object[] { by });

                m_objInnerService.RetrieveMemory(by);

                m_objHelper.ReturnFunction(lIndex, "RetrieveMemory", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// Same void-method pattern as RetrieveImage, with the id forwarded unchanged.
        /// </summary>
        public override void StoreImage(int cropAreaId)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "StoreImage", new Object[] { cropAreaId });

                m_objInnerService.StoreImage(cropAreaId);

                m_objHelper.ReturnFunction(lIndex, "StoreImage", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        //========== UPOS_Ver.1.10.0029 ==========

        //---------- UPOS_Ver.1.8.0007 ----------
        public override string CheckHealthText
        {
            get
            {
                // Read-only text forwarded from the inner service.
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CheckHealthText");
                    string strReturnValue = m_objInnerService.CheckHealthText;

                    m_objHelper.ReturnFunction(lIndex, "CheckHealthText", true, strReturnValue);

                    return strReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override bool Claimed
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Claimed");
                    bool bReturnValue = m_objInnerService.Claimed;

                    m_objHelper.ReturnFunction(lIndex, "Claimed", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }

            }
        }
        /// <summary>
        /// Enabling or disabling goes straight to the inner service; the wrapper keeps no copy of
        /// the flag.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");
                    bool bReturnValue = m_objInnerService.DeviceEnabled;

                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);
                    m_objInnerService.DeviceEnabled = value;

                    m_objHelper.ReturnFunction(lIndex, "DeviceEnabled", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// The wrapper does not hold back relayed events itself. Any effect of this flag comes from
        /// the inner service, which decides whether to raise the events this class relays.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "FreezeEvents");
                    bool bReturnValue = m_objInnerService.FreezeEvents;

                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
            set
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);
                    m_objInnerService.FreezeEvents = value;

                    m_objHelper.ReturnFunction(lIndex, "FreezeEvents", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override ControlState State
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "State");
                    ControlState objReturnValue = m_objInnerService.State;

                    m_objHelper.ReturnFunction(lIndex, "State", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// The timeout is logged, then handed to the inner claim unchanged.
        /// </summary>
        public override void Claim(int timeout)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Claim", new Object[] { timeout });

                m_objInnerService.Claim(timeout);

                m_objHelper.ReturnFunction(lIndex, "Claim", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// Ends tracing for the whole helper once the inner service has closed.
        /// </summary>
        public override void Close()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Close", null);

                m_objInnerService.Close();

                m_objHelper.ReturnFunction(lIndex, "Close", false, null);

                // Runs after the return record, so the Close return is the last entry written. If
                // the inner Close throws, this line is skipped, and the trace stays active after
                // the exception is logged.
                m_objHelper.EndTrace();
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// The inner health text is both logged as the return value and returned.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "CheckHealth", new Object[] { level });

                string strReturnValue = m_objInnerService.CheckHealth(level);

                m_objHelper.ReturnFunction(lIndex, "CheckHealth", true, strReturnValue);

                return strReturnValue;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }

        }
        /// <summary>
        /// An extra virtual overload, not an override. It logs the level as text, casts it to
        /// HealthCheckLevel and discards the inner result. For example, level 1 is logged as "1"
        /// and forwarded as (HealthCheckLevel)1. The cast accepts any int, so no range check
        /// happens here.
        /// </summary>
        public virtual void CheckHealth(int level)
        {
            long lIndex = GetCallIndex();
            try
            {
                string strParam = level.ToString();
                m_objHelper.CallMethod(lIndex, "CheckHealth", new Object[] { strParam });

                m_objInnerService.CheckHealth((HealthCheckLevel)level);

                // Completion is logged with CallEndMethod and no arguments, unlike the
                // HealthCheckLevel overload, which logs the returned text.
                m_objHelper.CallEndMethod(lIndex, "CheckHealth", null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// Command, data and the object are logged together in one argument array. The DirectIOData
        /// result is logged whole and returned unchanged.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "DirectIO", new Object[] { command, data, obj });

                DirectIOData objReturnValue = m_objInnerService.DirectIO(command, data, obj);

                m_objHelper.ReturnFunction(lIndex, "DirectIO", true, objReturnValue);

                return objReturnValue;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }

        }
        /// <summary>
        /// Tracing is set up from configuration before the call index is taken, so the Open call
        /// itself is numbered and recorded under the settings just applied.
        /// </summary>
        public override void Open()
        {
            string strTraceFile = GetConfigurationProperty("mivolix.trace.file");
            string strMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
            string strTracing = GetConfigurationProperty("mivolix.tracing");
            int iMaxSize = 0;
            bool bTracing = false;
            // All three settings must be present. If any is missing, tracing stays off and the
            // size stays 0, while strTraceFile keeps whatever was read, possibly null.
            if (strTraceFile != null && strMaxSize != null && strTracing != null)
            {
                try
                {
                    // The configured size is multiplied by 1024, for example "256" becomes 262144.
                    iMaxSize = Int32.Parse(strMaxSize) * 1024;
                    bTracing = Boolean.Parse(strTracing);
                }
                catch
                {
                    // Any parse failure turns tracing off. iMaxSize keeps whatever was set before
                    // the failure: sizes "100" and tracing "yes" give 102400 with tracing off,
                    // while a non-numeric size leaves it at 0.
                    bTracing = false;
                }
            }

            string strLogicalName = null;
            
            // Read after the trace settings and passed with the category and device name to the
            // helper.
            strLogicalName = GetConfigurationProperty("LogicalName");

            // Device information is registered before StartTrace, so it is already in place when
            // tracing begins.
            m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);

            // Called whether or not tracing was enabled, with whatever file and size were read;
            // the helper receives the on/off flag alongside them.
            m_objHelper.StartTrace(bTracing, strTraceFile, iMaxSize);

            // Taken only after StartTrace has been given the settings, so Open is the first traced
            // call of a new session.
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Open", null);

                m_objInnerService.Open();

                m_objHelper.ReturnFunction(lIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);
                // On a failed open the exception record is written first, then tracing is ended,
                // so the trace closes on the failure entry.
                m_objHelper.EndTrace();

                throw ex;
            }
        }
        /// <summary>
        /// Same void-method pattern: log, forward, log a return with no value.
        /// </summary>
        public override void Release()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "Release", null);

                m_objInnerService.Release();

                m_objHelper.ReturnFunction(lIndex, "Release", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        public override bool CapStatisticsReporting
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");
                    bool bReturnValue = m_objInnerService.CapStatisticsReporting;

                    m_objHelper.ReturnFunction(lIndex, "CapStatisticsReporting", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override bool CapUpdateStatistics
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");
                    bool bReturnValue = m_objInnerService.CapUpdateStatistics;

                    m_objHelper.ReturnFunction(lIndex, "CapUpdateStatistics", true, bReturnValue);

                    return bReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        /// <summary>
        /// The whole string array becomes one element of the argument array, so the helper receives
        /// the array as a single argument, not each name separately.
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistics", new Object[] { statistics });

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// The category value is logged as a single argument and forwarded.
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistics", new Object[] { statistics });

                m_objInnerService.ResetStatistics(statistics);

                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// Parameterless overload: null argument list, then a return record with no value.
        /// </summary>
        public override void ResetStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistics", null);

                m_objInnerService.ResetStatistics();

                m_objHelper.ReturnFunction(lIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// The statistics text returned by the inner service is logged as the return value, then
        /// returned.
        /// </summary>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new Object[] { statistics });

                string strReturnValue = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strReturnValue);

                return strReturnValue;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new Object[] { statistics });

                string strReturnValue = m_objInnerService.RetrieveStatistics(statistics);

                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strReturnValue);

                return strReturnValue;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        public override string RetrieveStatistics()
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);

                string strReturnValue = m_objInnerService.RetrieveStatistics();

                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, strReturnValue);

                return strReturnValue;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// Category and value are logged as two arguments in parameter order before forwarding.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", new Object[] { statistics, value });

                m_objInnerService.UpdateStatistics(statistics, value);

                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// As with the string-array overloads, the Statistic array is wrapped as a single argument.
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateStatistics", new Object[] { statistics });

                m_objInnerService.UpdateStatistics(statistics);

                m_objHelper.ReturnFunction(lIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// The name and the boxed value are logged together, then forwarded.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateStatistic", new Object[] { name, value });

                m_objInnerService.UpdateStatistic(name, value);

                m_objHelper.ReturnFunction(lIndex, "UpdateStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        /// <summary>
        /// Read-only description text, forwarded and logged.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceDescription");
                    string strReturnValue = m_objInnerService.DeviceDescription;

                    m_objHelper.ReturnFunction(lIndex, "DeviceDescription", true, strReturnValue);

                    return strReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override string DeviceName
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "DeviceName");
                    string strReturnValue = m_objInnerService.DeviceName;

                    m_objHelper.ReturnFunction(lIndex, "DeviceName", true, strReturnValue);

                    return strReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }
        public override string ServiceObjectDescription
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");
                    string strReturnValue = m_objInnerService.ServiceObjectDescription;

                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectDescription", true, strReturnValue);

                    return strReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }

        /// <summary>
        /// The Version object from the inner service is logged and returned as the same reference.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");
                    Version objReturnValue = m_objInnerService.ServiceObjectVersion;

                    m_objHelper.ReturnFunction(lIndex, "ServiceObjectVersion", true, objReturnValue);

                    return objReturnValue;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);

                    throw ex;
                }
            }
        }

        /// <summary>
        /// A single statistic name is logged, then its text result is logged and returned.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "RetrieveStatistic", new Object[] { statistic });

                string strReturnValue = m_objInnerService.RetrieveStatistic(statistic);

                m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, strReturnValue);

                return strReturnValue;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        /// <summary>
        /// Same void-method pattern, with one name argument.
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "ResetStatistic", new Object[] { statistic });

                m_objInnerService.ResetStatistic(statistic);

                m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
        //========== UPOS_Ver.1.9.0014 ==========
        
        // DataEvent
        public override event DataEventHandler DataEvent
        {
            // The inner subscription is made only when the outside list goes from empty to
            // non-empty, so the inner service holds at most one relay handler at a time.
            add
            {
                //最初に登録されるときに自身のイベントハンドラを登録する
                if (TraceDataEvent == null)
                {
                    m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }

                // Added after the check, so the null test above still sees the list as it was
                // before this subscriber.
                TraceDataEvent += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the list unchanged.
                TraceDataEvent -= value;

                //最後に登録が削除された場合にイベントハンドラから自身を登録を解除
                if (TraceDataEvent == null)
                {
                    // A new delegate for the same instance method compares equal to the one added
                    // earlier, so this removes the relay subscription made in add.
                    m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }
        /// <summary>
        /// Private list of outside subscribers; the public event's add and remove manage it.
        /// </summary>
        private event DataEventHandler TraceDataEvent;
        /// <summary>
        /// Runs whenever the inner service raises DataEvent. It logs the event, hands it to outside
        /// subscribers with the inner sender and the same arguments, then logs the end, all under
        /// one index.
        /// </summary>
        private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                // Logged before the subscribers run, so handler activity falls between the fire
                // and end entries.
                m_objHelper.FireEvent(lIndex, "DataEvent", e);

                if (TraceDataEvent != null)
                {
                    // Subscribers receive the inner service as sender, not this wrapper.
                    TraceDataEvent(sender, e);
                }

                m_objHelper.EndEvent(lIndex, "DataEvent", e);
            }
            catch (Exception ex)
            {
                // An exception from a subscriber is logged, then rethrown back into the inner
                // service's raising code, and the end record is skipped.
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        // Error Event
        public override event DeviceErrorEventHandler ErrorEvent
        {
            // Same first-subscriber pattern as DataEvent: the relay handler is attached to the
            // inner service only on the empty-to-non-empty transition.
            add
            {
                //最初に登録されるときに自身のイベントハンドラを登録する
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }

                TraceErrorEvent += value;
            }
            remove
            {
                // The relay handler is detached from the inner service once the last outside
                // subscriber is removed.
                TraceErrorEvent -= value;

                //最後に登録が削除された場合にイベントハンドラから自身を登録を解除
                if (TraceErrorEvent == null)
                {
                    m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }
        private event DeviceErrorEventHandler TraceErrorEvent;
        /// <summary>
        /// Logs the error event, relays it with the inner sender and the same arguments, then logs
        /// its end, all under one index.
        /// </summary>
        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lIndex, "ErrorEvent", e);

                if (TraceErrorEvent != null)
                {
                    TraceErrorEvent(sender, e);
                }

                m_objHelper.EndEvent(lIndex, "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        // DirectIO Event
        public override event DirectIOEventHandler DirectIOEvent
        {
            // Same attach-on-first-subscriber pattern for DirectIOEvent.
            add
            {
                //最初に登録されるときに自身のイベントハンドラを登録する
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }

                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;

                //最後に登録が削除された場合にイベントハンドラから自身を登録を解除
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }
        private event DirectIOEventHandler TraceDirectIOEvent;
        /// <summary>
        /// Logs, relays and ends the event under one index; a subscriber's exception is logged and
        /// rethrown to the inner service.
        /// </summary>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);

                if (TraceDirectIOEvent != null)
                {
                    TraceDirectIOEvent(sender, e);
                }

                m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }

        // StatusUpdate Event
        public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            // Same attach-on-first-subscriber and detach-on-last pattern for status updates.
            add
            {
                //最初に登録されるときに自身のイベントハンドラを登録する
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }

                TraceStatusUpdateEvent += value;
            }
            remove
            {
                TraceStatusUpdateEvent -= value;

                //最後に登録が削除された場合にイベントハンドラから自身を登録を解除
                if (TraceStatusUpdateEvent == null)
                {
                    m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;
        /// <summary>
        /// Status updates are logged before and after the subscribers run, with the same arguments
        /// object in both records.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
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
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);

                throw ex;
            }
        }
    }
}
