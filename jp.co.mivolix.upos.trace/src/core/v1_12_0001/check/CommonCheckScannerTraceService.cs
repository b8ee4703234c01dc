/*
 * Wraps another CheckScanner service, forwards its properties, methods and events to it, and
 * records each call through a per-instance trace helper. Each member takes a call index, logs the
 * request with its arguments, calls the wrapped service, and logs the result. On an exception it
 * logs the exception under the same index and rethrows, so the start, end and failure records of
 * one call share a number. Open reads the trace settings from configuration, hands device details
 * to the helper and starts tracing before the wrapped Open runs. Close, or a failed Open, ends
 * tracing. Event subscribers are kept in private events, and the wrapper hooks the wrapped
 * service's event only while at least one subscriber exists.
 */
using System;
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.check {
	using jp.co.mivolix.upos.trace.core.v1_12_0001;
	/// <summary>
	/// CheckScanner用トレースサービスの基底クラスです。
	/// </summary>
	public abstract class CommonCheckScannerTraceService : Microsoft.PointOfService.CheckScanner{

		/// <summary>
		/// トレース対象のCheckScannerサービスです。
		/// </summary>
		protected Microsoft.PointOfService.CheckScanner m_objInnerService;
		/// <summary>
		/// Traceヘルパです。
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper;
		/// <summary>
		/// Set in the constructor and read only in Open, where it goes to
		/// InitializeDeviceInformation together with the device name and the configured logical
		/// name.
		/// </summary>
		protected string m_strDeviceCategory;
		/// <summary>
		/// This class only reads it, in Open, so whatever value it should carry must be stored
		/// before Open is called; otherwise null reaches InitializeDeviceInformation.
		/// </summary>
		protected string m_strDeviceName;
		// DeviceNameとLogicalNameは、Traceフォルダ命名用と
		// 初期化でのログ出力用
		protected static long g_lCallIndex = 0;
		/// <summary>
		/// Guards the static call counter. Because both the counter and the lock are static,
		/// numbering is serialised across every instance of every derived wrapper in the process,
		/// not just within one object.
		/// </summary>
		protected static object g_objCountLock;
		/// <summary>
		/// The static constructor runs once, before any instance is built or any static member is
		/// used, so GetCallIndexCount can never lock on a null object.
		/// </summary>
		static CommonCheckScannerTraceService() {
			g_objCountLock = new object();
		}

		/// <summary>
		/// CheckScannerTraceServiceの新しいインスタンスを生成します。
		/// </summary>
		public CommonCheckScannerTraceService() {
			// Each wrapper gets its own helper instance, while call numbers still come from the
			// shared static counter, so indexes from different wrappers never repeat within one
			// process.
			m_objHelper = new CommonTraceServiceHelper ();
			m_strDeviceCategory = "CheckScanner";
		}

		/// <summary>
		/// CheckScannerTraceServiceのインスタンスを破棄します。
		/// </summary>
		~CommonCheckScannerTraceService() {
			// This runs on the finalizer thread when the wrapper is collected. It only drops
			// references; it neither closes the wrapped service nor ends tracing, so Close must be
			// called for that.
			m_objInnerService = null;
			m_objHelper = null;
		}

		/// <summary>
		/// トレースログ用デバッグ情報を取得します。
		/// </summary>
		/// <returns>デバッグ情報</returns>
		protected long GetCallIndex() {
			// Zero marks an untraced call. When the helper is not in trace mode the shared counter
			// is left untouched. Example: two traced calls get 1 and 2; while tracing is off,
			// calls get 0; once tracing is back on, the next call gets 3.
			long callIndex = 0;
			if (m_objHelper.IsTraceMode()) {
				callIndex = GetCallIndexCount ();
			}
			return callIndex;
		}
		
		/// <summary>
		/// Increments and reads the process-wide counter as one step. The copy into callIndex must
		/// happen inside the lock. Reading g_lCallIndex after leaving the lock could return a
		/// number another thread has already taken. Example: threads A and B arrive together; A
		/// gets 1 and B gets 2, never both 2.
		/// </summary>
		protected static long GetCallIndexCount() {
			long callIndex;
			lock (g_objCountLock) {
				g_lCallIndex++;
				callIndex=g_lCallIndex;
			}
			return callIndex;
		}

		/// <summary>
		/// Every traced member follows this shape: take an index, log the request, touch the
		/// wrapped service, then log the outcome under the same index. The value is logged only
		/// after the wrapped read succeeds, so a failed read leaves a request record followed
		/// directly by an exception record.
		/// </summary>
		public override bool CapAutoContrast{
			get {
				long callIndex = GetCallIndex ();
				try {
					m_objHelper.CallGetProperty (callIndex, "CapAutoContrast");
					bool value = m_objInnerService.CapAutoContrast;
					// These first capability getters turn the value into text before logging it.
					// The later members hand the helper the value itself, and formatting it is
					// left to the helper.
					string s = value.ToString ();
					// The flag is true whenever a return value accompanies the record. Setters and
					// void methods pass false with null.
					m_objHelper.ReturnFunction (callIndex, "CapAutoContrast", true, s);
					return value;
				} catch (Exception e) {
					// The exception is logged under the request's index before being rethrown, so
					// the caller still receives the exception object that the wrapped service
					// threw.
					m_objHelper.ThrowException (callIndex, e);
					throw e;
				}
			}
		} // CapAutoContrast

		public override bool CapCompareFirmwareVersion{
			get {
				long callIndex = GetCallIndex ();
				try {
					m_objHelper.CallGetProperty (callIndex, "CapCompareFirmwareVersion");
					bool value = m_objInnerService.CapCompareFirmwareVersion;
					string s = value.ToString ();
					m_objHelper.ReturnFunction (callIndex, "CapCompareFirmwareVersion", true, s);
					return value;
				} catch (Exception e) {
					m_objHelper.ThrowException (callIndex, e);
					throw e;
				}
			}
		}

		public override bool CapContrast{
			get {
				long callIndex = GetCallIndex ();
				try {
					m_objHelper.CallGetProperty (callIndex, "CapContrast");
					bool value = m_objInnerService.CapContrast;
					string s = value.ToString ();
					m_objHelper.ReturnFunction (callIndex, "CapContrast", true, s);
					return value;
				} catch (Exception e) {
					m_objHelper.ThrowException (callIndex, e);
					throw e;
				}
			}
		}

		public override bool CapUpdateFirmware{
			get {
				long callIndex = GetCallIndex ();
				try {
					m_objHelper.CallGetProperty (callIndex, "CapUpdateFirmware");
					bool value = m_objInnerService.CapUpdateFirmware;
					string s = value.ToString ();
					m_objHelper.ReturnFunction (callIndex, "CapUpdateFirmware", true, s);
					return value;
				} catch (Exception e) {
					m_objHelper.ThrowException (callIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Contrast is the only property in this group with a setter. Both accessors take their own
		/// index, so one read and one write of the property produce two separately numbered record
		/// pairs.
		/// </summary>
		public override int Contrast{
			get {
				long callIndex = GetCallIndex ();
				try {
					m_objHelper.CallGetProperty (callIndex, "Contrast");
					int value = m_objInnerService.Contrast;
					string s = value.ToString ();
					m_objHelper.ReturnFunction (callIndex, "Contrast", true, s);
					return value;
				} catch (Exception e) {
					m_objHelper.ThrowException (callIndex, e);
					throw e;
				}
			}

			set {
				long callIndex = GetCallIndex ();
				try {
					// Unlike the later setters, the new value is converted to text before the
					// request record. It is logged before the assignment, so a value the wrapped
					// service rejects still appears in the trace, followed by the exception.
					m_objHelper.CallSetProperty(callIndex, "Contrast", value.ToString());
					m_objInnerService.Contrast = value;
					m_objHelper.ReturnFunction (callIndex, "Contrast", false,null);
				} catch (Exception e) {
					m_objHelper.ThrowException (callIndex, e);
					throw e;
				}
			}
		}

        /// <summary>
        /// The firmware members close with CallEndMethod instead of ReturnFunction, passing the
        /// arguments again together with any result. The end record can therefore show the file
        /// name next to the comparison outcome.
        /// </summary>
        public override Microsoft.PointOfService.CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
			long callIndex = GetCallIndex ();
			try {
				m_objHelper.CallMethod (callIndex, "CompareFirmwareVersion",
					new Object[]{firmwareFileName});
				Microsoft.PointOfService.CompareFirmwareResult value=m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// The result goes in as the last array element, after the file name. For example,
				// a call with file name f yields the end array {f, result}.
				m_objHelper.CallEndMethod (callIndex, "CompareFirmwareVersion",
					new Object[]{firmwareFileName,value});
				return value;
			} catch (Exception e) {
				m_objHelper.ThrowException (callIndex, e);
				throw e;
			}
		}

        /// <summary>
        /// No result exists here, so the end record repeats only the file name. If the wrapped
        /// update throws, only the request and the exception are logged.
        /// </summary>
        public override void UpdateFirmware(string firmwareFileName)
        {
			long callIndex = GetCallIndex ();
			try {
				m_objHelper.CallMethod (callIndex, "UpdateFirmware",
					new Object[]{firmwareFileName});
				m_objInnerService.UpdateFirmware(firmwareFileName);
				m_objHelper.CallEndMethod (callIndex, "UpdateFirmware",
					new Object[]{firmwareFileName});
			} catch (Exception e) {
				m_objHelper.ThrowException (callIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// From here on, getters pass the raw value to ReturnFunction rather than its string form.
		/// For bool this means a boxed value reaches the helper.
		/// </summary>
		public override bool CapAutoGenerateFileId{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapAutoGenerateFileId");
					bool value = m_objInnerService.CapAutoGenerateFileId;
					m_objHelper.ReturnFunction(callIndex, "CapAutoGenerateFileId", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapAutoGenerateFileId

		public override bool CapAutoGenerateImageTagData{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapAutoGenerateImageTagData");
					bool value = m_objInnerService.CapAutoGenerateImageTagData;
					m_objHelper.ReturnFunction(callIndex, "CapAutoGenerateImageTagData", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapAutoGenerateImageTagData

		public override bool CapAutoSize{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapAutoSize");
					bool value = m_objInnerService.CapAutoSize;
					m_objHelper.ReturnFunction(callIndex, "CapAutoSize", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapAutoSize

		/// <summary>
		/// Enum-typed values such as this flags-style colour set are handed to the helper as enum
		/// objects. Any text form, such as combined flag names, is produced by the helper, not
		/// here.
		/// </summary>
		public override Microsoft.PointOfService.CheckColors CapColor{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapColor");
					Microsoft.PointOfService.CheckColors value = m_objInnerService.CapColor;
					m_objHelper.ReturnFunction(callIndex, "CapColor", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapColor

		public override bool CapConcurrentMicr{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapConcurrentMicr");
					bool value = m_objInnerService.CapConcurrentMicr;
					m_objHelper.ReturnFunction(callIndex, "CapConcurrentMicr", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapConcurrentMicr

		public override bool CapDefineCropArea{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapDefineCropArea");
					bool value = m_objInnerService.CapDefineCropArea;
					m_objHelper.ReturnFunction(callIndex, "CapDefineCropArea", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapDefineCropArea

		public override Microsoft.PointOfService.CheckImageFormats CapImageFormat{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapImageFormat");
					Microsoft.PointOfService.CheckImageFormats value = m_objInnerService.CapImageFormat;
					m_objHelper.ReturnFunction(callIndex, "CapImageFormat", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapImageFormat

		public override bool CapImageTagData{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapImageTagData");
					bool value = m_objInnerService.CapImageTagData;
					m_objHelper.ReturnFunction(callIndex, "CapImageTagData", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapImageTagData

		public override bool CapMicrDevice{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapMicrDevice");
					bool value = m_objInnerService.CapMicrDevice;
					m_objHelper.ReturnFunction(callIndex, "CapMicrDevice", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapMicrDevice

		public override Microsoft.PointOfService.PowerReporting CapPowerReporting{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapPowerReporting");
					Microsoft.PointOfService.PowerReporting value = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(callIndex, "CapPowerReporting", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapPowerReporting

		public override bool CapStoreImageFiles{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapStoreImageFiles");
					bool value = m_objInnerService.CapStoreImageFiles;
					m_objHelper.ReturnFunction(callIndex, "CapStoreImageFiles", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapStoreImageFiles

		public override bool CapValidationDevice{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapValidationDevice");
					bool value = m_objInnerService.CapValidationDevice;
					m_objHelper.ReturnFunction(callIndex, "CapValidationDevice", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapValidationDevice

		/// <summary>
		/// Setters log the requested value before forwarding it. Once the wrapped assignment
		/// returns, they write a closing record with no value. Reading the property back is a
		/// separate traced call.
		/// </summary>
		public override bool AutoDisable{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "AutoDisable");
					bool value = m_objInnerService.AutoDisable;
					m_objHelper.ReturnFunction(callIndex, "AutoDisable", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "AutoDisable", value);
					m_objInnerService.AutoDisable = value;
					m_objHelper.ReturnFunction(callIndex, "AutoDisable", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // AutoDisable

		public override Microsoft.PointOfService.CheckColors Color{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "Color");
					Microsoft.PointOfService.CheckColors value = m_objInnerService.Color;
					m_objHelper.ReturnFunction(callIndex, "Color", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "Color", value);
					m_objInnerService.Color = value;
					m_objHelper.ReturnFunction(callIndex, "Color", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // Color

		public override bool ConcurrentMicr{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "ConcurrentMicr");
					bool value = m_objInnerService.ConcurrentMicr;
					m_objHelper.ReturnFunction(callIndex, "ConcurrentMicr", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "ConcurrentMicr", value);
					m_objInnerService.ConcurrentMicr = value;
					m_objHelper.ReturnFunction(callIndex, "ConcurrentMicr", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // ConcurrentMicr

		/// <summary>
		/// This is read-only here: the count changes only through the wrapped service, for example
		/// after DefineCropArea, and each read is traced on its own.
		/// </summary>
		public override int CropAreaCount{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CropAreaCount");
					int value = m_objInnerService.CropAreaCount;
					m_objHelper.ReturnFunction(callIndex, "CropAreaCount", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CropAreaCount

		/// <summary>
		/// Each read of DataCount is traced, so code that polls this property for queued data
		/// produces one request and one return record per poll while tracing is on.
		/// </summary>
		public override int DataCount{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "DataCount");
					int value = m_objInnerService.DataCount;
					m_objHelper.ReturnFunction(callIndex, "DataCount", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // DataCount

		public override bool DataEventEnabled{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "DataEventEnabled");
					bool value = m_objInnerService.DataEventEnabled;
					m_objHelper.ReturnFunction(callIndex, "DataEventEnabled", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "DataEventEnabled", value);
					m_objInnerService.DataEventEnabled = value;
					m_objHelper.ReturnFunction(callIndex, "DataEventEnabled", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // DataEventEnabled

		public override int DocumentHeight{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "DocumentHeight");
					int value = m_objInnerService.DocumentHeight;
					m_objHelper.ReturnFunction(callIndex, "DocumentHeight", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "DocumentHeight", value);
					m_objInnerService.DocumentHeight = value;
					m_objHelper.ReturnFunction(callIndex, "DocumentHeight", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // DocumentHeight

		public override int DocumentWidth{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "DocumentWidth");
					int value = m_objInnerService.DocumentWidth;
					m_objHelper.ReturnFunction(callIndex, "DocumentWidth", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "DocumentWidth", value);
					m_objInnerService.DocumentWidth = value;
					m_objHelper.ReturnFunction(callIndex, "DocumentWidth", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // DocumentWidth

		/// <summary>
		/// The identifier string is passed through unchanged in both directions, including null or
		/// empty text; this wrapper adds no checks of its own.
		/// </summary>
		public override string FileId{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "FileId");
					string value = m_objInnerService.FileId;
					m_objHelper.ReturnFunction(callIndex, "FileId", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "FileId", value);
					m_objInnerService.FileId = value;
					m_objHelper.ReturnFunction(callIndex, "FileId", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // FileId

		public override int FileIndex{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "FileIndex");
					int value = m_objInnerService.FileIndex;
					m_objHelper.ReturnFunction(callIndex, "FileIndex", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "FileIndex", value);
					m_objInnerService.FileIndex = value;
					m_objHelper.ReturnFunction(callIndex, "FileIndex", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // FileIndex

		/// <summary>
		/// The caller receives the same Bitmap reference that the wrapped service returned and that
		/// was handed to ReturnFunction. The wrapper neither copies nor disposes it.
		/// </summary>
		public override System.Drawing.Bitmap ImageData{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "ImageData");
					System.Drawing.Bitmap value = m_objInnerService.ImageData;
					m_objHelper.ReturnFunction(callIndex, "ImageData", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // ImageData

		public override Microsoft.PointOfService.CheckImageFormats ImageFormat{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "ImageFormat");
					Microsoft.PointOfService.CheckImageFormats value = m_objInnerService.ImageFormat;
					m_objHelper.ReturnFunction(callIndex, "ImageFormat", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "ImageFormat", value);
					m_objInnerService.ImageFormat = value;
					m_objHelper.ReturnFunction(callIndex, "ImageFormat", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // ImageFormat

		/// <summary>
		/// This enum value is read fresh from the wrapped service on every access; nothing is
		/// cached in the wrapper.
		/// </summary>
		public override Microsoft.PointOfService.ImageMemoryStatus ImageMemoryStatus{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "ImageMemoryStatus");
					Microsoft.PointOfService.ImageMemoryStatus value = m_objInnerService.ImageMemoryStatus;
					m_objHelper.ReturnFunction(callIndex, "ImageMemoryStatus", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // ImageMemoryStatus

		public override string ImageTagData{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "ImageTagData");
					string value = m_objInnerService.ImageTagData;
					m_objHelper.ReturnFunction(callIndex, "ImageTagData", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "ImageTagData", value);
					m_objInnerService.ImageTagData = value;
					m_objHelper.ReturnFunction(callIndex, "ImageTagData", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // ImageTagData

		public override Microsoft.PointOfService.MapMode MapMode{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "MapMode");
					Microsoft.PointOfService.MapMode value = m_objInnerService.MapMode;
					m_objHelper.ReturnFunction(callIndex, "MapMode", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "MapMode", value);
					m_objInnerService.MapMode = value;
					m_objHelper.ReturnFunction(callIndex, "MapMode", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // MapMode

		public override int MaxCropAreas{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "MaxCropAreas");
					int value = m_objInnerService.MaxCropAreas;
					m_objHelper.ReturnFunction(callIndex, "MaxCropAreas", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // MaxCropAreas

		public override Microsoft.PointOfService.PowerNotification PowerNotify{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "PowerNotify");
					Microsoft.PointOfService.PowerNotification value = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(callIndex, "PowerNotify", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "PowerNotify", value);
					m_objInnerService.PowerNotify = value;
					m_objHelper.ReturnFunction(callIndex, "PowerNotify", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // PowerNotify

		public override Microsoft.PointOfService.PowerState PowerState{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "PowerState");
					Microsoft.PointOfService.PowerState value = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(callIndex, "PowerState", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // PowerState

		/// <summary>
		/// Quality is forwarded as given. Checking it against QualityList is left to the wrapped
		/// service, and any exception it throws is logged and rethrown.
		/// </summary>
		public override int Quality{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "Quality");
					int value = m_objInnerService.Quality;
					m_objHelper.ReturnFunction(callIndex, "Quality", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "Quality", value);
					m_objInnerService.Quality = value;
					m_objHelper.ReturnFunction(callIndex, "Quality", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // Quality

		/// <summary>
		/// The array returned by the wrapped service is the same reference logged and returned, so
		/// a caller changing its elements changes the array the helper was given.
		/// </summary>
		public override int[] QualityList{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "QualityList");
					int[] value = m_objInnerService.QualityList;
					m_objHelper.ReturnFunction(callIndex, "QualityList", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // QualityList

		public override int RemainingImagesEstimate{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "RemainingImagesEstimate");
					int value = m_objInnerService.RemainingImagesEstimate;
					m_objHelper.ReturnFunction(callIndex, "RemainingImagesEstimate", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // RemainingImagesEstimate

		/// <summary>
		/// The timeout is boxed into the argument array and forwarded unchanged; the wrapper
		/// applies no range. Any waiting happens inside the wrapped call, between the request and
		/// return records, so the time between them shows how long the insertion wait took.
		/// </summary>
		public override  void BeginInsertion(int timeout){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "BeginInsertion", new Object[]{timeout});
				m_objInnerService.BeginInsertion(timeout);
				m_objHelper.ReturnFunction(callIndex, "BeginInsertion", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // BeginInsertion

		public override  void BeginRemoval(int timeout){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "BeginRemoval", new Object[]{timeout});
				m_objInnerService.BeginRemoval(timeout);
				m_objHelper.ReturnFunction(callIndex, "BeginRemoval", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // BeginRemoval

		/// <summary>
		/// The clear mode enum is logged as the single argument and passed through; the wrapper
		/// does not check it against the enum's defined values.
		/// </summary>
		public override  void ClearImage(Microsoft.PointOfService.CheckImageClear by){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "ClearImage", new Object[]{by});
				m_objInnerService.ClearImage(by);
				m_objHelper.ReturnFunction(callIndex, "ClearImage", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // ClearImage

		public override  void ClearInput(){
			long callIndex = GetCallIndex();
			try{
				// Parameterless methods pass null instead of an empty array to CallMethod.
				m_objHelper.CallMethod(callIndex, "ClearInput", null);
				m_objInnerService.ClearInput();
				m_objHelper.ReturnFunction(callIndex, "ClearInput", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // ClearInput

		public override  void ClearInputProperties(){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "ClearInputProperties", null);
				m_objInnerService.ClearInputProperties();
				m_objHelper.ReturnFunction(callIndex, "ClearInputProperties", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // ClearInputProperties

		public override  void DefineCropArea(int cropAreaId, int x, int y, int width, int height){
			long callIndex = GetCallIndex();
			try{
				// Arguments are logged in declaration order. For example, DefineCropArea(1, 0, 0,
				// 800, 400) logs the array {1, 0, 0, 800, 400} before the wrapped service checks
				// them.
				m_objHelper.CallMethod(callIndex, "DefineCropArea", new Object[]{cropAreaId,x,y,width,height});
				m_objInnerService.DefineCropArea(cropAreaId,x,y,width,height);
				m_objHelper.ReturnFunction(callIndex, "DefineCropArea", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // DefineCropArea

		public override  void EndInsertion(){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "EndInsertion", null);
				m_objInnerService.EndInsertion();
				m_objHelper.ReturnFunction(callIndex, "EndInsertion", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // EndInsertion

		public override  void EndRemoval(){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "EndRemoval", null);
				m_objInnerService.EndRemoval();
				m_objHelper.ReturnFunction(callIndex, "EndRemoval", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // EndRemoval

		/// <summary>
		/// The crop area id is logged and forwarded. The image is not part of the return record; it
		/// becomes visible through the traced ImageData getter.
		/// </summary>
		public override  void RetrieveImage(int cropAreaId){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "RetrieveImage", new Object[]{cropAreaId});
				m_objInnerService.RetrieveImage(cropAreaId);
				m_objHelper.ReturnFunction(callIndex, "RetrieveImage", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // RetrieveImage

		public override  void RetrieveMemory(Microsoft.PointOfService.CheckImageLocate by){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "RetrieveMemory", new Object[]{by});
				m_objInnerService.RetrieveMemory(by);
				m_objHelper.ReturnFunction(callIndex, "RetrieveMemory", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // RetrieveMemory

		/// <summary>
		/// The store request carries only the crop area id. Any resulting change to file index or
		/// memory status is seen only when those properties are read through their own traced
		/// getters.
		/// </summary>
		public override void StoreImage(int cropAreaId){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "StoreImage", new Object[]{cropAreaId});
				m_objInnerService.StoreImage(cropAreaId);
				m_objHelper.ReturnFunction(callIndex, "StoreImage", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // StoreImage

		public override string CheckHealthText{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CheckHealthText");
					string value = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(callIndex, "CheckHealthText", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CheckHealthText

		public override bool Claimed{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "Claimed");
					bool value = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(callIndex, "Claimed", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // Claimed

		public override bool DeviceEnabled{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "DeviceEnabled");
					bool value = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(callIndex, "DeviceEnabled", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "DeviceEnabled", value);
					m_objInnerService.DeviceEnabled = value;
					m_objHelper.ReturnFunction(callIndex, "DeviceEnabled", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // DeviceEnabled

		public override bool FreezeEvents{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "FreezeEvents");
					bool value = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(callIndex, "FreezeEvents", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
			set{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallSetProperty(callIndex, "FreezeEvents", value);
					m_objInnerService.FreezeEvents = value;
					m_objHelper.ReturnFunction(callIndex, "FreezeEvents", false, null);
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // FreezeEvents

		/// <summary>
		/// Control state is traced like any other property. A loop waiting on State therefore uses
		/// up one call index per read and fills the trace while tracing is on.
		/// </summary>
		public override Microsoft.PointOfService.ControlState State{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "State");
					Microsoft.PointOfService.ControlState value = m_objInnerService.State;
					m_objHelper.ReturnFunction(callIndex, "State", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // State

		/// <summary>
		/// The claim timeout is forwarded unchanged. A blocking claim keeps its index open until
		/// the wrapped call returns or throws.
		/// </summary>
		public override  void Claim(int timeout){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "Claim", new Object[]{timeout});
				m_objInnerService.Claim(timeout);
				m_objHelper.ReturnFunction(callIndex, "Claim", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // Claim

		public override  void Close(){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "Close", null);
				m_objInnerService.Close();
				m_objHelper.ReturnFunction(callIndex, "Close", false, null);
				// EndTrace runs only after the wrapped Close and its return record both succeed.
				// If Close throws, the exception is logged but tracing stays active for this
				// wrapper.
				m_objHelper.EndTrace();
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // Close

		/// <summary>
		/// The health text from the wrapped service is logged as the return value and handed back
		/// unchanged.
		/// </summary>
		public override  string CheckHealth(Microsoft.PointOfService.HealthCheckLevel level){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "CheckHealth", new Object[]{level});
				string value=m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(callIndex, "CheckHealth", true,value);
				return value;
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // CheckHealth

		/// <summary>
		/// This is an added overload, not an override, taking the level as an int. The level is
		/// logged as its decimal text, so 2 is logged as "2". It is then cast to HealthCheckLevel
		/// without a range check, so any int reaches the wrapped service.
		/// </summary>
		public virtual void CheckHealth(int level){
			long callIndex = GetCallIndex();
			try{
				string strLevel=level.ToString();
				m_objHelper.CallMethod(callIndex, "CheckHealth", new Object[] {strLevel});
				m_objInnerService.CheckHealth((Microsoft.PointOfService.HealthCheckLevel)level);
				// This overload closes with CallEndMethod and no arguments. The text the wrapped
				// CheckHealth returns is discarded and not logged; callers that need it use the
				// HealthCheckLevel overload.
				m_objHelper.CallEndMethod(callIndex, "CheckHealth", null);
			} catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // CheckHealth

		/// <summary>
		/// The command, data and obj are logged before the call. The DirectIOData result is then
		/// logged as the return value and passed back as the same object.
		/// </summary>
		public override  Microsoft.PointOfService.DirectIOData DirectIO(int command, int data, Object obj){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "DirectIO", new Object[]{command, data, obj});
				Microsoft.PointOfService.DirectIOData value = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction(callIndex, "DirectIO", true, value);
				return value;
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // DirectIO

		public override  void Open(){
			// Tracing is configured from three settings in this wrapper's own configuration. They
			// are read before the wrapped service is opened, so the Open call itself can already
			// be traced.
			string traceFileName = this.GetConfigurationProperty(
				"mivolix.trace.file");

			string size = this.GetConfigurationProperty(
				"mivolix.trace.max.size");

			string enableTrace = this.GetConfigurationProperty(
				"mivolix.tracing");

			int	maxFilesize = 0;
			bool enableTraceLogging = false;
			// All three settings must be present. If any is null, tracing is requested off with a
			// size of 0, whatever the other two contain.
			if( traceFileName!=null && size!=null &&  enableTrace!=null ){
				try{
					// The size setting is treated as kilobytes and converted to bytes here: "512"
					// gives 524288. int.Parse rejects text such as "1.5" or "abc" by throwing.
					maxFilesize = int.Parse(size)*1024;
					// bool.Parse accepts "true" or "false" in any letter case. Text such as "yes"
					// or "1" throws.
					enableTraceLogging = bool.Parse(enableTrace);
				}
				catch{
					// A parse failure only switches tracing off. If the size parsed and the flag
					// did not, maxFilesize keeps the computed value: size "512" with flag "yes"
					// gives 524288 and false. If the size failed, the flag is never parsed and
					// maxFilesize stays 0.
					enableTraceLogging = false;
				}
			}
			// OPEN時にDevice情報をセットする
			string strLogicalName = null;
			// The logical name comes from configuration rather than from the wrapped service, so
			// it is known before the wrapped Open runs.
			strLogicalName = this.GetConfigurationProperty(
				"LogicalName");
			// Device details are handed over before StartTrace, so they are already set when the
			// trace starts for this Open.
			m_objHelper.InitializeDeviceInformation(
				m_strDeviceCategory,m_strDeviceName, strLogicalName);
			m_objHelper.StartTrace(enableTraceLogging, traceFileName, maxFilesize);

			// The index is taken only after StartTrace, because GetCallIndex asks the helper
			// whether it is in trace mode. The Open record is numbered under whatever mode
			// StartTrace leaves.
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "Open", null);
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(callIndex, "Open", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				// A failed Open logs the exception first and then ends the trace. A retried Open
				// goes through the configuration reads and StartTrace again.
				m_objHelper.EndTrace();
				throw e;
			}
		} // Open

		public override  void Release(){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "Release", null);
				m_objInnerService.Release();
				m_objHelper.ReturnFunction(callIndex, "Release", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // Release

		public override bool CapStatisticsReporting{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapStatisticsReporting");
					bool value = m_objInnerService.CapStatisticsReporting;
					m_objHelper.ReturnFunction(callIndex, "CapStatisticsReporting", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapStatisticsReporting

		public override bool CapUpdateStatistics{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "CapUpdateStatistics");
					bool value = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(callIndex, "CapUpdateStatistics", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // CapUpdateStatistics

		/// <summary>
		/// The name array is wrapped as a single element, not spread out, so CallMethod receives
		/// the array itself as one argument.
		/// </summary>
		public override  void ResetStatistics(string[] statistics){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "ResetStatistics", new Object[]{statistics});
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(callIndex, "ResetStatistics", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // ResetStatistics

		public override  void ResetStatistics(Microsoft.PointOfService.StatisticCategories statistics){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "ResetStatistics", new Object[]{statistics});
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(callIndex, "ResetStatistics", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // ResetStatistics

		public override  void ResetStatistics(){
			long callIndex = GetCallIndex();
			try{
				// This overload has no arguments, so null stands for the argument list, as in the
				// other parameterless methods.
				m_objHelper.CallMethod(callIndex, "ResetStatistics", null);
				m_objInnerService.ResetStatistics();
				m_objHelper.ReturnFunction(callIndex, "ResetStatistics", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // ResetStatistics

		/// <summary>
		/// The statistics text returned by the wrapped service is logged in full as the return
		/// value before being returned unchanged.
		/// </summary>
		public override  string RetrieveStatistics(string[] statistics){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "RetrieveStatistics", new Object[]{statistics});
				string value=m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(callIndex, "RetrieveStatistics", true,value);
				return value;
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // RetrieveStatistics

		public override  string RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statistics){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "RetrieveStatistics", new Object[]{statistics});
				string value = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(callIndex, "RetrieveStatistics", true,value);
				return value;
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // RetrieveStatistics

		public override  string RetrieveStatistics(){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "RetrieveStatistics", null);
				string value = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(callIndex, "RetrieveStatistics", true,value);
				return value;
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // RetrieveStatistics

		public override  void UpdateStatistics(Microsoft.PointOfService.StatisticCategories statistics,object value){
			long callIndex = GetCallIndex();
			try{
				// The category and its new value are logged as a two-element array, in parameter
				// order, before the wrapped update is attempted.
				m_objHelper.CallMethod(callIndex, "UpdateStatistics", new Object[]{statistics,value});
				m_objInnerService.UpdateStatistics(statistics,value);
				m_objHelper.ReturnFunction(callIndex, "UpdateStatistics", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // UpdateStatistics

		public override  void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics){
			long callIndex = GetCallIndex();
			try{
				// The Statistic array is wrapped as one element, so the helper sees a single
				// argument holding the whole array.
				m_objHelper.CallMethod(callIndex, "UpdateStatistics", new Object[]{statistics});
				m_objInnerService.UpdateStatistics(statistics);
				m_objHelper.ReturnFunction(callIndex, "UpdateStatistics", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // UpdateStatistics

		/// <summary>
		/// The name and the value are logged together, before the update; a name the wrapped
		/// service rejects still leaves its request record.
		/// </summary>
		public override  void UpdateStatistic(string name,object value){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "UpdateStatistic", new Object[]{name,value});
				m_objInnerService.UpdateStatistic(name,value);
				m_objHelper.ReturnFunction(callIndex, "UpdateStatistic", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // UpdateStatistic

		public override string DeviceDescription{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "DeviceDescription");
					string value = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(callIndex, "DeviceDescription", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // DeviceDescription

		/// <summary>
		/// This is read from the wrapped service each time, unlike m_strDeviceName, which is only
		/// handed to the helper in Open.
		/// </summary>
		public override string DeviceName{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "DeviceName");
					string value = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(callIndex, "DeviceName", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // DeviceName

		public override string ServiceObjectDescription{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "ServiceObjectDescription");
					string value = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(callIndex, "ServiceObjectDescription", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // ServiceObjectDescription

		/// <summary>
		/// The Version object is logged and returned as the same reference.
		/// </summary>
		public override System.Version ServiceObjectVersion{
			get{
				long callIndex = GetCallIndex();
				try{
					m_objHelper.CallGetProperty(callIndex, "ServiceObjectVersion");
					System.Version value = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(callIndex, "ServiceObjectVersion", true, value);
					return value;
				}
				catch(Exception e){
					m_objHelper.ThrowException(callIndex, e);
					throw e;
				}
			}
		} // ServiceObjectVersion

		/// <summary>
		/// The single statistic name is logged, and the text the wrapped service returns is logged
		/// as the result.
		/// </summary>
		public override  string RetrieveStatistic(string statistic){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.CallMethod(callIndex, "RetrieveStatistic", new Object[]{statistic});
				string value =m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(callIndex, "RetrieveStatistic", true,value);
				return value;
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // RetrieveStatistic

		public override  void ResetStatistic(string statistic){
			long callIndex = GetCallIndex();

			try{
				m_objHelper.CallMethod(callIndex, "ResetStatistic", new Object[]{statistic});
				m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction(callIndex, "ResetStatistic", false, null);
			}
			catch(Exception e){
				m_objHelper.ThrowException(callIndex, e);
				throw e;
			}
		} // ResetStatistic



		/// <summary>
		/// Subscribers are held in TraceDataEvent. Only the first subscriber hooks the forwarder
		/// onto the wrapped service, and removing the last one unhooks it, so repeated
		/// subscriptions do not stack forwarders. Both accessors dereference m_objInnerService, so
		/// the wrapped service must be in place before anyone subscribes.
		/// </summary>
		public override event Microsoft.PointOfService.DataEventHandler DataEvent{
			add {
				// The null test must come before the subscriber is added, because afterwards the
				// event is no longer null and the forwarder would never be hooked.
				if (TraceDataEvent == null) {
					m_objInnerService.DataEvent += new Microsoft.PointOfService.DataEventHandler (m_objInnerService_DataEvent);
				}
				TraceDataEvent += value;
			}
			remove{
				// The handler is removed first and emptiness is checked afterwards. Removing a
				// handler that was never added leaves the list as it was.
				TraceDataEvent -= value;
				if (TraceDataEvent == null) {
					// A new delegate for the same method and target compares equal to the one
					// added earlier, so this removes the forwarder hooked in add.
					m_objInnerService.DataEvent -= new Microsoft.PointOfService.DataEventHandler(m_objInnerService_DataEvent);
				}
			}
		}
		private event Microsoft.PointOfService.DataEventHandler TraceDataEvent=null;
		/// <summary>
		/// This runs when the wrapped service raises DataEvent. It logs the event, passes it on
		/// with the wrapped service's own sender and the same arguments object, and logs
		/// completion. An exception from a subscriber is logged and rethrown into the wrapped
		/// service's raising code, and the end record is then skipped.
		/// </summary>
		private void m_objInnerService_DataEvent(
			object sender , Microsoft.PointOfService.DataEventArgs e){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.FireEvent(callIndex, "DataEvent", e);
				// If no subscriber remains, the event is still logged with start and end records
				// but is not passed on.
				if(TraceDataEvent != null) {
					TraceDataEvent(sender, e);
				}
				// EndEvent gets the same arguments object after the subscribers ran, so any change
				// they made to it is visible to the end record.
				m_objHelper.EndEvent(callIndex, "DataEvent", e);
			} catch(Exception ex){
				m_objHelper.ThrowException(callIndex, ex);
				throw ex;
			}
		} // DataEvent

		/// <summary>
		/// This follows the DataEvent pattern. The error arguments object reaches the subscribers
		/// and then EndEvent, so a response a subscriber sets on it is seen by the end record and
		/// by the wrapped service that raised the event.
		/// </summary>
		public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent{
			add{
				if (TraceErrorEvent == null) {
					m_objInnerService.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler (m_objInnerService_ErrorEvent);
				}
				TraceErrorEvent += value;
			}
			remove{
				TraceErrorEvent -= value;
				if (TraceErrorEvent == null) {
					m_objInnerService.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				}
			}
		}
		private event Microsoft.PointOfService.DeviceErrorEventHandler TraceErrorEvent=null;
		/// <summary>
		/// Each error event takes its own call index. It is not tied to the index of the method
		/// whose failure may have caused it.
		/// </summary>
		private void m_objInnerService_ErrorEvent(
			object sender , Microsoft.PointOfService.DeviceErrorEventArgs e){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.FireEvent(callIndex, "ErrorEvent", e);
				if(TraceErrorEvent != null) {
					TraceErrorEvent(sender, e);
				}
				m_objHelper.EndEvent(callIndex, "ErrorEvent", e);
			} catch(Exception ex){
				m_objHelper.ThrowException(callIndex, ex);
				throw ex;
			}
		} // ErrorEvent

		/// <summary>
		/// This follows the same pattern. The DirectIO arguments are shared by reference, so data
		/// or an object a subscriber places on them travels back to the wrapped service and into
		/// the end record.
		/// </summary>
		public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent{
			add{
				if (TraceDirectIOEvent == null) {
					m_objInnerService.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler (m_objInnerService_DirectIOEvent);
				}
				TraceDirectIOEvent += value;
			}
			remove{
				TraceDirectIOEvent -= value;
				if (TraceDirectIOEvent == null) {
					m_objInnerService.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}
		private event Microsoft.PointOfService.DirectIOEventHandler TraceDirectIOEvent=null;
		private void m_objInnerService_DirectIOEvent(
			object sender , Microsoft.PointOfService.DirectIOEventArgs e){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.FireEvent(callIndex, "DirectIOEvent", e);
				if(TraceDirectIOEvent != null) {
					TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent(callIndex, "DirectIOEvent", e);
			} catch(Exception ex){
				m_objHelper.ThrowException(callIndex, ex);
				throw ex;
			}
		} // DirectIOEvent

		/// <summary>
		/// This follows the same pattern. Status updates may arrive often, and each one uses up a
		/// call index and writes start and end records while tracing is on.
		/// </summary>
		public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent{
			add{
				if (TraceStatusUpdateEvent == null) {
					m_objInnerService.StatusUpdateEvent += new Microsoft.PointOfService.StatusUpdateEventHandler (m_objInnerService_StatusUpdateEvent);
				}
				TraceStatusUpdateEvent += value;
			}
			remove{
				TraceStatusUpdateEvent -= value;
				if (TraceStatusUpdateEvent == null) {
					m_objInnerService.StatusUpdateEvent -= new Microsoft.PointOfService.StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
		}
		private event Microsoft.PointOfService.StatusUpdateEventHandler TraceStatusUpdateEvent=null;
		/// <summary>
		/// Status values are forwarded unchanged with the wrapped service as sender. The wrapper
		/// neither filters nor reorders them.
		/// </summary>
		private void m_objInnerService_StatusUpdateEvent(
			object sender , Microsoft.PointOfService.StatusUpdateEventArgs e){
			long callIndex = GetCallIndex();
			try{
				m_objHelper.FireEvent(callIndex, "StatusUpdateEvent", e);
				if(TraceStatusUpdateEvent != null) {
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(callIndex, "StatusUpdateEvent", e);
			} catch(Exception ex){
				m_objHelper.ThrowException(callIndex, ex);
				throw ex;
			}
		} // StatusUpdateEvent

	} // CommonCheckScannerTraceService

} // jp.co.mivolix.upos.trace.core.v1_12_0001.check
