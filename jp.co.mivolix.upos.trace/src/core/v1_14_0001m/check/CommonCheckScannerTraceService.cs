/*
 * Wraps another CheckScanner service object and forwards every overridden property, method and
 * event to it, reporting each step to a CommonTraceServiceHelper. Each member takes a call index,
 * announces the call with its name and arguments, delegates to m_objInnerService, and then reports
 * the result. On any exception it hands the exception to the helper under the same index and
 * rethrows it. Open reads the trace settings from the service configuration, initializes the
 * helper and starts the trace before forwarding, and Close ends the trace after a successful inner
 * Close. Indexes come from one counter shared by all instances under a static lock, while events
 * reach clients through private events that hook the inner service only while at least one client
 * handler exists.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.check
{
    /// <summary>
    /// Check Scanner Service Object 共通1.14対応クラス
    /// </summary>
    /// <remarks>
    /// Check Scannerデバイスを制御するための共通部分の機能を実装する。
    /// <br>Ver1.14対応<br>
    /// </remarks>
    public abstract class CommonCheckScannerTraceService:
        Microsoft.PointOfService.CheckScanner
    {
        #region メンバ

        #region フィールド
        
        /// <summary>
        /// 内部サービスオブジェクトを格納します。
        /// </summary>
        protected Microsoft.PointOfService.CheckScanner m_objInnerService;

        /// <summary>
        /// トレースサービスのヘルパーです。
        /// </summary>
        protected CommonTraceServiceHelper m_objHelper;
        
        /// <summary>
        /// デバイスカテゴリ名
        /// </summary>
        protected string m_strDeviceCategory;
        
        /// <summary>
        /// デバイス名
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// 呼び出しインデックスのカウンタです。<br></br>
        /// 排他制御で使用します。
        /// </summary>
        protected static long g_lCallIndex;

        /// <summary>
        /// カウントに対する排他制御用
        /// </summary>
        protected static object g_objCountLock;

        #endregion フィールド

        #region コンストラクタ
        
        /// <summary>
        /// 静的メンバを初期化する。
        /// </summary>
        static CommonCheckScannerTraceService()
        {
            // The static constructor runs before any instance or static member is used, so the
            // lock object exists before the first GetCallIndexCount call. All instances of every
            // subclass share this one lock and the counter it guards.
            g_objCountLock = new Object();
        }

        /// <summary>
        /// ロガーを初期化し、初期化処理を行う
        /// </summary>
        public CommonCheckScannerTraceService()
        {
            // ヘルパー生成
            m_objHelper = new CommonTraceServiceHelper();
            // The category is fixed here for every subclass, and Open later passes it to
            // InitializeDeviceInformation together with m_strDeviceName. That field is not set by
            // this constructor, so a subclass value must be in place before Open runs.
            m_strDeviceCategory = "CheckScanner";
        }

        /// <summary>
        /// ロガーを後処理し、終了処理を行う
        /// </summary>
        ~CommonCheckScannerTraceService()
        {
            // リソースを破棄する
            m_objInnerService = null;
            // ヘルパ破棄
            m_objHelper = null;
        }
        #endregion コンストラクタ

        #region プロパティ
        
        #endregion プロパティ

        #region メソッド

        #region 他クラスから呼び出しできないメソッド
        
        /// <summary>
        /// インスタンスのメソッド呼び出しを一意に識別するためのインデックスを取得する。
        /// </summary>
        /// <returns>メソッド呼び出し識別インデックス</returns>
        protected long GetCallIndex()
        {
            // Zero is the index whenever tracing is off, so all untraced calls share index 0 and
            // the shared counter does not advance. The helper still receives that 0 in the report
            // calls that follow.
            long lIndex = 0;
            // Trace mode is checked on every call rather than once, so turning tracing on in Open
            // makes every later call draw a numbered index. m_objHelper is dereferenced here, so
            // it must be set, which the constructor does.
            if (m_objHelper.IsTraceMode())
            {
                // トレース中のときのみ取得する
                lIndex = GetCallIndexCount();
            }
            // The caller keeps this value in a local for the whole member, so the start report,
            // the result report and any exception report all carry the same number.
            return lIndex;
        }

        /// <summary>
        /// インスタンスのメソッド呼び出し順序を一意に特定するためのインデックスを取得する。
        /// </summary>
        /// <returns>メソッド呼び出し順序特定インデックス</returns>
        protected static long GetCallIndexCount()
        {
            // The lock makes the increment and the read one step, so two threads never receive the
            // same index. Without it, two racing callers could both read the value left after both
            // increments and report a duplicate.
            lock (g_objCountLock)
            {
                // The counter is static, so indexes are unique across all instances rather than
                // per instance: two scanners calling alternately get 1, 2, 3 and 4 between them.
                g_lCallIndex++;
                // The value is read inside the lock, so each caller gets the number its own
                // increment produced: starting from 0, the first traced call on any instance gets
                // 1 and the next gets 2.
                return g_lCallIndex;
            }
        }
        #endregion 他クラスから呼び出しできないメソッド

        #region 他クラスから呼び出しできるメソッド
        
        #region プロパティ

        /// <summary>
        /// Gets a value indicating whether the device supports automatic contrast adjustment.
        /// </summary>
        public override bool CapAutoContrast
        {
            // Every getter follows one order: take an index, report the property read, read the
            // inner value, report the result, return it. The index is taken outside the try so the
            // catch can report an exception under the same number.
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    // Reporting the read before touching the inner service means the trace shows
                    // the request even when the inner getter throws.
                    m_objHelper.CallGetProperty(lIndex, "CapAutoContrast");
                    bool value = m_objInnerService.CapAutoContrast;
                    // The members in this first block convert the value with ToString before
                    // reporting, so true reaches ReturnFunction as the text "True". The Check
                    // Scanner members further down pass the raw value instead.
                    string strValue = value.ToString();
                    // Wherever ReturnFunction receives a result, the flag is true; setters and
                    // void methods call it with false and null instead.
                    m_objHelper.ReturnFunction(lIndex, "CapAutoContrast", true, strValue);
                    return value;
                }
                catch (Exception ex)
                {
                    // ThrowException receives the same index as the start report, tying the
                    // failure to its call, and the exception is then rethrown so the caller still
                    // sees the inner service's failure.
                    m_objHelper.ThrowException(lIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// デバイスのファームウェアのバージョンを比較する機能が有るかどうかを取得するプロパティです。
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get 
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");
                    // The value is whatever the inner service reports. This wrapper adds no
                    // capability check of its own, so CompareFirmwareVersion below is forwarded
                    // whatever this returns.
                    bool value = m_objInnerService.CapCompareFirmwareVersion;
                    string strValue = value.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapCompareFirmwareVersion", true, strValue);
                    return value;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the device supports setting the contrast.
        /// </summary>
        public override bool CapContrast
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapContrast");
                    // Nothing is cached: each read goes to the inner service and produces its own
                    // index and pair of reports.
                    bool value = m_objInnerService.CapContrast;
                    string strValue = value.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapContrast", true, strValue);
                    return value;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the device has the firmware update capability.
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get 
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");
                    // Any exception from the inner read lands in the catch, including the
                    // NullReferenceException that arises while m_objInnerService is still null. It
                    // is reported and then rethrown.
                    bool value = m_objInnerService.CapUpdateFirmware;
                    string strValue = value.ToString();
                    m_objHelper.ReturnFunction(lIndex, "CapUpdateFirmware", true, strValue);
                    return value;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);
                    throw ex;
                }
            }	 
        }
        /// <summary>
        /// Gets or sets the contrast value used for the scan.
        /// </summary>
        public override int Contrast
        {
            get
            {
                long lIndex = GetCallIndex();
                try
                {
                    m_objHelper.CallGetProperty(lIndex, "Contrast");
                    int value = m_objInnerService.Contrast;
                    // An int formatted with ToString uses the current culture, so a contrast of 50
                    // is reported as "50".
                    string strValue = value.ToString();
                    m_objHelper.ReturnFunction(lIndex, "Contrast", true, strValue);
                    return value;
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);
                    throw ex;
                }
            }
            set
            {
                // The setter takes its own index, separate from any getter call, so a set followed
                // by a get shows as two numbered calls in the trace.
                long lIndex = GetCallIndex();
                try
                {
                    // Only this setter turns the value into text for CallSetProperty; the Check
                    // Scanner setters below hand over the raw value. The new value is reported
                    // before the assignment, so a value the inner service rejects still appears
                    // before the exception report.
                    m_objHelper.CallSetProperty(lIndex, "Contrast", value.ToString());
                    m_objInnerService.Contrast = value;
                    // Reached only when the inner assignment did not throw; a setter has no
                    // result, hence false and null.
                    m_objHelper.ReturnFunction(lIndex, "Contrast", false, null);
                }
                catch (Exception ex)
                {
                    m_objHelper.ThrowException(lIndex, ex);
                    throw ex;
                }
            }
        }
        #endregion プロパティ

        #region メソッド
        /// <summary>
        /// Compares the version of the device's firmware to the version of the specified firmware file.
        /// </summary>
        /// <param name="firmwareFileName">The file name of the new firmware</param>
        /// <returns>The comparison status</returns>
        public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // The firmware file name is passed through unchanged, null included, and any
            // validation is left to the inner service.
            long lIndex = GetCallIndex();
            try
            {
                // The argument array gives the helper the parameter list for the start report,
                // here a single element holding the file name.
                m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion",
                    new object[] { firmwareFileName });
                CompareFirmwareResult value = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
                // Unlike the Check Scanner methods below, this call closes with CallEndMethod and
                // an array holding both the file name and the CompareFirmwareResult, rather than
                // ReturnFunction with the result alone.
                m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion",
                    new object[] { firmwareFileName, value });
                return value;
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);
                throw ex;
            }
        }
        /// <summary>
        /// This method is used to update the firmware on the Device.
        /// The file specified for firmwareFileName is the firmware file that will be loaded into the device.
        /// </summary>
        /// <param name="firmwareFileName">The file name of the new firmware</param>
        public override void UpdateFirmware(string firmwareFileName)
        {
            // The call runs synchronously for as long as the inner UpdateFirmware does, and the
            // end report is written only after it returns.
            long lIndex = GetCallIndex();
            try
            {
                m_objHelper.CallMethod(lIndex, "UpdateFirmware",
                    new object[] { firmwareFileName });
                m_objInnerService.UpdateFirmware(firmwareFileName);
                // The end report carries only the file name, since UpdateFirmware returns nothing.
                m_objHelper.CallEndMethod(lIndex, "UpdateFirmware",
                                          new object[] { firmwareFileName });
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);
                throw ex;
            }
        }
        #endregion

        #endregion 他クラスから呼び出しできるメソッド

        #region Check Scanner サービスプロパティ

        /// <summary>
        /// Gets a value indicating whether a FileId can be automatically generated by the check scanner device.
        /// </summary>
        public override bool CapAutoGenerateFileId
        {
            get
            {
                // From here on, members use this-qualified access and the names index, ret and e,
                // but their control flow matches the earlier members exactly.
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapAutoGenerateFileId");
                    bool ret = this.m_objInnerService.CapAutoGenerateFileId;
                    // The bool goes to ReturnFunction as a bool rather than as text, so turning it
                    // into trace text is left to the helper.
                    this.m_objHelper.ReturnFunction(index, "CapAutoGenerateFileId", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device can auto generate tag data upon <see cref="DefineCropArea"/> or <see cref="StoreImage"/> invocation.
        /// </summary>
        public override bool CapAutoGenerateImageTagData
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapAutoGenerateImageTagData");
                    // The value comes straight from the inner service; DefineCropArea and
                    // StoreImage in this class forward without consulting it.
                    bool ret = this.m_objInnerService.CapAutoGenerateImageTagData;
                    this.m_objHelper.ReturnFunction(index, "CapAutoGenerateImageTagData", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device has the built-in capability to automatically detect the edge of the check.
        /// </summary>
        public override bool CapAutoSize
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapAutoSize");
                    // Read on each access, like every capability here; the wrapper stores no
                    // capability values of its own.
                    bool ret = this.m_objInnerService.CapAutoSize;
                    this.m_objHelper.ReturnFunction(index, "CapAutoSize", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Indicates the capability of the device to scan checks in the specified color format for the images it can transfer from the device.
        /// </summary>
        public override CheckColors CapColor
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapColor");
                    // CheckColors is an enum, so the helper receives the enum value itself, and
                    // how it appears in the trace is decided there.
                    CheckColors ret = this.m_objInnerService.CapColor;
                    this.m_objHelper.ReturnFunction(index, "CapColor", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }


        /// <summary>
        /// Gets a value indicating whether the MICR reader can read the MICR data concurrent with the capture of an image.
        /// </summary>
        public override bool CapConcurrentMicr
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapConcurrentMicr");
                    // Reported independently of the ConcurrentMicr setting, whose setter below
                    // forwards without checking it against this capability.
                    bool ret = this.m_objInnerService.CapConcurrentMicr;
                    this.m_objHelper.ReturnFunction(index, "CapConcurrentMicr", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device is capable of receiving user-defined crop area information.
        /// </summary>
        public override bool CapDefineCropArea
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapDefineCropArea");
                    // An exception such as the inner service refusing the read before Open is
                    // reported and rethrown unchanged.
                    bool ret = this.m_objInnerService.CapDefineCropArea;
                    this.m_objHelper.ReturnFunction(index, "CapDefineCropArea", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a bit mask value indicating the image formats that the device is capable of returning.
        /// </summary>
        public override CheckImageFormats CapImageFormat
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapImageFormat");
                    // The CheckImageFormats value is reported and returned as a single enum value,
                    // whatever combination of formats the inner service returns.
                    CheckImageFormats ret = this.m_objInnerService.CapImageFormat;
                    this.m_objHelper.ReturnFunction(index, "CapImageFormat", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if the check scanner hardware supports system-generated XML data to accompany the image data.
        /// </summary>
        public override bool CapImageTagData
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapImageTagData");
                    // Like the other capability reads, this has no side effect beyond its reports,
                    // but it still advances the shared counter while tracing is on.
                    bool ret = this.m_objInnerService.CapImageTagData;
                    this.m_objHelper.ReturnFunction(index, "CapImageTagData", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }       
            }
        }

        /// <summary>
        /// Gets a value indicating whether the check scanner supports MICR capability.
        /// </summary>
        public override bool CapMicrDevice
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapMicrDevice");
                    bool ret = this.m_objInnerService.CapMicrDevice;
                    this.m_objHelper.ReturnFunction(index, "CapMicrDevice", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether power management events will be allowed and how to change power state events will be handled.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapPowerReporting");
                    // PowerReporting is reported as the enum value; PowerNotify and PowerState
                    // below are forwarded without reference to it.
                    PowerReporting ret = this.m_objInnerService.CapPowerReporting;
                    this.m_objHelper.ReturnFunction(index, "CapPowerReporting", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the check scanner device driver has the ability to store images to the PC file system.
        /// </summary>
        public override bool CapStoreImageFiles
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapStoreImageFiles");
                    // The answer only describes the inner service; StoreImage below is forwarded
                    // whether or not this returns true.
                    bool ret = this.m_objInnerService.CapStoreImageFiles;
                    this.m_objHelper.ReturnFunction(index, "CapStoreImageFiles", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }         
            }
        }

        /// <summary>
        /// Gets a value indicating whether the check scanner provides a device for validation.
        /// </summary>
        public override bool CapValidationDevice
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapValidationDevice");
                    // Each read takes a fresh index, so polling this property in a loop fills the
                    // trace with numbered get and return pairs.
                    bool ret = this.m_objInnerService.CapValidationDevice;
                    this.m_objHelper.ReturnFunction(index, "CapValidationDevice", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }     
            }
        }

        /// <summary>
        /// Gets or sets a value determining whether the <see cref="CheckScanner"/> device will disable itself when a <see cref="DataEvent"/> is received.
        /// </summary>
        public override bool AutoDisable
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "AutoDisable");
                    // The wrapper keeps no copy of AutoDisable; every get reads the current value
                    // back from the inner service.
                    bool ret = this.m_objInnerService.AutoDisable;
                    this.m_objHelper.ReturnFunction(index, "AutoDisable", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // Setting AutoDisable changes only the inner service, so its effect on
                    // DataEvent delivery comes entirely from the inner service's behavior.
                    this.m_objHelper.CallSetProperty(index, "AutoDisable", value);
                    this.m_objInnerService.AutoDisable = value;
                    this.m_objHelper.ReturnFunction(index, "AutoDisable", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of scan that will be performed.
        /// </summary>
        public override CheckColors Color
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "Color");
                    // The current scan color is read from the inner service, not from the last
                    // value set through this wrapper.
                    CheckColors ret = this.m_objInnerService.Color;
                    this.m_objHelper.ReturnFunction(index, "Color", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // Any CheckColors value, including one that names no defined member, is
                    // reported and passed through; range checking is left to the inner service.
                    this.m_objHelper.CallSetProperty(index, "Color", value);
                    this.m_objInnerService.Color = value;
                    this.m_objHelper.ReturnFunction(index, "Color", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the MICR data is read concurrently with the capture of an image.
        /// </summary>
        public override bool ConcurrentMicr
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "ConcurrentMicr");
                    bool ret = this.m_objInnerService.ConcurrentMicr;
                    this.m_objHelper.ReturnFunction(index, "ConcurrentMicr", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }    
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The flag is forwarded without comparing it with CapConcurrentMicr; an
                    // unsupported setting fails only if the inner service throws.
                    this.m_objHelper.CallSetProperty(index, "ConcurrentMicr", value);
                    this.m_objInnerService.ConcurrentMicr = value;
                    this.m_objHelper.ReturnFunction(index, "ConcurrentMicr", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the total number of defined crop areas.
        /// </summary>
        public override int CropAreaCount
        {
            get
            {
                 long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CropAreaCount");
                    // Zero is reported like any other count; the wrapper does not interpret it.
                    int ret = this.m_objInnerService.CropAreaCount;
                    this.m_objHelper.ReturnFunction(index, "CropAreaCount", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the number of bytes of data in the currently retrieved image.
        /// </summary>
        public override int DataCount
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "DataCount");
                    // DataCount and ImageData are separate traced reads, each with its own index,
                    // so one image retrieval shows as several numbered calls.
                    int ret = this.m_objInnerService.DataCount;
                    this.m_objHelper.ReturnFunction(index, "DataCount", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value determining whether <see cref="CheckScanner"/> data events are delivered to the application.
        /// </summary>
        public override bool DataEventEnabled
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "DataEventEnabled");
                    // The value read here is the inner service's flag, which decides whether the
                    // inner service raises DataEvent at all.
                    bool ret = this.m_objInnerService.DataEventEnabled;
                    this.m_objHelper.ReturnFunction(index, "DataEventEnabled", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // Enabling data events on the inner service is what lets DataEvent fire. That
                    // event reaches clients through the relay handler only when someone has
                    // subscribed to DataEvent on this wrapper.
                    this.m_objHelper.CallSetProperty(index, "DataEventEnabled", value);
                    this.m_objInnerService.DataEventEnabled = value;
                    this.m_objHelper.ReturnFunction(index, "DataEventEnabled", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Sets or retrieves the height of the document being scanned.
        /// </summary>
        public override int DocumentHeight
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "DocumentHeight");
                    int ret = this.m_objInnerService.DocumentHeight;
                    this.m_objHelper.ReturnFunction(index, "DocumentHeight", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The height is forwarded in whatever units the inner service's MapMode
                    // selects; the wrapper does no conversion and reports the plain integer.
                    this.m_objHelper.CallSetProperty(index, "DocumentHeight", value);
                    this.m_objInnerService.DocumentHeight = value;
                    this.m_objHelper.ReturnFunction(index, "DocumentHeight", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Sets or retrieves the width of the document being scanned.
        /// </summary>
        public override int DocumentWidth
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "DocumentWidth");
                    int ret = this.m_objInnerService.DocumentWidth;
                    this.m_objHelper.ReturnFunction(index, "DocumentWidth", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The width is handled exactly as DocumentHeight: the integer as given is
                    // reported, and then assigned to the inner service.
                    this.m_objHelper.CallSetProperty(index, "DocumentWidth", value);
                    this.m_objInnerService.DocumentWidth = value;
                    this.m_objHelper.ReturnFunction(index, "DocumentWidth", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets a valid Unique Identifier for the image to be scanned or <see cref="StoreImage"/> to Uniquely Identify an image.
        /// </summary>
        public override string FileId
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "FileId");
                    // A null FileId is passed to ReturnFunction and returned as null; nothing here
                    // substitutes an empty string.
                    string ret = this.m_objInnerService.FileId;
                    this.m_objHelper.ReturnFunction(index, "FileId", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The string, null included, is reported and assigned unchanged. FileIndex,
                    // FileId and ImageTagData are separate forwards, and the wrapper keeps none of
                    // them.
                    this.m_objHelper.CallSetProperty(index, "FileId", value);
                    this.m_objInnerService.FileId = value;
                    this.m_objHelper.ReturnFunction(index, "FileId", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the file index.
        /// </summary>
        public override int FileIndex
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "FileIndex");
                    int ret = this.m_objInnerService.FileIndex;
                    this.m_objHelper.ReturnFunction(index, "FileIndex", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The index is forwarded as an int with no range check; the inner service
                    // decides whether it is valid.
                    this.m_objHelper.CallSetProperty(index, "FileIndex", value);
                    this.m_objInnerService.FileIndex = value;
                    this.m_objHelper.ReturnFunction(index, "FileIndex", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Retrieve a logo image, the scanned document image, or a cropped area of the scanned document.
        /// </summary>
        public override System.Drawing.Bitmap ImageData
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "ImageData");
                    // The same Bitmap reference is handed to the helper and then returned, so the
                    // helper sees the exact object the caller receives and must leave it usable.
                    System.Drawing.Bitmap ret = this.m_objInnerService.ImageData;
                    this.m_objHelper.ReturnFunction(index, "ImageData", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CheckImageFormats"/> property.
        /// </summary>
        public override CheckImageFormats ImageFormat
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "ImageFormat");
                    // The format currently selected on the inner service is read, independent of
                    // CapImageFormat.
                    CheckImageFormats ret = this.m_objInnerService.ImageFormat;
                    this.m_objHelper.ReturnFunction(index, "ImageFormat", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The format is assigned without checking it against CapImageFormat; a
                    // mismatch surfaces only as an exception from the inner setter.
                    this.m_objHelper.CallSetProperty(index, "ImageFormat", value);
                    this.m_objInnerService.ImageFormat = value;
                    this.m_objHelper.ReturnFunction(index, "ImageFormat", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the file system information for the image file storage media.
        /// </summary>
        public override ImageMemoryStatus ImageMemoryStatus
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "ImageMemoryStatus");
                    // The status object is whatever the inner service returns; a null result would
                    // be reported and returned as null.
                    ImageMemoryStatus ret = this.m_objInnerService.ImageMemoryStatus;
                    this.m_objHelper.ReturnFunction(index, "ImageMemoryStatus", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }
      
        /// <summary>
        /// Gets the image tag data from the most recently retrieved image or sets the image tag data of the image that will be retrieved on the next BeginInsertion
        /// </summary>
        public override string ImageTagData
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "ImageTagData");
                    // The tag data string is reported whole and returned unchanged, null included.
                    string ret = this.m_objInnerService.ImageTagData;
                    this.m_objHelper.ReturnFunction(index, "ImageTagData", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The assignment goes only to the inner service; the next insertion it affects
                    // is a separate BeginInsertion call with its own index.
                    this.m_objHelper.CallSetProperty(index, "ImageTagData", value);
                    this.m_objInnerService.ImageTagData = value;
                    this.m_objHelper.ReturnFunction(index, "ImageTagData", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the current map mode.
        /// </summary>
        public override MapMode MapMode
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "MapMode");
                    // The current map mode is read from the inner service every time, so a trace
                    // shows the mode at the moment of each read.
                    MapMode ret = this.m_objInnerService.MapMode;
                    this.m_objHelper.ReturnFunction(index, "MapMode", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // Changing MapMode on the inner service changes how it reads the size integers
                    // given to DocumentHeight and DocumentWidth, yet this wrapper reports those
                    // numbers without any unit.
                    this.m_objHelper.CallSetProperty(index, "MapMode", value);
                    this.m_objInnerService.MapMode = value;
                    this.m_objHelper.ReturnFunction(index, "MapMode", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the maximum number of crop areas supported by the check scanner.
        /// </summary>
        public override int MaxCropAreas
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "MaxCropAreas");
                    // No comparison with CropAreaCount happens here; both are independent
                    // forwards.
                    int ret = this.m_objInnerService.MaxCropAreas;
                    this.m_objHelper.ReturnFunction(index, "MaxCropAreas", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether power management events will be allowed and how to change power state events will be handled.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "PowerNotify");
                    // The notification mode is reported as the enum value returned by the inner
                    // service.
                    PowerNotification ret = this.m_objInnerService.PowerNotify;
                    this.m_objHelper.ReturnFunction(index, "PowerNotify", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The requested PowerNotification value is reported before assignment, so a
                    // setting the inner service refuses is still visible in the trace.
                    this.m_objHelper.CallSetProperty(index, "PowerNotify", value);
                    this.m_objInnerService.PowerNotify = value;
                    this.m_objHelper.ReturnFunction(index, "PowerNotify", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value that contains the power state of the device.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "PowerState");
                    // PowerState is read from the inner service each time; no state is cached
                    // here.
                    PowerState ret = this.m_objInnerService.PowerState;
                    this.m_objHelper.ReturnFunction(index, "PowerState", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the quality of the scan that will be performed.
        /// </summary>
        public override int Quality
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "Quality");
                    int ret = this.m_objInnerService.Quality;
                    this.m_objHelper.ReturnFunction(index, "Quality", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // An int that is not in QualityList is still reported and forwarded; whether
                    // it is accepted is decided by the inner service.
                    this.m_objHelper.CallSetProperty(index, "Quality", value);
                    this.m_objInnerService.Quality = value;
                    this.m_objHelper.ReturnFunction(index, "Quality", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the scan quality values supported by the device.
        /// </summary>
        public override int[] QualityList
        {
            get
            {             
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "QualityList");
                    // The same array reference goes to the helper and to the caller, and a null
                    // list passes through unchanged.
                    int[] ret = this.m_objInnerService.QualityList;
                    this.m_objHelper.ReturnFunction(index, "QualityList", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the number of checks/images that can be stored in the installed memory footprint.
        /// </summary>
        public override int RemainingImagesEstimate
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "RemainingImagesEstimate");
                    // The estimate is reported as the plain integer, with no adjustment by the
                    // wrapper.
                    int ret = this.m_objInnerService.RemainingImagesEstimate;
                    this.m_objHelper.ReturnFunction(index, "RemainingImagesEstimate", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        #endregion プロパティ
 
        #region Check Scannerサービスメソッド

        /// <summary>
        /// Allows the client application to begin the process for inserting a document to be scanned.
        /// </summary>
        /// <param name="timeout">Specifies the amount of time in milliseconds for the device driver to wait until the image insertion process completes</param>
        public override void BeginInsertion(int timeout)
        {
            // The timeout is boxed into the argument array for the start report. The inner call
            // may block for up to that long, and the return report follows only once it comes
            // back.
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "BeginInsertion", new object[] { timeout });
                this.m_objInnerService.BeginInsertion(timeout);
                // Void methods in this group close with ReturnFunction and false, null, unlike the
                // firmware methods above that close with CallEndMethod.
                this.m_objHelper.ReturnFunction(index, "BeginInsertion", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Allows the client application to begin the process for removing a scanned document.
        /// </summary>
        /// <param name="timeout">Specifies the amount of time in milliseconds for the device driver to wait until the removal process completes</param>
        public override void BeginRemoval(int timeout)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "BeginRemoval", new object[] { timeout });
                // Insertion and removal are separate forwards; the wrapper does not track whether
                // EndInsertion came before BeginRemoval, so any ordering rule is kept only by the
                // inner service.
                this.m_objInnerService.BeginRemoval(timeout);
                this.m_objHelper.ReturnFunction(index, "BeginRemoval", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Instructs the device to clear image memory.
        /// </summary>
        /// <param name="by">Specifies how the image clear procedure will work</param>
        public override void ClearImage(CheckImageClear by)
        {
            long index = this.GetCallIndex();

            try
            {
                // The CheckImageClear value is reported before the clear happens, so the trace
                // shows which clear was requested even if it fails.
                this.m_objHelper.CallMethod(index, "ClearImage", new object[] { by });
                this.m_objInnerService.ClearImage(by);
                this.m_objHelper.ReturnFunction(index, "ClearImage", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Clears the buffered input data.
        /// </summary>
        public override void ClearInput()
        {
            long index = this.GetCallIndex();

            try
            {
                // Methods without parameters pass null, not an empty array, as the argument list
                // to CallMethod.
                this.m_objHelper.CallMethod(index, "ClearInput", null);
                this.m_objInnerService.ClearInput();
                this.m_objHelper.ReturnFunction(index, "ClearInput", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Clears the input properties that are available for the retrieval methods.
        /// </summary>
        public override void ClearInputProperties()
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "ClearInputProperties", null);
                // Only the inner service's input properties are cleared; the wrapper holds no
                // input state of its own.
                this.m_objInnerService.ClearInputProperties();
                this.m_objHelper.ReturnFunction(index, "ClearInputProperties", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Creates an image section identified by the cropAreaId, and sets the regions left boundary, top boundary, width, and height.
        /// </summary>
        /// <param name="cropAreaId">The ID of the crop area.</param>
        /// <param name="x">The X location, in pixels, from the upper left corner of the image to the crop area.</param>
        /// <param name="y">The Y location, in pixels, from the upper left corner of the image to the crop area.</param>
        /// <param name="width">The width, in pixels, of the crop area.</param>
        /// <param name="height">The height, in pixels, of the crop area.</param>
        public override void DefineCropArea(int cropAreaId, int x, int y, int width, int height)
        {
            long index = this.GetCallIndex();

            try
            {
                // All five integers go into one argument array in parameter order, so
                // DefineCropArea(1, 10, 20, 300, 100) is reported with the array 1, 10, 20, 300,
                // 100. No bounds are checked here.
                this.m_objHelper.CallMethod(index, "DefineCropArea", new object[] { cropAreaId, x, y, width, height });
                this.m_objInnerService.DefineCropArea(cropAreaId, x, y, width, height);
                this.m_objHelper.ReturnFunction(index, "DefineCropArea", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Ends the insertion of the document.
        /// </summary>
        public override void EndInsertion()
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "EndInsertion", null);
                // Any exception from the inner EndInsertion is reported under this call's index
                // and rethrown, and the return report is skipped.
                this.m_objInnerService.EndInsertion();
                this.m_objHelper.ReturnFunction(index, "EndInsertion", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Ends the removal of the document.
        /// </summary>
        public override void EndRemoval()
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "EndRemoval", null);
                // As with EndInsertion, the return report is written only after the inner
                // EndRemoval completes without throwing.
                this.m_objInnerService.EndRemoval();
                this.m_objHelper.ReturnFunction(index, "EndRemoval", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Retrieves the scanned image or a defined crop area from the device.
        /// </summary>
        /// <param name="cropAreaId">The ID of the crop area.</param>
        public override void RetrieveImage(int cropAreaId)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveImage", new object[] { cropAreaId });
                // The crop area ID is forwarded as given. The retrieved image is then read through
                // ImageData, a separate traced call with its own index.
                this.m_objInnerService.RetrieveImage(cropAreaId);
                this.m_objHelper.ReturnFunction(index, "RetrieveImage", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Retrieves the scanned image or other images from memory.
        /// </summary>
        /// <param name="by">Specifies how the scanned image will be retrieved from memory.</param>
        public override void RetrieveMemory(CheckImageLocate by)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveMemory", new object[] { by });
                // The CheckImageLocate value is reported as the single argument and forwarded
                // unchanged.
                this.m_objInnerService.RetrieveMemory(by);
                this.m_objHelper.ReturnFunction(index, "RetrieveMemory", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Stores an image file using the values defined in <see cref="FileIndex"/>, <see cref="FileId"/> and
        /// <see cref="ImageTagData"/>.
        /// </summary>
        /// <param name="cropAreaId">The ID of the crop area.</param>
        public override void StoreImage(int cropAreaId)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "StoreImage", new object[] { cropAreaId });
                // The FileIndex, FileId and ImageTagData values in effect are those last set on
                // the inner service through the setters above, since the wrapper keeps none of its
                // own.
                this.m_objInnerService.StoreImage(cropAreaId);
                this.m_objHelper.ReturnFunction(index, "StoreImage", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }
    #endregion Check Scannerサービスメソッド

        #region その他オーバーライドした全てのOPOSメソッド

        /// <summary>
        /// Gets a more detailed description of the health of the device.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CheckHealthText");
                    // The health text is whatever the inner service last produced, and it is
                    // reported whole.
                    string ret = this.m_objInnerService.CheckHealthText;
                    this.m_objHelper.ReturnFunction(index, "CheckHealthText", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device is claimed and the control's <see cref="PosCommon.DeviceEnabled"/> property can be set true.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "Claimed");
                    // Claimed reflects only the inner service's claim; Claim and Release below
                    // forward without keeping any state here.
                    bool ret = this.m_objInnerService.Claimed;
                    this.m_objHelper.ReturnFunction(index, "Claimed", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the device is enabled.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "DeviceEnabled");
                    bool ret = this.m_objInnerService.DeviceEnabled;
                    this.m_objHelper.ReturnFunction(index, "DeviceEnabled", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // Enabling the device passes through unconditionally; the wrapper does not
                    // check Claimed first.
                    this.m_objHelper.CallSetProperty(index, "DeviceEnabled", value);
                    this.m_objInnerService.DeviceEnabled = value;
                    this.m_objHelper.ReturnFunction(index, "DeviceEnabled", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether events of a device should be delivered when they occur.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "FreezeEvents");
                    bool ret = this.m_objInnerService.FreezeEvents;
                    this.m_objHelper.ReturnFunction(index, "FreezeEvents", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
            set
            {
                long index = this.GetCallIndex();

                try
                {
                    // The freeze flag is set on the inner service, which decides when its events,
                    // and so the relay handlers below, actually run.
                    this.m_objHelper.CallSetProperty(index, "FreezeEvents", value);
                    this.m_objInnerService.FreezeEvents = value;
                    this.m_objHelper.ReturnFunction(index, "FreezeEvents", false, null);
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the state of the control.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "State");
                    // ControlState is reported as the enum value from the inner service.
                    ControlState ret = this.m_objInnerService.State;
                    this.m_objHelper.ReturnFunction(index, "State", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Obtains exclusive-use rights for a device.
        /// </summary>
        /// <param name="timeout">The number of milliseconds to wait for exclusive access to the device.</param>
        public override void Claim(int timeout)
        {
            long index = this.GetCallIndex();

            try
            {
                // The timeout is boxed into the argument array. Exclusive access is obtained only
                // by the inner service, and the wrapper keeps no claim state.
                this.m_objHelper.CallMethod(index, "Claim", new object[] { timeout });
                this.m_objInnerService.Claim(timeout);
                this.m_objHelper.ReturnFunction(index, "Claim", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        public override void Close()
        {
            // The index is taken while tracing is still on, so the Close report and its return are
            // numbered before EndTrace stops tracing.
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "Close", null);
                this.m_objInnerService.Close();
                // EndTrace runs only after the inner Close returns normally. If the inner Close
                // throws, the catch reports the exception and rethrows without ending the trace.
                this.m_objHelper.ReturnFunction(index, "Close", false, null);

                // トレース終了
                this.m_objHelper.EndTrace();
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Returns the current state of the hardware or base service.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            // This overload returns the inner health text and reports it with ReturnFunction,
            // whereas the int overload below discards it.
            long index = this.GetCallIndex();
            try
            {
                this.m_objHelper.CallMethod(index, "CheckHealth", new object[] { level });
                string ret = this.m_objInnerService.CheckHealth(level);
                this.m_objHelper.ReturnFunction(index, "CheckHealth", true, ret);
                return ret;
            }
            catch (System.Exception ex)
            {
                this.m_objHelper.ThrowException(index, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Checks the current state of the hardware or base service.
        /// </summary>
        public virtual void CheckHealth(int level)
        {
            long index = this.GetCallIndex();

            try
            {
                // The level is reported as text, so 1 becomes "1", while the enum overload above
                // reports the HealthCheckLevel value itself.
                string strLevel = level.ToString();
                this.m_objHelper.CallMethod(index, "CheckHealth", new object[] { strLevel });
                // The int is cast to HealthCheckLevel without checking that it names a defined
                // member, and the text returned by the inner CheckHealth is not used.
                this.m_objInnerService.CheckHealth((HealthCheckLevel)level);
                // This overload ends with CallEndMethod and null, like the firmware methods,
                // rather than the ReturnFunction pattern used elsewhere.
                this.m_objHelper.CallEndMethod(index, "CheckHealth", null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Controls a device at device-specific level.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long index = this.GetCallIndex();

            try
            {
                // command, data and obj go into the report array in that order, and obj is the
                // same reference that is then passed to the inner service.
                this.m_objHelper.CallMethod(index, "DirectIO",
                                             new object[] { command, data, obj });
                DirectIOData value = this.m_objInnerService.DirectIO(command, data, obj);
                // The DirectIOData result, carrying the returned number and object, is reported
                // and returned unchanged.
                this.m_objHelper.ReturnFunction(index, "DirectIO", true, value);
                return value;
            }
            catch (System.Exception ex)
            {
                this.m_objHelper.ThrowException(index, ex);
                throw ex;
            }

        }

        /// <summary>
        /// Opens the device and starts tracing according to the configuration.
        /// </summary>
        public override void Open()
        {
            // The settings are read from the service configuration before anything is forwarded,
            // so tracing can start in time to record Open itself.
            string strFileName = base.GetConfigurationProperty(
                "mivolix.trace.file");

            string strMaxSize = base.GetConfigurationProperty(
                "mivolix.trace.max.size");

            string strTrace = base.GetConfigurationProperty(
                "mivolix.tracing");
            
            int lMaxFileSize = 0;
            bool bTrace = false;

            // Tracing is considered only when all three settings are present. If any is missing,
            // bTrace stays false and lMaxFileSize stays 0, and StartTrace is still called with
            // those values and a possibly null file name.
            if (strFileName != null && strMaxSize != null && strTrace != null)
            {
                try
                {
                    // The size setting is in kilobytes: "512" becomes 524288 bytes. int.Parse runs
                    // first, so a valid size with an invalid flag such as "yes" leaves
                    // lMaxFileSize at 524288 while the catch sets bTrace to false.
                    lMaxFileSize = int.Parse(strMaxSize) * 1024;
                    bTrace = bool.Parse(strTrace);
                }
                catch
                {
                    // Any parse failure, whether a non-numeric size or a flag other than true or
                    // false in any letter case, turns tracing off instead of failing Open.
                    bTrace = false;
                }
            }


            // 論理デバイス名を取得
            string strLogicalDeviceName = null;
            // The logical name comes from the same configuration and may be null; it is passed to
            // the helper with the category and m_strDeviceName.
            strLogicalDeviceName = base.GetConfigurationProperty("LogicalName");

            // ロガー初期化
            this.m_objHelper.InitializeDeviceInformation(this.m_strDeviceCategory,
                                                        this.m_strDeviceName,
                                                        strLogicalDeviceName);
            // トレース開始
            this.m_objHelper.StartTrace(bTrace, strFileName, lMaxFileSize);

            // The index is taken after StartTrace, so when tracing is enabled the Open call itself
            // gets a number and its report lands in the new trace.
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "Open", null);
                // The inner Open is forwarded only after the helper has been initialized and the
                // trace started, so its own start-up work happens inside the traced call.
                this.m_objInnerService.Open();
                this.m_objHelper.ReturnFunction(index, "Open", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                // On failure the exception is reported first and the trace ended second, so the
                // failed Open is the last entry written before tracing stops.
                this.m_objHelper.EndTrace();
                throw e;
            }
        }

        /// <summary>
        /// Releases exclusive access to the device.
        /// </summary>
        public override void Release()
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "Release", null);
                // Release goes straight to the inner service; the wrapper does not check Claimed
                // first or change any state of its own.
                this.m_objInnerService.Release();
                this.m_objHelper.ReturnFunction(index, "Release", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Indicates whether the device can construct a statistics string.
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapStatisticsReporting");
                    // Statistics support is read from the inner service; the statistics methods
                    // below forward whatever this returns.
                    bool ret = this.m_objInnerService.CapStatisticsReporting;
                    this.m_objHelper.ReturnFunction(index, "CapStatisticsReporting", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Indicates whether the Device can update the Device statistics.
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "CapUpdateStatistics");
                    bool ret = this.m_objInnerService.CapUpdateStatistics;
                    this.m_objHelper.ReturnFunction(index, "CapUpdateStatistics", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Resets specified device statistics to the value defined by the manufacturer.
        /// </summary>
        /// <param name="statistics">The statistics to reset</param>
        public override void ResetStatistics(string[] statistics)
        {
            long index = this.GetCallIndex();

            try
            {
                // The whole string array becomes a single element of the argument array, so the
                // helper sees one parameter rather than one per statistic name.
                this.m_objHelper.CallMethod(index, "ResetStatistics", new object[] { statistics });
                this.m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "ResetStatistics", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Resets specified device statistics to the value defined by the manufacturer.
        /// </summary>
        /// <param name="statistics">The statistics to reset</param>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long index = this.GetCallIndex();

            try
            {
                // The three ResetStatistics overloads report under the same name, so only the
                // argument array tells them apart: a StatisticCategories value, a string array, or
                // null for the parameterless form.
                this.m_objHelper.CallMethod(index, "ResetStatistics", new object[] { statistics });
                this.m_objInnerService.ResetStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "ResetStatistics", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Resets all of the device statistics to the value defined by the device.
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
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Retrieves the specified statistics from the device.
        /// </summary>
        /// <param name="statistics">An array of statistic information</param>
        /// <returns>A device statistics XML string</returns>
        public override string RetrieveStatistics(string[] statistics)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistics", new object[] { statistics });
                // The XML string from the inner service is reported whole and then returned
                // unchanged.
                string ret = this.m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Retrieves the specified statistics from the device.
        /// </summary>
        /// <param name="statistics">The value StatisticCategories specify the statistic categories that identify the retrieved statistics.</param>
        /// <returns>A device statistics XML string</returns>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistics", new object[] { statistics });
                // As with ResetStatistics, the overloads share one reported name and differ only
                // in the argument array.
                string ret = this.m_objInnerService.RetrieveStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Retrieves all of the statistics supported by the device.
        /// </summary>
        /// <returns>The device-supported statistics XML string.</returns>
        public override string RetrieveStatistics()
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistics", null);
                // The parameterless form reports a null argument list and returns all statistics
                // the inner service produces.
                string ret = this.m_objInnerService.RetrieveStatistics();
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistics", true, ret);
                return ret;
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Allows an application to manually update device statistics based on specified event category values.
        /// </summary>
        /// <param name="statistics">The pre-defined Statistic Category corresponding to the statistics required to be updated.</param>
        /// <param name="value">Defines an additional parameter used for updating statistics.</param>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long index = this.GetCallIndex();

            try
            {
                // statistics and value are reported in parameter order. value is an untyped object
                // and reaches the helper as the same reference the inner service receives.
                this.m_objHelper.CallMethod(index, "UpdateStatistics", new object[] { statistics, value });
                this.m_objInnerService.UpdateStatistics(statistics, value);
                this.m_objHelper.ReturnFunction(index, "UpdateStatistics", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Allows an application to manually update device statistics.
        /// </summary>
        /// <param name="statistics">An Array of Statistics.</param>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long index = this.GetCallIndex();

            try
            {
                // As with ResetStatistics, the Statistic array becomes one element of the argument
                // array.
                this.m_objHelper.CallMethod(index, "UpdateStatistics", new object[] { statistics });
                this.m_objInnerService.UpdateStatistics(statistics);
                this.m_objHelper.ReturnFunction(index, "UpdateStatistics", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Allows an application to manually update the specified device statistic.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "UpdateStatistic", new object[] { name, value });
                // The name and value are forwarded without checking that the statistic exists; an
                // unknown name fails only if the inner service throws.
                this.m_objInnerService.UpdateStatistic(name, value);
                this.m_objHelper.ReturnFunction(index, "UpdateStatistic", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Gets the device object description.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "DeviceDescription");
                    // The description is the inner service's own text, read on each access.
                    string ret = this.m_objInnerService.DeviceDescription;
                    this.m_objHelper.ReturnFunction(index, "DeviceDescription", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the device name. 
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "DeviceName");
                    // DeviceName here is the inner service's value, read on demand; it is separate
                    // from the protected m_strDeviceName field that Open hands to the helper.
                    string ret = this.m_objInnerService.DeviceName;
                    this.m_objHelper.ReturnFunction(index, "DeviceName", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the service object description.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "ServiceObjectDescription");
                    string ret = this.m_objInnerService.ServiceObjectDescription;
                    this.m_objHelper.ReturnFunction(index, "ServiceObjectDescription", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the version number of the service object.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long index = this.GetCallIndex();

                try
                {
                    this.m_objHelper.CallGetProperty(index, "ServiceObjectVersion");
                    // The Version object is reported and returned exactly as the inner service
                    // gives it; the wrapper does not substitute a version of its own.
                    Version ret = this.m_objInnerService.ServiceObjectVersion;
                    this.m_objHelper.ReturnFunction(index, "ServiceObjectVersion", true, ret);
                    return ret;
                }
                catch (System.Exception e)
                {
                    this.m_objHelper.ThrowException(index, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Retrieves the specified statistic from the device.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "RetrieveStatistic", new object[] { statistic });
                // Single-statistic retrieval follows the same pattern as RetrieveStatistics, with
                // the name as the only reported argument.
                string ret = this.m_objInnerService.RetrieveStatistic(statistic);
                this.m_objHelper.ReturnFunction(index, "RetrieveStatistic", true, ret);
                return ret;
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }

        /// <summary>
        /// Resets the specified statistic to the value defined by the manufacturer.
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long index = this.GetCallIndex();

            try
            {
                this.m_objHelper.CallMethod(index, "ResetStatistic", new object[] { statistic });
                // The statistic name is reported before the reset is attempted, so a rejected name
                // still appears before the exception report.
                this.m_objInnerService.ResetStatistic(statistic);
                this.m_objHelper.ReturnFunction(index, "ResetStatistic", false, null);
            }
            catch (System.Exception e)
            {
                this.m_objHelper.ThrowException(index, e);
                throw e;
            }
        }
        #endregion その他オーバーライドした全てのOPOSメソッド

        #endregion メソッド

        #region イベント

        #region オーバーラオードイベント

        #region DataEventHandler プロパティ/デリゲート/イベントハンドラ
        
        /// <summary>
        /// Holds the clients' DataEvent handlers. Whether it is null decides whether the relay is
        /// hooked to the inner service, so it must change only through the DataEvent accessors
        /// below.
        /// </summary>
        private event DataEventHandler TraceDataEvent;

        /// <summary>
        /// 入力データ受領イベント デリゲートメソッド
        /// </summary>
        /// <param name="sender">入力データ受領イベント発生オブジェクト</param>
        /// <param name="e">入力データ受領イベントオブジェクト</param>
        private void m_objInnerService_DataEvent(object sender, DataEventArgs e)
        {
            // コールインデックスを取得
            long lIndex = GetCallIndex();

            // The index is taken before the try. FireEvent is reported before the clients run and
            // EndEvent after they all return, so the two reports bracket the handlers' work.
            try
            {
                // トレースログにイベント発生ログを出力
                m_objHelper.FireEvent(lIndex, "DataEvent", e);

                // 入力データ受領イベント発火
                if (TraceDataEvent != null)
                {
                    // The original sender from the inner service is passed on rather than this
                    // wrapper, so a client handler sees the inner service object as sender.
                    TraceDataEvent(sender, e);
                }

                // トレースログにイベント後処理ログを出力
                m_objHelper.EndEvent(lIndex, "DataEvent", e);
            }
            catch (Exception ex)
            {
                // If a client handler throws, EndEvent is skipped, the exception is reported under
                // the event's index, and it is rethrown into the inner service code that raised
                // the event.
                m_objHelper.ThrowException(lIndex, ex);
                throw ex;
            }

        }

        /// <summary>
        /// 入力データ受領イベント発生デリゲート
        /// </summary>
        public override event DataEventHandler DataEvent
        {
            add
            {
                // The null check must come before the new handler is added. With the two steps
                // swapped, even the first subscription would see a non-empty list and the relay
                // would never be hooked.
                if (TraceDataEvent == null)
                {
                    // The relay is attached once, when the first client subscribes, so the inner
                    // service invokes it a single time per event however many clients are
                    // listening.
                    m_objInnerService.DataEvent += new DataEventHandler(m_objInnerService_DataEvent);
                }

                TraceDataEvent += value;
           }
            // Removing first and then checking for null unhooks the relay exactly when the last
            // client handler goes. Trace: add A hooks the relay, add B does not, remove A keeps
            // it, remove B leaves null and unhooks it.
            remove 
            {
                TraceDataEvent -= value;

                if (TraceDataEvent == null)
                {
                    // A new delegate instance still unhooks the earlier one, because delegate
                    // equality compares target and method. Removing a relay that is not attached
                    // has no effect.
                    m_objInnerService.DataEvent -= new DataEventHandler(m_objInnerService_DataEvent);
                }
            }
        }
        #endregion プロパティ

        #region ErrorEvent プロパティ/デリゲート/イベントハンドラ
        
        /// <summary>
        /// Holds the clients' ErrorEvent handlers and drives the hook on the inner service in the
        /// same way as TraceDataEvent.
        /// </summary>
        private event DeviceErrorEventHandler TraceErrorEvent;

        /// <summary>
        /// エラーイベント デリゲートメソッド
        /// </summary>
        /// <param name="sender">エラーイベント発生オブジェクト</param>
        /// <param name="e">エラーイベントオブジェクト</param>
        private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
        {
            // コールインデックスを取得
            long lIndex = GetCallIndex();

            try
            {
                // トレースログにイベント発生ログを出力
                m_objHelper.FireEvent(lIndex, "ErrorEvent", e);

                // エラーイベント発火
                if (TraceErrorEvent != null)
                {
                    // The DeviceErrorEventArgs object is passed on as is, so any change a client
                    // makes to it, such as its error response, stays on the object the inner
                    // service passed in.
                    TraceErrorEvent(sender, e);
                }

                // トレースログにイベント後処理ログを出力
                m_objHelper.EndEvent(lIndex, "ErrorEvent", e);
            }
            catch (Exception ex)
            {
                // When a handler throws, the EndEvent report is skipped and only ThrowException
                // records the failure for this error event.
                m_objHelper.ThrowException(lIndex, ex);

                // 例外発生
                throw ex;
            }

        }

        /// <summary>
        /// エラー発生イベント発生デリゲート
        /// </summary>
        public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                if (TraceErrorEvent == null)
                {
                    // Hooked only on the first client subscription, so each inner error event is
                    // relayed once.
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
                    // Unhooked only when the last client handler has been removed, so the inner
                    // service stops calling the relay for error events.
                    m_objInnerService.ErrorEvent -=
                                    new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

        #endregion プロパティ

        #region DirectIOEvent プロパティ/デリゲート/イベントハンドラ
        
        /// <summary>
        /// Holds the clients' DirectIOEvent handlers, with the same hook-on-first, unhook-on-last
        /// rule as the other relayed events.
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// DirectIOイベント デリゲートメソッド
        /// </summary>
        /// <param name="sender">DirectIOイベント発生オブジェクト</param>
        /// <param name="e">DirectIOイベントオブジェクト</param>
        private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
        {
            // コールインデックスを取得
            long lIndex = GetCallIndex();

            try
            {
                // トレースログにイベント発生ログを出力
                m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);

                // DiretIOイベント発火
                if (TraceDirectIOEvent != null)
                {
                    // The DirectIOEventArgs object is handed on as is, so data a client writes
                    // into it stays on the object the inner service passed in.
                    TraceDirectIOEvent(sender, e);
                }

                // トレースログにイベント後処理ログを出力
                m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);
            }
            catch (Exception ex)
            {
                m_objHelper.ThrowException(lIndex, ex);
                throw ex;
            }

        }

        /// <summary>
        /// DirectIO発生デリゲート
        /// </summary>
        public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent
        {
            add
            {
                if (TraceDirectIOEvent == null)
                {
                    m_objInnerService.DirectIOEvent +=
                                   new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }

                // The client handler is added after the hook check, keeping the first-subscriber
                // test correct.
                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;

                if (TraceDirectIOEvent == null)
                {
                    // After the last DirectIOEvent handler goes, the inner service no longer
                    // reaches the relay for this event.
                    m_objInnerService.DirectIOEvent -=
                                    new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }
        #endregion プロパティ

        #region StatusUpdateEvent プロパティ/デリゲート/イベントハンドラ

        /// <summary>
        /// Holds the clients' StatusUpdateEvent handlers; a null value means the relay is not
        /// attached to the inner service.
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// StatusUpdateイベント デリゲートメソッド
        /// </summary>
        /// <param name="sender">StatusUpdateイベント発生オブジェクト</param>
        /// <param name="e">StatusUpdateイベントオブジェクト</param>
        private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            // コールインデックスを取得
            long lIndex = GetCallIndex();

            try
            {
                // トレースログにイベント発生ログを出力 
                m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);

                // StatusUpdateイベント発火
                if (TraceStatusUpdateEvent != null)
                {
                    // Each status update takes its own index from the shared counter, so in the
                    // trace it falls between method calls on any instance.
                    TraceStatusUpdateEvent(sender, e);
                }

                // トレースログにイベント後処理ログを出力
                m_objHelper.EndEvent(lIndex, "StatusUpdateEvent", e);
            }
            catch (Exception ex)
            {
                // A handler exception is reported under the update's index and rethrown to the
                // inner service, without the EndEvent report.
                m_objHelper.ThrowException(lIndex, ex);

                // 例外発生
                throw ex;
            }

        }

        /// <summary>
        /// StatusUpdateイベント発生デリゲート
        /// </summary>
        public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                if (TraceStatusUpdateEvent == null)
                {
                    // As with the other events, the relay is attached only when this is the first
                    // client handler.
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
                    // The relay is detached as soon as no client handler remains, and a later
                    // subscription attaches it again through the add accessor.
                    m_objInnerService.StatusUpdateEvent -=
                        new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }
        #endregion プロパティ

        #endregion オーバーラオードイベント

        #endregion イベント

        #endregion
    }
}
