/*
 * Formats one-line trace records for calls, property accesses, events and exceptions that pass
 * through a point-of-service device service, and also loads that service's implementation by
 * reflection. StartTrace obtains a TraceService shared per file name. Every record method returns
 * at once while that reference is null, so nothing is formatted unless tracing was turned on. Each
 * record starts with a timestamp and the logical name and category stored by
 * InitializeDeviceInformation, so that call should come before tracing starts. Argument and return
 * values go through CreateObjectString and event arguments through CreateEventString, and
 * subclasses can override both. EndTrace releases the shared writer and turns recording off again.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;

using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace {
	public class CommonTraceServiceHelper {
		protected PosCommon m_objService;

		/// <summary>
		/// Shared trace writer from TraceService.CreateTraceService; while it is null, tracing is
		/// off and every record method returns without doing any work.
		/// </summary>
		protected TraceService m_objTrace;

		/// <summary>
		/// The category and m_strLogicalName form the prefix of every record built by
		/// CreateGeneralInformation; until InitializeDeviceInformation sets them, they format as
		/// empty text, giving "():".
		/// </summary>
		protected string m_strDeviceCategory;

		protected string m_strDeviceName;

		protected string m_strLogicalName;

		/// <summary>
		/// Settings from the last StartTrace call; the size is the byte limit passed on to
		/// TraceService, which rotates the file once that limit is exceeded.
		/// </summary>
		protected string m_strTraceFile;
		protected int    m_iMaxFileSize;

		protected bool m_bTraceEnable;

		public CommonTraceServiceHelper() {
		}

		/// <summary>
		/// Uses the default assembly name; the two-argument overload shows how the file path is
		/// resolved.
		/// </summary>
		public virtual object CreateServiceInstance(string strClassName) {
			return this.CreateServiceInstance("Mivolix.opos.tm.service", strClassName);
		}

		public virtual object CreateServiceInstance(string strAssemblyName, string strClassName) {

			// The target assembly is searched in the parent of the directory that holds this trace
			// assembly, e.g. with this assembly in <dir>\sub the target is looked for in <dir>.
			FileInfo client = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string strPath = client.Directory.Parent.FullName;

			string path = null;
			path = Path.Combine(strPath, strAssemblyName);
			// Appends .dll unless the name already ends in it, compared case-insensitively;
			// "Mivolix.opos.tm.service.P20" has the extension ".P20", so it becomes
			// "Mivolix.opos.tm.service.P20.dll".
			if (".DLL".CompareTo(Path.GetExtension(path).ToUpper()) != 0) {
				path += ".dll";
			}
			// LoadFrom throws if the file is missing; CreateInstance calls the default constructor
			// and returns null when the assembly has no type with that full name.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(path);

			return assembly.CreateInstance(strClassName);
		}

		public virtual void InitializeDeviceInformation(string strDeviceCategory, string strDeviceName, string strLogicalName) {
			this.m_strDeviceCategory = strDeviceCategory;
			this.m_strDeviceName     = strDeviceName;
			this.m_strLogicalName    = strLogicalName;
		}

		/// <summary>
		/// The settings are stored even when tracing is off. When it is on, the TraceService for
		/// this file name is shared and reference-counted, so each enabled StartTrace needs exactly
		/// one matching EndTrace.
		/// </summary>
		public virtual void StartTrace(bool bTraceEnable, string strFileName, int iMaxFileSize) {
			this.m_bTraceEnable  = bTraceEnable;
			this.m_strTraceFile  = strFileName;
			this.m_iMaxFileSize  = iMaxFileSize;

			if (!this.m_bTraceEnable) {
				return;
			}

			this.m_objTrace = TraceService.CreateTraceService(this.m_strTraceFile, this.m_iMaxFileSize);
		}

		/// <summary>
		/// Releases this helper's reference and clears the field, so later record calls do nothing
		/// and a second EndTrace has no effect.
		/// </summary>
		public virtual void EndTrace() {
			if (this.m_objTrace != null) {
				this.m_objTrace.EndTrace();
				this.m_objTrace = null;
			}
		}

		public virtual bool IsTraceMode() {
			return this.m_objTrace != null;
		}

		public virtual void CallMethod(long lIndex, string strMethodName) {
			// An empty argument array prints empty parentheses after the method name.
			this.CallMethod(lIndex, strMethodName, new object[0]);

		}

		/// <summary>
		/// Line shape is the prefix, "CallMethod[index] - name", then the arguments joined by
		/// commas in parentheses; index 3, "Open" and the arguments "abc" and 5 give
		/// "...:CallMethod[3] - Open( "abc",5 )". A null array also prints empty parentheses.
		/// </summary>
		public virtual void CallMethod(long lIndex, string strMethodName, params object[] aobjParams) {
			if (this.m_objTrace == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();

			string strParams = "";
			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("CallMethod[{0}] - {1}", lIndex, strMethodName);
			if (aobjParams != null) {
				string[] astrParams = new string[aobjParams.Length];
				for (int i=0; i<aobjParams.Length; i++) {
					astrParams[i] = this.CreateObjectString(aobjParams[i]);
				}
				strParams = string.Join(",", astrParams);
			}

			sb.AppendFormat("( {0} )", strParams);
			this.m_objTrace.WriteTraceFile(sb.ToString());
		}

		/// <summary>
		/// Same layout as CallMethod, but under the tag "CallEnd".
		/// </summary>
		public virtual void CallEndMethod(long lIndex, string strMethodName, params object[] aobjParams) {
			if (this.m_objTrace == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();

			string strParams = "";
			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("CallEnd[{0}] - {1}", lIndex, strMethodName);
			if (aobjParams != null) {
				string[] astrParams = new string[aobjParams.Length];
				for (int i=0; i<aobjParams.Length; i++) {
					astrParams[i] = this.CreateObjectString(aobjParams[i]);
				}
				strParams = string.Join(",", astrParams);
			}

			sb.AppendFormat("( {0} )", strParams);
			this.m_objTrace.WriteTraceFile(sb.ToString());
		}

		/// <summary>
		/// Records only the property name; the value that was read is not logged.
		/// </summary>
		public virtual void CallGetProperty(long lIndex, string strPropertyName) {

			if (this.m_objTrace == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();

			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("GetProperty[{0}] - {1}", lIndex, strPropertyName);

			this.m_objTrace.WriteTraceFile(sb.ToString());
		}

		/// <summary>
		/// The value follows the name after one space and is formatted by CreateObjectString; index
		/// 2, DeviceEnabled and true give "SetProperty[2] - DeviceEnabled True".
		/// </summary>
		public virtual void CallSetProperty(long lIndex, string strPropertyName, object objSetValue) {

			if (this.m_objTrace == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();

			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("SetProperty[{0}] - {1} ", lIndex, strPropertyName);
			sb.Append(this.CreateObjectString(objSetValue));

			this.m_objTrace.WriteTraceFile(sb.ToString());
		}

		public virtual void ReturnFunction(long lIndex, string strFunctionName) {
			this.ReturnFunction(lIndex, strFunctionName, false, null);
		}

		/// <summary>
		/// Uses the same "CallEnd" tag as CallEndMethod. " Return: value" is appended only when
		/// bReturnValue is true, so a null result can still appear as "null".
		/// </summary>
		public virtual void ReturnFunction(long lIndex, string strFunctionName, bool bReturnValue, object objReturnValue) {

			if (this.m_objTrace == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();

			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("CallEnd[{0}] - {1}", lIndex, strFunctionName);
			if (bReturnValue) {
				sb.AppendFormat(" Return: {0}", this.CreateObjectString(objReturnValue));
			}

			this.m_objTrace.WriteTraceFile(sb.ToString());

		}

		/// <summary>
		/// The detail from CreateEventString follows the event name with no separator, e.g.
		/// "FireEvent[7] - StatusUpdate(Status = 1)".
		/// </summary>
		public virtual void FireEvent(long lIndex, string strEventName, EventArgs objEvent) {
			if (this.m_objTrace == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();

			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("FireEvent[{0}] - {1}", lIndex, strEventName);
			sb.Append(this.CreateEventString(objEvent));

			this.m_objTrace.WriteTraceFile(sb.ToString());

		}

		public virtual void EndEvent(long lIndex, string strEventName, EventArgs objEvent) {
			if (this.m_objTrace == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();

			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("EndEvent[{0}] - {1}", lIndex, strEventName);
			// Details are optional here; a null argument ends the line right after the event name.
			if (objEvent != null) {
				sb.Append(this.CreateEventString(objEvent));
			}

			this.m_objTrace.WriteTraceFile(sb.ToString());
		}

		/// <summary>
		/// Writes one multi-line record: a header with the outermost message, then, outermost
		/// first, each exception in the InnerException chain with its type, its error codes if it
		/// is a PosControlException, its message, target method and stack trace, with a separator
		/// line between levels.
		/// </summary>
		public virtual void ThrowException(long lIndex, Exception ex) {
			if (this.m_objTrace == null) {
				return;
			}

			StringBuilder sb = new StringBuilder();

			sb.Append(this.CreateGeneralInformation());
			sb.AppendFormat("Error[{0}] - {1}\r\n", lIndex, ex.Message);
			Exception exception = ex;
			do {
				sb.AppendFormat("{0}\r\n", exception.GetType().FullName);
				if (exception is PosControlException) {
					PosControlException pe = (PosControlException)exception;
					// The error code is printed both as its enum name and as its integer value.
					sb.AppendFormat("  ErrorCode : {0} ({1})\r\n  ErrorCodeExtended : {2}\r\n", pe.ErrorCode, (int)pe.ErrorCode, pe.ErrorCodeExtended);
				}
				sb.AppendFormat("  Message : {0}\r\n", exception.Message);
				sb.AppendFormat("  Target : {0}\r\n", exception.TargetSite);

				sb.Append("## StackTrace ##\r\n");
				sb.Append(exception.StackTrace);
				sb.Append("\r\n");

				exception = exception.InnerException;
				if (exception != null) {
					sb.Append("---------InnerException-----------\r\n");
				}
			}while (exception != null);

			this.m_objTrace.WriteTraceFile(sb.ToString());
		}


		/// <summary>
		/// Prefix format is the current-culture short date and long time, a dot, the milliseconds
		/// padded to three digits (5 ms gives ".005"), " | ", then "logical(category):".
		/// </summary>
		protected virtual string CreateGeneralInformation() {
			StringBuilder sb = new StringBuilder();
			DateTime current = DateTime.Now;

			sb.AppendFormat("{0} {1}.{2:000} | ", current.ToShortDateString(), current.ToLongTimeString(), current.Millisecond);
			sb.AppendFormat("{0}({1}):", this.m_strLogicalName, this.m_strDeviceCategory);

			return sb.ToString();
		}

		/// <summary>
		/// Turns one value into trace text, recursing into array elements and into the Value or
		/// Object members of Statistic and DirectIOData. Strings are quoted, enums print their name
		/// and null prints null.
		/// </summary>
		protected virtual string CreateObjectString(object objTarget) {
			string strReturn = null;

			if (objTarget == null) {
				return "null";
			}
			else if (objTarget is string) {
				strReturn = string.Format("\"{0}\"", objTarget.ToString());
			}
			else if (objTarget is System.Enum) {
				strReturn = string.Format("{0}", objTarget.ToString());
			}
			else if (objTarget is byte[]) {
				byte[] byData = (byte[])objTarget;
				string[] aStrings = new string[byData.Length];
				for (int i = 0; i < byData.Length; i++) {
					aStrings[i] = string.Format("0x{0}", byData[i].ToString("X2"));
				}
				strReturn = string.Format("[{0}]", string.Join(",", aStrings));
			}
			else if (objTarget is System.Array) {
				System.Array aryTarget = (System.Array) objTarget;
				// One-dimensional arrays recurse per element, so {"a", null} gives ["a",null];
				// arrays of higher rank fall back to ToString, which prints only the type name.
				if (aryTarget.Rank == 1) {
					string[] aStrings = new string[aryTarget.Length];
					for (int i=0; i< aryTarget.Length; i++) {
						aStrings[i] = this.CreateObjectString(aryTarget.GetValue(i));
					}
					strReturn = string.Format("[{0}]", string.Join(",", aStrings));
				}
				else {
					strReturn = objTarget.ToString();
				}
			}
			else if (objTarget is System.Drawing.Bitmap) {
				System.Drawing.Bitmap bmp = (System.Drawing.Bitmap) objTarget;
				System.Drawing.Imaging.ImageFormat rawFormat = bmp.RawFormat;
				// Only the type, width and height are logged, not the pixel data.
				strReturn = string.Format("{0}(Width={1},Height={2})", objTarget.ToString(), bmp.Width, bmp.Height);
			}

			else if (objTarget is Statistic) {
				Statistic stat = (Statistic)objTarget;
				strReturn = string.Format("{0}(Name={1}, Value={2})", objTarget.ToString(), stat.Name, this.CreateObjectString(stat.Value));
			}
			else if (objTarget is DirectIOData) {
				DirectIOData di = (DirectIOData)objTarget;
				strReturn = string.Format("{0}(Data={1}, Object={2})", objTarget.ToString(), di.Data, this.CreateObjectString(di.Object));
			}
			else {
				Type type = objTarget.GetType();
				// Primitives such as int or bool print bare; other types are wrapped in their type
				// name, e.g. decimal 1.5 gives "System.Decimal(1.5)".
				if (type.IsPrimitive) {
					strReturn =  objTarget.ToString();
				}
				else {
					strReturn = string.Format("{0}({1})", type.ToString(), objTarget.ToString());
				}
			}

			return strReturn;
		}

		/// <summary>
		/// StatusUpdate and Data events both show only Status. DeviceError shows all four error
		/// fields, OutputComplete shows its id, and DirectIO shows Data plus the formatted Object.
		/// Any other event type uses ToString.
		/// </summary>
		protected virtual string CreateEventString(EventArgs objEvent) {
			string strReturn = null;
			if (objEvent is StatusUpdateEventArgs) {
				strReturn = string.Format("(Status = {0})", ((StatusUpdateEventArgs)objEvent).Status);

			}
			else if (objEvent is DataEventArgs) {
				strReturn = string.Format("(Status = {0})", ((DataEventArgs)objEvent).Status);

			}
			else if (objEvent is DeviceErrorEventArgs) {
				DeviceErrorEventArgs dev = (DeviceErrorEventArgs)objEvent;
				strReturn = string.Format("(ErrorCode = {0},ErrorCodeExtended = {1},ErrorLocus = {2},ErrorResponse = {3})",
					dev.ErrorCode, dev.ErrorCodeExtended, dev.ErrorLocus, dev.ErrorResponse);
			}
			else if (objEvent is OutputCompleteEventArgs) {
				strReturn = string.Format("(OutputId = {0})", ((OutputCompleteEventArgs)objEvent).OutputId);

			}
			else if (objEvent is DirectIOEventArgs) {
				DirectIOEventArgs di = (DirectIOEventArgs)objEvent;
				strReturn = string.Format("(Data = {0},Object = {1})", di.Data, this.CreateObjectString(di.Object));
			}
			else {
				strReturn = objEvent.ToString();
			}

			return strReturn;
		}

		/// <summary>
		/// Maps an image format to a short name by comparing it with the standard ImageFormat
		/// values; null or any other format gives "unknown format".
		/// </summary>
		protected virtual string CreateImageFormatString(System.Drawing.Imaging.ImageFormat objFormat) {
			string strReturn = "unknown format";
			if (objFormat == null) {
				return strReturn;
			}

			if (System.Drawing.Imaging.ImageFormat.Tiff.Equals(objFormat)) {
				strReturn = "Tiff";
			}
			else if (System.Drawing.Imaging.ImageFormat.Bmp.Equals(objFormat)) {
				strReturn = "Bmp";
			}
			else if (System.Drawing.Imaging.ImageFormat.Jpeg.Equals(objFormat)) {
				strReturn = "Jpeg";
			}
			else if (System.Drawing.Imaging.ImageFormat.Gif.Equals(objFormat)) {
				strReturn = "Gif";
			}
			else if (System.Drawing.Imaging.ImageFormat.Png.Equals(objFormat)) {
				strReturn = "Png";
			}
			else if (System.Drawing.Imaging.ImageFormat.Wmf.Equals(objFormat)) {
				strReturn = "Wmf";
			}

			return strReturn;

		}
	}
}
