/*
 * Wraps an inner PosPrinter and forwards each overridden property, method and event to it,
 * recording every call through a CommonTraceServiceHelper. Each property accessor and method draws
 * a call number from GetCallIndex, which is 0 unless the helper reports trace mode. It then logs
 * entry, calls m_objInnerService, logs the returned value or completion, and on any exception logs
 * it under the same number and rethrows it. Open reads the trace settings from the configuration,
 * gives the helper the device information and starts tracing before it forwards; Close ends
 * tracing after a successful inner Close. The call counter and its lock are static, so every
 * instance shares them. Events are relayed: the first subscriber hooks a private handler onto the
 * inner service, and that handler logs the event and raises it again for subscribers.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.pntr
{
	/// <summary>
	/// PosPrinter base class
	/// </summary>
	abstract public class CommonPosPrinterTraceService : PosPrinter
	{
		// Inner compornent
		protected PosPrinter m_objInnerService;
		// Help controls
		protected CommonTraceServiceHelper m_objHelper;

		// Device Information
		protected string m_strDeviceCategory;
		/// <summary>
		/// Passed with the category and the logical name to InitializeDeviceInformation in Open.
		/// This class never assigns it, so it reaches the helper as null unless something sets it
		/// before Open.
		/// </summary>
		protected string m_strDeviceName;

		// -------------------------------------------------------
		// Static data members
		// -------------------------------------------------------
		protected static long g_lCallIndex = 0;
		/// <summary>
		/// Guards g_lCallIndex on the line above. Both are static, so all instances of all classes
		/// derived from this one share one counter and one lock. Call numbers from several devices
		/// in one process therefore interleave in a single rising sequence.
		/// </summary>
		protected static object g_objCountLock = new object();

		// -------------------------------------------------------
		// Static members
		// -------------------------------------------------------
		/// <summary>
		/// スレッドセーフなコール番号のカウントアップし、返却する
		/// </summary>
		/// <returns>コール番号(カウントアップ後の値)</returns>
		protected static long GetCallIndexCount()
		{
			long lRet;
			// The increment and the read happen under the same lock, so two threads can never get
			// the same number. Without the lock, both could increment before either read, and both
			// would log the later value. Starting from 0, the first caller gets 1 and the second
			// gets 2.
			lock (g_objCountLock)
			{
				g_lCallIndex++;
				lRet = g_lCallIndex;
			}
			// lRet was copied inside the lock, so this call's own number is returned even if
			// another thread has already advanced the counter.
			return lRet;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CommonPosPrinterTraceService()
		{
			// The helper is created here so that every member can use m_objHelper from
			// construction on. The inner service is not assigned in this constructor and must be
			// set before any forwarded member runs. Otherwise the member access throws
			// NullReferenceException inside the try, and that exception is logged and rethrown
			// like any inner failure.
			this.m_objHelper = new CommonTraceServiceHelper();
			// Fixed category string, later handed to InitializeDeviceInformation in Open together
			// with m_strDeviceName and the configured logical name.
			this.m_strDeviceCategory = "PosPrinter";
		}
		/// <summary>
		/// Destructor
		/// </summary>
		~CommonPosPrinterTraceService()
		{
			// The finalizer only drops the two references. It neither calls EndTrace nor closes
			// the inner service, so Close is the only place in this class where a successful run
			// ends tracing.
			this.m_objInnerService = null;
			this.m_objHelper = null;
		}

		/// <summary>
		/// トレースOFF時はコール番号の算出を行わないように制御する
		/// </summary>
		/// <returns>コール番号</returns>
		protected long GetCallIndex()
		{
			long lRet = 0;
			// Trace mode is checked on every call, so the shared counter advances only for calls
			// made while tracing is on. With tracing off the number is 0 and the counter is left
			// untouched. Example: the counter stands at 41 and tracing is on, so this returns 42.
			// With tracing off it returns 0, and the next traced call still gets 42.
			if (this.m_objHelper.IsTraceMode())
			{
				lRet = GetCallIndexCount();
			}
			return lRet;
		}

		#region プロパティ
		/// <summary>
		/// Getter-only capability. It reads the inner value, converts it with ToString for the
		/// return record and returns the original bool. The flag passed to ReturnFunction is true
		/// because a value is reported; setters and void methods pass false with null instead.
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			get
			{
				// The number is taken before the try, so the catch can log a failure under the
				// same number as the entry record.
				long lCallIndex = GetCallIndex();
				// Entry is logged before the inner read, so even a failing read leaves an entry
				// record followed by an exception record.
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					// プロパティ取得
					bool objRet = m_objInnerService.CapCompareFirmwareVersion;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strRet);
					// The value is returned only after the return record is written, so an
					// exception from ReturnFunction also goes to the catch and nothing is
					// returned.
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					// The exception is logged with its call number, and then the same exception
					// object is thrown again. The caller sees the inner service's exception type
					// and message. Every forwarding member in the class ends its catch this way.
					throw e;
				}
			}
		}

		/// <summary>
		/// Same get sequence as CapCompareFirmwareVersion: entry record, inner read, the bool
		/// turned into text for the return record, then the untouched bool returned.
		/// </summary>
		public override bool CapConcurrentPageMode
		{
			get 
			{
				// Zero when tracing is off; the helper is still called with that 0, and what it
				// writes in that state is decided by the helper.
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentPageMode");
					// プロパティ取得
					bool objRet = m_objInnerService.CapConcurrentPageMode;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentPageMode", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Read-only forward. The literal passed to the helper is what the trace shows, so renaming
		/// the property means updating both string arguments by hand.
		/// </summary>
		public override bool CapRecPageMode
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecPageMode");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecPageMode;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecPageMode", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Same pattern again. A failure in the inner getter skips ReturnFunction, so the trace
		/// holds only the entry and the exception for that call number.
		/// </summary>
		public override bool CapSlpPageMode
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpPageMode");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpPageMode;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpPageMode", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Forwards the inner flag read-only and logs it as text. The result is handed back only
		/// after both trace records are written.
		/// </summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					// プロパティ取得
					bool objRet = m_objInnerService.CapUpdateFirmware;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Unlike its neighbours, this getter passes the Point itself to ReturnFunction rather than
		/// a ToString result. The helper receives the value boxed as an object, and its formatting
		/// decides how it appears in the trace.
		/// </summary>
		public override Point PageModeArea
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "PageModeArea");
					// プロパティ取得
					Point objRet = m_objInnerService.PageModeArea;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeArea", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// The enum is logged through its ToString text while the enum value itself is returned.
		/// The conversion runs inside the try, so any failure there is traced like an inner
		/// failure.
		/// </summary>
		public override PageModeDescriptors PageModeDescriptor
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "PageModeDescriptor");
					// プロパティ取得
					PageModeDescriptors objRet = m_objInnerService.PageModeDescriptor;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeDescriptor", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Read and write pair. The getter logs the int as text, and the setter logs the incoming
		/// value as text before assigning it to the inner service.
		/// </summary>
		public override int PageModeHorizontalPosition
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "PageModeHorizontalPosition");
					// プロパティ取得
					int objRet = m_objInnerService.PageModeHorizontalPosition;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeHorizontalPosition", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Entry is logged before the assignment, so a value the inner service rejects still
			// appears in the trace, followed by the exception. The return record, with false and
			// null, is written only if the assignment succeeds.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "PageModeHorizontalPosition", value.ToString());
					// プロパティ設定
					m_objInnerService.PageModeHorizontalPosition = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeHorizontalPosition", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Both accessors hand the Rectangle to the helper as a boxed value, not as ToString text
		/// as the int and enum page mode properties do.
		/// </summary>
		public override Rectangle PageModePrintArea
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "PageModePrintArea");
					// プロパティ取得
					Rectangle objRet = m_objInnerService.PageModePrintArea;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModePrintArea", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// The incoming Rectangle is logged as given, then assigned. If the inner setter
			// throws, the value is not assumed to be stored, and the caller gets the same
			// exception.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "PageModePrintArea", value);
					// プロパティ設定
					m_objInnerService.PageModePrintArea = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModePrintArea", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// The enum is logged as text on get. The getter returns the inner value unchanged.
		/// </summary>
		public override PageModePrintDirection PageModePrintDirection
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "PageModePrintDirection");
					// プロパティ取得
					PageModePrintDirection objRet = m_objInnerService.PageModePrintDirection;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModePrintDirection", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// The setter logs the requested direction as text, then assigns it. A rejected value
			// shows up as entry plus exception, with no return record.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "PageModePrintDirection", value.ToString());
					// プロパティ設定
					m_objInnerService.PageModePrintDirection = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModePrintDirection", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// The station enum is forwarded read and write. Both directions log it through ToString
		/// text rather than as a raw value.
		/// </summary>
		public override PrinterStation PageModeStation
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "PageModeStation");
					// プロパティ取得
					PrinterStation objRet = m_objInnerService.PageModeStation;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeStation", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// The requested station is logged before the inner assignment, so the trace shows what
			// was asked for even when the inner service refuses it.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "PageModeStation", value.ToString());
					// プロパティ設定
					m_objInnerService.PageModeStation = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeStation", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Vertical counterpart of PageModeHorizontalPosition, with the same text logging on get
		/// and set.
		/// </summary>
		public override int PageModeVerticalPosition
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "PageModeVerticalPosition");
					// プロパティ取得
					int objRet = m_objInnerService.PageModeVerticalPosition;
					// トレース情報編集(プロパティ戻り値)
					string strRet = objRet.ToString();
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeVerticalPosition", true, strRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Logs the new position as text, assigns it, then writes a return record that carries
			// no value.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "PageModeVerticalPosition", value.ToString());
					// プロパティ設定
					m_objInnerService.PageModeVerticalPosition = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "PageModeVerticalPosition", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		#endregion

		#region メソッド
		/// <summary>
		/// The methods in this region finish with CallEndMethod rather than ReturnFunction. A
		/// method without arguments passes null as the argument array to both CallMethod and
		/// CallEndMethod.
		/// </summary>
		public override void ClearPrintArea()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// トレース情報編集(メソッド呼び出し)
				m_objHelper.CallMethod(lCallIndex, "ClearPrintArea", null);
				// メソッド呼び出し
				m_objInnerService.ClearPrintArea();
				// トレース情報編集(メソッド復帰)
				m_objHelper.CallEndMethod(lCallIndex, "ClearPrintArea", null);
			}
			catch (Exception e)
			{
				// トレース情報編集(エラー)
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// The end record carries an array of the file name followed by the result, so the outcome
		/// is logged next to its input. objRet is declared before the try but is assigned and
		/// returned only inside it.
		/// </summary>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			CompareFirmwareResult objRet;
			try
			{
				// トレース情報編集(メソッド呼び出し)
				m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", new object[] { firmwareFileName });
				// メソッド呼び出し
				objRet = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// トレース情報編集(メソッド復帰)
				m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", new object[] { firmwareFileName, objRet });
				return objRet;
			}
			catch (Exception e)
			{
				// トレース情報編集(エラー)
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// control is logged by its ToString text both before and after the inner call. The
		/// argument array is rebuilt for the end record rather than shared.
		/// </summary>
		public override void PageModePrint(PageModePrintControl control)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// トレース情報編集(メソッド呼び出し)
				m_objHelper.CallMethod(lCallIndex, "PageModePrint", new object[] { control.ToString() });
				// メソッド呼び出し
				m_objInnerService.PageModePrint(control);
				// トレース情報編集(メソッド復帰)
				m_objHelper.CallEndMethod(lCallIndex, "PageModePrint", new object[] { control.ToString() });
			}
			catch (Exception e)
			{
				// トレース情報編集(エラー)
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// Nothing is returned, so the end record repeats only the file name. A failing update is
		/// logged and rethrown, and no end record is written.
		/// </summary>
		public override void UpdateFirmware(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// トレース情報編集(メソッド呼び出し)
				m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", new object[] { firmwareFileName });
				// メソッド呼び出し
				m_objInnerService.UpdateFirmware(firmwareFileName);
				// トレース情報編集(メソッド復帰)
				m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", new object[] { firmwareFileName });
			}
			catch (Exception e)
			{
				// トレース情報編集(エラー)
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}
		#endregion
		// ============================================================
		// Capability properties
		// ============================================================
		#region CapCharacterSet
		/// <summary>
		/// CapCharacterSet
		/// </summary>
		public override CharacterSetCapability CapCharacterSet
		{
			// From here on the getters pass the raw value to ReturnFunction instead of a ToString
			// result, so the helper receives the bool or enum boxed as an object.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapCharacterSet");
					// プロパティ取得
					CharacterSetCapability objRet = m_objInnerService.CapCharacterSet;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapCharacterSet", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapConcurrentJrnRec
		/// <summary>
		/// CapConcurrentJrnRec
		/// </summary>
		public override bool CapConcurrentJrnRec
		{
			// Forwards the inner flag read-only. The string given to the helper must match the
			// property name by hand, because nothing here derives it.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentJrnRec");
					// プロパティ取得
					bool objRet = m_objInnerService.CapConcurrentJrnRec;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentJrnRec", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapConcurrentJrnSlp
		/// <summary>
		/// CapConcurrentJrnSlp
		/// </summary>
		public override bool CapConcurrentJrnSlp
		{
			// The value is read inside the try, so an inner exception skips ReturnFunction and
			// leaves only the entry and exception records.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentJrnSlp");
					// プロパティ取得
					bool objRet = m_objInnerService.CapConcurrentJrnSlp;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentJrnSlp", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapConcurrentRecSlp
		/// <summary>
		/// CapConcurrentRecSlp
		/// </summary>
		public override bool CapConcurrentRecSlp
		{
			// Reported as a boxed bool under the same call number as its entry record, which lets
			// the two records be paired when several threads trace at once.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentRecSlp");
					// プロパティ取得
					bool objRet = m_objInnerService.CapConcurrentRecSlp;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentRecSlp", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapCoverSensor
		/// <summary>
		/// CapCoverSensor
		/// </summary>
		public override bool CapCoverSensor
		{
			// Only a getter is overridden here. The inner value is returned exactly as read.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapCoverSensor");
					// プロパティ取得
					bool objRet = m_objInnerService.CapCoverSensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapCoverSensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapMapCharacterSet
		/// <summary>
		/// CapMapCharacterSet
		/// </summary>
		public override bool CapMapCharacterSet
		{
			// Capability flag forwarded with entry and return records. A trace-side failure is
			// treated the same as an inner failure and rethrown.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapMapCharacterSet");
					// プロパティ取得
					bool objRet = m_objInnerService.CapMapCharacterSet;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapMapCharacterSet", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapTransaction
		/// <summary>
		/// CapTransaction
		/// </summary>
		public override bool CapTransaction
		{
			// Read-only forward with the same entry, return and exception handling as the other
			// capability getters.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapTransaction");
					// プロパティ取得
					bool objRet = m_objInnerService.CapTransaction;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapTransaction", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnPresent
		/// <summary>
		/// CapJrnPresent
		/// </summary>
		public override bool CapJrnPresent
		{
			// The journal-present flag comes straight from the inner service and is logged as a
			// boxed bool before it is returned.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnPresent");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnPresent;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnPresent", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrn2Color
		/// <summary>
		/// CapJrn2Color
		/// </summary>
		public override bool CapJrn2Color
		{
			// Forwarded unchanged. The call number is shared by the entry, return and possible
			// exception records of this one read.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrn2Color");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrn2Color;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrn2Color", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnBold
		/// <summary>
		/// CapJrnBold
		/// </summary>
		public override bool CapJrnBold
		{
			// Read-only forward of the inner flag, with the property name passed twice as a
			// literal.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnBold");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnBold;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnBold", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnDHigh
		/// <summary>
		/// CapJrnDHigh
		/// </summary>
		public override bool CapJrnDHigh
		{
			// Same get sequence. The bool is returned only after ReturnFunction completes.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnDHigh");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnDHigh;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnDHigh", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnDWide
		/// <summary>
		/// CapJrnDWide
		/// </summary>
		public override bool CapJrnDWide
		{
			// Forwards the inner flag. With tracing off the helper is still called, with number 0.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnDWide");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnDWide;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnDWide", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnDWideDHigh
		/// <summary>
		/// CapJrnDWideDHigh
		/// </summary>
		public override bool CapJrnDWideDHigh
		{
			// Read-only capability forward, traced on entry and on return with the raw bool.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnDWideDHigh");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnDWideDHigh;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnDWideDHigh", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnEmptySensor
		/// <summary>
		/// CapJrnEmptySensor
		/// </summary>
		public override bool CapJrnEmptySensor
		{
			// Forwards the inner flag. An exception thrown by the inner getter reaches the caller
			// after being logged.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnEmptySensor");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnEmptySensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnEmptySensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnItalic
		/// <summary>
		/// CapJrnItalic
		/// </summary>
		public override bool CapJrnItalic
		{
			// Same pattern. No setter is overridden, so this wrapper only ever reads the value.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnItalic");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnItalic;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnItalic", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnNearEndSensor
		/// <summary>
		/// CapJrnNearEndSensor
		/// </summary>
		public override bool CapJrnNearEndSensor
		{
			// The inner flag is read once, logged and returned; repeated reads each take a new
			// call number while tracing is on.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnNearEndSensor");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnNearEndSensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnNearEndSensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnUnderline
		/// <summary>
		/// CapJrnUnderline
		/// </summary>
		public override bool CapJrnUnderline
		{
			// Read-only forward of the journal underline flag, with the value boxed for the return
			// record.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnUnderline");
					// プロパティ取得
					bool objRet = m_objInnerService.CapJrnUnderline;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnUnderline", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnCartridgeSensor
		/// <summary>
		/// CapJrnCartridgeSensor
		/// </summary>
		public override PrinterCartridgeSensors CapJrnCartridgeSensor
		{
			// Returns the inner enum unchanged. The boxed enum, not its text, goes to
			// ReturnFunction.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnCartridgeSensor");
					// プロパティ取得
					PrinterCartridgeSensors objRet = m_objInnerService.CapJrnCartridgeSensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnCartridgeSensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapJrnColor
		/// <summary>
		/// CapJrnColor
		/// </summary>
		public override PrinterColors CapJrnColor
		{
			// Color capability enum forwarded read-only and logged as a boxed value.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapJrnColor");
					// プロパティ取得
					PrinterColors objRet = m_objInnerService.CapJrnColor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapJrnColor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecPresent
		/// <summary>
		/// CapRecPresent
		/// </summary>
		public override bool CapRecPresent
		{
			// Forwards the flag. Entry and return records bracket the single inner read.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecPresent");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecPresent;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecPresent", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRec2Color
		/// <summary>
		/// CapRec2Color
		/// </summary>
		public override bool CapRec2Color
		{
			// Read-only forward, with the usual log-and-rethrow on failure.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRec2Color");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRec2Color;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRec2Color", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecBarCode
		/// <summary>
		/// CapRecBarCode
		/// </summary>
		public override bool CapRecBarCode
		{
			// Forwards the inner flag. The literal name used in both helper calls must stay in
			// step with the property.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecBarCode");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecBarCode;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecBarCode", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecBitmap
		/// <summary>
		/// CapRecBitmap
		/// </summary>
		public override bool CapRecBitmap
		{
			// Same get sequence. The result reaches the caller only after the return record is
			// written.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecBitmap");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecBitmap;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecBitmap", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecBold
		/// <summary>
		/// CapRecBold
		/// </summary>
		public override bool CapRecBold
		{
			// Read-only forward of the inner flag, logged as a boxed bool.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecBold");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecBold;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecBold", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecDHigh
		/// <summary>
		/// CapRecDHigh
		/// </summary>
		public override bool CapRecDHigh
		{
			// Forwards the flag. A failed read is logged with this call's number before it is
			// rethrown.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecDHigh");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecDHigh;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecDHigh", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecDWide
		/// <summary>
		/// CapRecDWide
		/// </summary>
		public override bool CapRecDWide
		{
			// Read-only capability forward with entry and return records.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecDWide");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecDWide;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecDWide", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecDWideDHigh
		/// <summary>
		/// CapRecDWideDHigh
		/// </summary>
		public override bool CapRecDWideDHigh
		{
			// Forwards the inner flag unchanged. Only a getter exists in this override.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecDWideDHigh");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecDWideDHigh;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecDWideDHigh", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecEmptySensor
		/// <summary>
		/// CapRecEmptySensor
		/// </summary>
		public override bool CapRecEmptySensor
		{
			// The sensor capability flag is read from the inner service, logged and returned.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecEmptySensor");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecEmptySensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecEmptySensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecItalic
		/// <summary>
		/// CapRecItalic
		/// </summary>
		public override bool CapRecItalic
		{
			// Same pattern. The bool is boxed for the helper but returned as a plain bool.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecItalic");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecItalic;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecItalic", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecLeft90
		/// <summary>
		/// CapRecLeft90
		/// </summary>
		public override bool CapRecLeft90
		{
			// Read-only forward. Each read while tracing is on advances the shared counter by one.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecLeft90");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecLeft90;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecLeft90", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecNearEndSensor
		/// <summary>
		/// CapRecNearEndSensor
		/// </summary>
		public override bool CapRecNearEndSensor
		{
			// Forwards the flag with entry, return and exception tracing.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecNearEndSensor");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecNearEndSensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecNearEndSensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecPaperCut
		/// <summary>
		/// CapRecPaperCut
		/// </summary>
		public override bool CapRecPaperCut
		{
			// Read-only forward of the inner flag. An inner exception propagates after it is
			// logged.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecPaperCut");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecPaperCut;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecPaperCut", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecRight90
		/// <summary>
		/// CapRecRight90
		/// </summary>
		public override bool CapRecRight90
		{
			// Same get sequence as the other rotation capability getters.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecRight90");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecRight90;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecRight90", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecRotate180
		/// <summary>
		/// CapRecRotate180
		/// </summary>
		public override bool CapRecRotate180
		{
			// Forwards the inner flag. The call number ties its entry and return records together.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecRotate180");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecRotate180;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecRotate180", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecStamp
		/// <summary>
		/// CapRecStamp
		/// </summary>
		public override bool CapRecStamp
		{
			// Read-only forward, logged as a boxed bool.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecStamp");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecStamp;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecStamp", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecUnderline
		/// <summary>
		/// CapRecUnderline
		/// </summary>
		public override bool CapRecUnderline
		{
			// Forwards the inner flag unchanged and traces it.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecUnderline");
					// プロパティ取得
					bool objRet = m_objInnerService.CapRecUnderline;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecUnderline", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecCartridgeSensor
		/// <summary>
		/// CapRecCartridgeSensor
		/// </summary>
		public override PrinterCartridgeSensors CapRecCartridgeSensor
		{
			// Cartridge sensor enum forwarded read-only; the raw enum is boxed for the return
			// record.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecCartridgeSensor");
					// プロパティ取得
					PrinterCartridgeSensors objRet = m_objInnerService.CapRecCartridgeSensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecCartridgeSensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecColor
		/// <summary>
		/// CapRecColor
		/// </summary>
		public override PrinterColors CapRecColor
		{
			// Color capability enum, read from the inner service and logged before it is returned.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecColor");
					// プロパティ取得
					PrinterColors objRet = m_objInnerService.CapRecColor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecColor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapRecMarkFeed
		/// <summary>
		/// CapRecMarkFeed
		/// </summary>
		public override PrinterMarkFeeds CapRecMarkFeed
		{
			// Mark feed capability enum forwarded read-only with the usual tracing.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapRecMarkFeed");
					// プロパティ取得
					PrinterMarkFeeds objRet = m_objInnerService.CapRecMarkFeed;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapRecMarkFeed", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpPresent
		/// <summary>
		/// CapSlpPresent
		/// </summary>
		public override bool CapSlpPresent
		{
			// Forwards the inner flag. A failure is logged and rethrown as the same exception
			// object.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpPresent");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpPresent;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpPresent", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpFullSlip
		/// <summary>
		/// CapSlpFullSlip
		/// </summary>
		public override bool CapSlpFullSlip
		{
			// Read-only forward of the inner flag.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpFullSlip");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpFullSlip;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpFullSlip", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlp2Color
		/// <summary>
		/// CapSlp2Color
		/// </summary>
		public override bool CapSlp2Color
		{
			// Same get sequence, with the bool boxed for ReturnFunction.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlp2Color");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlp2Color;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlp2Color", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpBarCode
		/// <summary>
		/// CapSlpBarCode
		/// </summary>
		public override bool CapSlpBarCode
		{
			// Forwards the flag. The literal name must match the property if it is renamed.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpBarCode");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpBarCode;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpBarCode", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpBitmap
		/// <summary>
		/// CapSlpBitmap
		/// </summary>
		public override bool CapSlpBitmap
		{
			// Read-only forward with entry and return records.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpBitmap");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpBitmap;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpBitmap", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpBold
		/// <summary>
		/// CapSlpBold
		/// </summary>
		public override bool CapSlpBold
		{
			// Forwards the inner flag and returns it after logging.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpBold");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpBold;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpBold", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpDHigh
		/// <summary>
		/// CapSlpDHigh
		/// </summary>
		public override bool CapSlpDHigh
		{
			// Same pattern. Only a getter is overridden.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpDHigh");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpDHigh;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpDHigh", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpDWide
		/// <summary>
		/// CapSlpDWide
		/// </summary>
		public override bool CapSlpDWide
		{
			// Read-only forward of the inner flag.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpDWide");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpDWide;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpDWide", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpDWideDHigh
		/// <summary>
		/// CapSlpDWideDHigh
		/// </summary>
		public override bool CapSlpDWideDHigh
		{
			// Forwards the flag. Inner exceptions are logged under this call's number and
			// rethrown.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpDWideDHigh");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpDWideDHigh;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpDWideDHigh", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpEmptySensor
		/// <summary>
		/// CapSlpEmptySensor
		/// </summary>
		public override bool CapSlpEmptySensor
		{
			// Sensor capability flag forwarded read-only and traced.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpEmptySensor");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpEmptySensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpEmptySensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpItalic
		/// <summary>
		/// CapSlpItalic
		/// </summary>
		public override bool CapSlpItalic
		{
			// Same get sequence as the other style flags.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpItalic");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpItalic;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpItalic", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpLeft90
		/// <summary>
		/// CapSlpLeft90
		/// </summary>
		public override bool CapSlpLeft90
		{
			// Read-only forward of the inner rotation flag.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpLeft90");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpLeft90;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpLeft90", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpNearEndSensor
		/// <summary>
		/// CapSlpNearEndSensor
		/// </summary>
		public override bool CapSlpNearEndSensor
		{
			// Forwards the sensor flag. The value is returned exactly as the inner service
			// reported it.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpNearEndSensor");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpNearEndSensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpNearEndSensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpRight90
		/// <summary>
		/// CapSlpRight90
		/// </summary>
		public override bool CapSlpRight90
		{
			// Read-only forward, logged as a boxed bool.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpRight90");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpRight90;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpRight90", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpRotate180
		/// <summary>
		/// CapSlpRotate180
		/// </summary>
		public override bool CapSlpRotate180
		{
			// Forwards the inner flag with entry and return tracing.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpRotate180");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpRotate180;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpRotate180", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpUnderline
		/// <summary>
		/// CapSlpUnderline
		/// </summary>
		public override bool CapSlpUnderline
		{
			// Same pattern as the other underline capability getters.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpUnderline");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpUnderline;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpUnderline", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpBothSidesPrint
		/// <summary>
		/// CapSlpBothSidesPrint
		/// </summary>
		public override bool CapSlpBothSidesPrint
		{
			// Read-only forward of the inner flag.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpBothSidesPrint");
					// プロパティ取得
					bool objRet = m_objInnerService.CapSlpBothSidesPrint;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpBothSidesPrint", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpCartridgeSensor
		/// <summary>
		/// CapSlpCartridgeSensor
		/// </summary>
		public override PrinterCartridgeSensors CapSlpCartridgeSensor
		{
			// Cartridge sensor enum forwarded read-only, boxed for the trace.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpCartridgeSensor");
					// プロパティ取得
					PrinterCartridgeSensors objRet = m_objInnerService.CapSlpCartridgeSensor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpCartridgeSensor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CapSlpColor
		/// <summary>
		/// CapSlpColor
		/// </summary>
		public override PrinterColors CapSlpColor
		{
			// Color capability enum forwarded read-only; this is the last capability getter in
			// this group.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CapSlpColor");
					// プロパティ取得
					PrinterColors objRet = m_objInnerService.CapSlpColor;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CapSlpColor", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion
		// ============================================================
		// Device specific properties
		// ============================================================
		#region AsyncMode
		/// <summary>
		/// AsyncMode
		/// </summary>
		public override bool AsyncMode
		{
			// Device-specific properties start here. The getter logs the raw bool and returns it.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "AsyncMode");
					// プロパティ取得
					bool objRet = m_objInnerService.AsyncMode;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Unlike the page mode setters, the setters from here on pass the raw value to
			// CallSetProperty rather than ToString text. Entry is logged before the assignment,
			// and the return record follows only if it succeeds.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "AsyncMode", value);
					// プロパティ設定
					m_objInnerService.AsyncMode = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CartridgeNotify
		/// <summary>
		/// CartridgeNotify
		/// </summary>
		public override PrinterCartridgeNotify CartridgeNotify
		{
			// Getter for the notify enum, logged as a boxed value.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CartridgeNotify");
					// プロパティ取得
					PrinterCartridgeNotify objRet = m_objInnerService.CartridgeNotify;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CartridgeNotify", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested enum value, then assigns it. A rejection leaves entry plus
			// exception in the trace.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "CartridgeNotify", value);
					// プロパティ設定
					m_objInnerService.CartridgeNotify = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CartridgeNotify", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CharacterSet
		/// <summary>
		/// CharacterSet
		/// </summary>
		public override int CharacterSet
		{
			// Getter for the int selection, boxed for the return record.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSet");
					// プロパティ取得
					int objRet = m_objInnerService.CharacterSet;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested int before the assignment, so even a refused value is traced.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "CharacterSet", value);
					// プロパティ設定
					m_objInnerService.CharacterSet = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CharacterSetList
		/// <summary>
		/// CharacterSetList
		/// </summary>
		public override int[] CharacterSetList
		{
			// The inner array reference is handed to both the helper and the caller; nothing in
			// this wrapper copies it. A null array from the inner service is passed along as null.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSetList");
					// プロパティ取得
					int[] objRet = m_objInnerService.CharacterSetList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSetList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region CoverOpen
		/// <summary>
		/// CoverOpen
		/// </summary>
		public override bool CoverOpen
		{
			// Status flag read from the inner service on each call, logged and returned.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "CoverOpen");
					// プロパティ取得
					bool objRet = m_objInnerService.CoverOpen;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "CoverOpen", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region ErrorLevel
		/// <summary>
		/// ErrorLevel
		/// </summary>
		public override PrinterErrorLevel ErrorLevel
		{
			// Error level enum forwarded read-only and boxed for the trace.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "ErrorLevel");
					// プロパティ取得
					PrinterErrorLevel objRet = m_objInnerService.ErrorLevel;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "ErrorLevel", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region ErrorStation
		/// <summary>
		/// ErrorStation
		/// </summary>
		public override PrinterStation ErrorStation
		{
			// Station enum forwarded read-only.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "ErrorStation");
					// プロパティ取得
					PrinterStation objRet = m_objInnerService.ErrorStation;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "ErrorStation", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region ErrorString
		/// <summary>
		/// ErrorString
		/// </summary>
		public override string ErrorString
		{
			// The string is forwarded as is, including null, to both the helper and the caller.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "ErrorString");
					// プロパティ取得
					string objRet = m_objInnerService.ErrorString;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "ErrorString", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region FontTypefaceList
		/// <summary>
		/// FontTypefaceList
		/// </summary>
		public override string[] FontTypefaceList
		{
			// The inner string array is passed through by reference, as with the other list
			// properties.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "FontTypefaceList");
					// プロパティ取得
					string[] objRet = m_objInnerService.FontTypefaceList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "FontTypefaceList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region FlagWhenIdle
		/// <summary>
		/// FlagWhenIdle
		/// </summary>
		public override bool FlagWhenIdle
		{
			// Getter for the flag, logged as a boxed bool.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "FlagWhenIdle");
					// プロパティ取得
					bool objRet = m_objInnerService.FlagWhenIdle;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Logs the requested flag, assigns it, then writes a return record without a value.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "FlagWhenIdle", value);
					// プロパティ設定
					m_objInnerService.FlagWhenIdle = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region MapCharacterSet
		/// <summary>
		/// MapCharacterSet
		/// </summary>
		public override bool MapCharacterSet
		{
			// Getter for the mapping flag, forwarded with tracing.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "MapCharacterSet");
					// プロパティ取得
					bool objRet = m_objInnerService.MapCharacterSet;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Logs the new flag before the assignment; a failure is logged and rethrown.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "MapCharacterSet", value);
					// プロパティ設定
					m_objInnerService.MapCharacterSet = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region MapMode
		/// <summary>
		/// MapMode
		/// </summary>
		public override MapMode MapMode
		{
			// Getter for the mapping mode enum, logged as a boxed value.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "MapMode");
					// プロパティ取得
					MapMode objRet = m_objInnerService.MapMode;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "MapMode", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Logs the requested enum value, then assigns it to the inner service.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "MapMode", value);
					// プロパティ設定
					m_objInnerService.MapMode = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "MapMode", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RotateSpecial
		/// <summary>
		/// RotateSpecial
		/// </summary>
		public override Rotation RotateSpecial
		{
			// Getter for the rotation enum.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RotateSpecial");
					// プロパティ取得
					Rotation objRet = m_objInnerService.RotateSpecial;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RotateSpecial", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Logs the requested rotation, then assigns it. The return record is written only on
			// success.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "RotateSpecial", value);
					// プロパティ設定
					m_objInnerService.RotateSpecial = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RotateSpecial", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		// ============================================================
		// Journal Printer Specific Properties
		// ============================================================
		#region JrnLineChars
		/// <summary>
		/// JrnLineChars
		/// </summary>
		public override int JrnLineChars
		{
			// Journal-specific properties start here. The getter logs the raw int.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnLineChars");
					// プロパティ取得
					int objRet = m_objInnerService.JrnLineChars;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineChars", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested width in characters before assigning it. A value the inner
			// service refuses is traced with its exception.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "JrnLineChars", value);
					// プロパティ設定
					m_objInnerService.JrnLineChars = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineChars", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnLineCharsList
		/// <summary>
		/// JrnLineCharsList
		/// </summary>
		public override int[] JrnLineCharsList
		{
			// The array from the inner service is shared by reference with the helper and the
			// caller.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnLineCharsList");
					// プロパティ取得
					int[] objRet = m_objInnerService.JrnLineCharsList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineCharsList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnLineHeight
		/// <summary>
		/// JrnLineHeight
		/// </summary>
		public override int JrnLineHeight
		{
			// Getter for the int, boxed for ReturnFunction.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnLineHeight");
					// プロパティ取得
					int objRet = m_objInnerService.JrnLineHeight;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineHeight", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested value, assigns it, then writes the empty return record.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "JrnLineHeight", value);
					// プロパティ設定
					m_objInnerService.JrnLineHeight = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineHeight", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnLineSpacing
		/// <summary>
		/// JrnLineSpacing
		/// </summary>
		public override int JrnLineSpacing
		{
			// Getter for the spacing int.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnLineSpacing");
					// プロパティ取得
					int objRet = m_objInnerService.JrnLineSpacing;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineSpacing", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested spacing before the assignment.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "JrnLineSpacing", value);
					// プロパティ設定
					m_objInnerService.JrnLineSpacing = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineSpacing", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnLineWidth
		/// <summary>
		/// JrnLineWidth
		/// </summary>
		public override int JrnLineWidth
		{
			// Read-only int forwarded with tracing.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnLineWidth");
					// プロパティ取得
					int objRet = m_objInnerService.JrnLineWidth;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLineWidth", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnLetterQuality
		/// <summary>
		/// JrnLetterQuality
		/// </summary>
		public override bool JrnLetterQuality
		{
			// Getter for the quality flag.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnLetterQuality");
					// プロパティ取得
					bool objRet = m_objInnerService.JrnLetterQuality;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLetterQuality", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested flag, then assigns it to the inner service.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "JrnLetterQuality", value);
					// プロパティ設定
					m_objInnerService.JrnLetterQuality = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnLetterQuality", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnEmpty
		/// <summary>
		/// JrnEmpty
		/// </summary>
		public override bool JrnEmpty
		{
			// Status flag read from the inner service on each call and traced.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnEmpty");
					// プロパティ取得
					bool objRet = m_objInnerService.JrnEmpty;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnEmpty", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnNearEnd
		/// <summary>
		/// JrnNearEnd
		/// </summary>
		public override bool JrnNearEnd
		{
			// Status flag forwarded read-only; each call reads it afresh from the inner service.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnNearEnd");
					// プロパティ取得
					bool objRet = m_objInnerService.JrnNearEnd;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnNearEnd", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnCartridgeState
		/// <summary>
		/// JrnCartridgeState
		/// </summary>
		public override PrinterCartridgeStates JrnCartridgeState
		{
			// Cartridge state enum forwarded read-only, boxed for the trace.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnCartridgeState");
					// プロパティ取得
					PrinterCartridgeStates objRet = m_objInnerService.JrnCartridgeState;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnCartridgeState", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region JrnCurrentCartridge
		/// <summary>
		/// JrnCurrentCartridge
		/// </summary>
		public override PrinterColors JrnCurrentCartridge
		{
			// Getter for the current cartridge enum.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "JrnCurrentCartridge");
					// プロパティ取得
					PrinterColors objRet = m_objInnerService.JrnCurrentCartridge;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnCurrentCartridge", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested cartridge value before it is assigned; an inner refusal is traced
			// and rethrown.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "JrnCurrentCartridge", value);
					// プロパティ設定
					m_objInnerService.JrnCurrentCartridge = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "JrnCurrentCartridge", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		// ============================================================
		// Receipt Printer Specific Properties
		// ============================================================
		#region RecLineChars
		/// <summary>
		/// RecLineChars
		/// </summary>
		public override int RecLineChars
		{
			// Receipt-specific properties start here with the same get and set pattern as the
			// journal group.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecLineChars");
					// プロパティ取得
					int objRet = m_objInnerService.RecLineChars;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineChars", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested value, then assigns it. The return record carries false and null.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "RecLineChars", value);
					// プロパティ設定
					m_objInnerService.RecLineChars = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineChars", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecLineCharsList
		/// <summary>
		/// RecLineCharsList
		/// </summary>
		public override int[] RecLineCharsList
		{
			// The inner array reference passes through unchanged to the helper and the caller.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecLineCharsList");
					// プロパティ取得
					int[] objRet = m_objInnerService.RecLineCharsList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineCharsList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecLineHeight
		/// <summary>
		/// RecLineHeight
		/// </summary>
		public override int RecLineHeight
		{
			// Getter for the int, logged as a boxed value.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecLineHeight");
					// プロパティ取得
					int objRet = m_objInnerService.RecLineHeight;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineHeight", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Logs the requested value before the assignment, so refused values still show in the
			// trace.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "RecLineHeight", value);
					// プロパティ設定
					m_objInnerService.RecLineHeight = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineHeight", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecLineSpacing
		/// <summary>
		/// RecLineSpacing
		/// </summary>
		public override int RecLineSpacing
		{
			// Getter for the spacing int.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecLineSpacing");
					// プロパティ取得
					int objRet = m_objInnerService.RecLineSpacing;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineSpacing", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the new spacing, assigns it and records completion.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "RecLineSpacing", value);
					// プロパティ設定
					m_objInnerService.RecLineSpacing = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineSpacing", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecLineWidth
		/// <summary>
		/// RecLineWidth
		/// </summary>
		public override int RecLineWidth
		{
			// Read-only int forwarded with tracing.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecLineWidth");
					// プロパティ取得
					int objRet = m_objInnerService.RecLineWidth;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLineWidth", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecLetterQuality
		/// <summary>
		/// RecLetterQuality
		/// </summary>
		public override bool RecLetterQuality
		{
			// Getter for the quality flag.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecLetterQuality");
					// プロパティ取得
					bool objRet = m_objInnerService.RecLetterQuality;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLetterQuality", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested flag, then assigns it.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "RecLetterQuality", value);
					// プロパティ設定
					m_objInnerService.RecLetterQuality = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLetterQuality", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecEmpty
		/// <summary>
		/// RecEmpty
		/// </summary>
		public override bool RecEmpty
		{
			// Status flag read from the inner service each call.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecEmpty");
					// プロパティ取得
					bool objRet = m_objInnerService.RecEmpty;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecEmpty", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecNearEnd
		/// <summary>
		/// RecNearEnd
		/// </summary>
		public override bool RecNearEnd
		{
			// Status flag forwarded read-only.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecNearEnd");
					// プロパティ取得
					bool objRet = m_objInnerService.RecNearEnd;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecNearEnd", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecSidewaysMaxLines
		/// <summary>
		/// RecSidewaysMaxLines
		/// </summary>
		public override int RecSidewaysMaxLines
		{
			// Read-only int limit forwarded and boxed for the trace.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecSidewaysMaxLines");
					// プロパティ取得
					int objRet = m_objInnerService.RecSidewaysMaxLines;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecSidewaysMaxLines", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecSidewaysMaxChars
		/// <summary>
		/// RecSidewaysMaxChars
		/// </summary>
		public override int RecSidewaysMaxChars
		{
			// Read-only int limit, same pattern.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecSidewaysMaxChars");
					// プロパティ取得
					int objRet = m_objInnerService.RecSidewaysMaxChars;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecSidewaysMaxChars", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecLinesToPaperCut
		/// <summary>
		/// RecLinesToPaperCut
		/// </summary>
		public override int RecLinesToPaperCut
		{
			// Read-only int forwarded from the inner service.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecLinesToPaperCut");
					// プロパティ取得
					int objRet = m_objInnerService.RecLinesToPaperCut;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecLinesToPaperCut", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecBarCodeRotationList
		/// <summary>
		/// RecBarCodeRotationList
		/// </summary>
		public override Rotation[] RecBarCodeRotationList
		{
			// The rotation array is shared by reference; a null from the inner service is returned
			// as null.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecBarCodeRotationList");
					// プロパティ取得
					Rotation[] objRet = m_objInnerService.RecBarCodeRotationList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecBarCodeRotationList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecBitmapRotationList
		/// <summary>
		/// RecBitmapRotationList
		/// </summary>
		public override Rotation[] RecBitmapRotationList
		{
			// The rotation array is passed through by reference, like the other list properties.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecBitmapRotationList");
					// プロパティ取得
					Rotation[] objRet = m_objInnerService.RecBitmapRotationList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecBitmapRotationList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecCartridgeState
		/// <summary>
		/// RecCartridgeState
		/// </summary>
		public override PrinterCartridgeStates RecCartridgeState
		{
			// Cartridge state enum forwarded read-only.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecCartridgeState");
					// プロパティ取得
					PrinterCartridgeStates objRet = m_objInnerService.RecCartridgeState;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecCartridgeState", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region RecCurrentCartridge
		/// <summary>
		/// RecCurrentCartridge
		/// </summary>
		public override PrinterColors RecCurrentCartridge
		{
			// Getter for the current cartridge enum.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "RecCurrentCartridge");
					// プロパティ取得
					PrinterColors objRet = m_objInnerService.RecCurrentCartridge;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecCurrentCartridge", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}

			// Logs the requested cartridge, then assigns it. An inner failure skips the return
			// record.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "RecCurrentCartridge", value);
					// プロパティ設定
					m_objInnerService.RecCurrentCartridge = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "RecCurrentCartridge", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		// ============================================================
		// Slip Printer Specific Properties
		// ============================================================
		#region SlpLineChars
		/// <summary>
		/// SlpLineChars
		/// </summary>
		public override int SlpLineChars
		{
			// Slip-specific properties start here, mirroring the receipt group.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpLineChars");
					// プロパティ取得
					int objRet = m_objInnerService.SlpLineChars;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineChars", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested value, then assigns it.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "SlpLineChars", value);
					// プロパティ設定
					m_objInnerService.SlpLineChars = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineChars", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpLineCharsList
		/// <summary>
		/// SlpLineCharsList
		/// </summary>
		public override int[] SlpLineCharsList
		{
			// The array reference passes through unchanged.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpLineCharsList");
					// プロパティ取得
					int[] objRet = m_objInnerService.SlpLineCharsList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineCharsList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpLineHeight
		/// <summary>
		/// SlpLineHeight
		/// </summary>
		public override int SlpLineHeight
		{
			// Getter for the int, boxed for the trace.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpLineHeight");
					// プロパティ取得
					int objRet = m_objInnerService.SlpLineHeight;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineHeight", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested value before assigning it.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "SlpLineHeight", value);
					// プロパティ設定
					m_objInnerService.SlpLineHeight = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineHeight", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpLineSpacing
		/// <summary>
		/// SlpLineSpacing
		/// </summary>
		public override int SlpLineSpacing
		{
			// Getter for the spacing int.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpLineSpacing");
					// プロパティ取得
					int objRet = m_objInnerService.SlpLineSpacing;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineSpacing", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the new spacing, assigns it and records completion.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "SlpLineSpacing", value);
					// プロパティ設定
					m_objInnerService.SlpLineSpacing = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineSpacing", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpLineWidth
		/// <summary>
		/// SlpLineWidth
		/// </summary>
		public override int SlpLineWidth
		{
			// Read-only int forwarded with tracing.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpLineWidth");
					// プロパティ取得
					int objRet = m_objInnerService.SlpLineWidth;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLineWidth", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpLetterQuality
		/// <summary>
		/// SlpLetterQuality
		/// </summary>
		public override bool SlpLetterQuality
		{
			// Getter for the quality flag.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpLetterQuality");
					// プロパティ取得
					bool objRet = m_objInnerService.SlpLetterQuality;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLetterQuality", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested flag, then assigns it.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "SlpLetterQuality", value);
					// プロパティ設定
					m_objInnerService.SlpLetterQuality = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLetterQuality", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpEmpty
		/// <summary>
		/// SlpEmpty
		/// </summary>
		public override bool SlpEmpty
		{
			// Status flag read from the inner service on each call.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpEmpty");
					// プロパティ取得
					bool objRet = m_objInnerService.SlpEmpty;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpEmpty", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpNearEnd
		/// <summary>
		/// SlpNearEnd
		/// </summary>
		public override bool SlpNearEnd
		{
			// Status flag forwarded read-only.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpNearEnd");
					// プロパティ取得
					bool objRet = m_objInnerService.SlpNearEnd;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpNearEnd", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpSidewaysMaxLines
		/// <summary>
		/// SlpSidewaysMaxLines
		/// </summary>
		public override int SlpSidewaysMaxLines
		{
			// Read-only int limit forwarded.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpSidewaysMaxLines");
					// プロパティ取得
					int objRet = m_objInnerService.SlpSidewaysMaxLines;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpSidewaysMaxLines", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpSidewaysMaxChars
		/// <summary>
		/// SlpSidewaysMaxChars
		/// </summary>
		public override int SlpSidewaysMaxChars
		{
			// Read-only int limit, same pattern.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpSidewaysMaxChars");
					// プロパティ取得
					int objRet = m_objInnerService.SlpSidewaysMaxChars;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpSidewaysMaxChars", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpMaxLines
		/// <summary>
		/// SlpMaxLines
		/// </summary>
		public override int SlpMaxLines
		{
			// Read-only int forwarded from the inner service.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpMaxLines");
					// プロパティ取得
					int objRet = m_objInnerService.SlpMaxLines;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpMaxLines", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpLinesNearEndToEnd
		/// <summary>
		/// SlpLinesNearEndToEnd
		/// </summary>
		public override int SlpLinesNearEndToEnd
		{
			// Read-only int forwarded and logged as a boxed value.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpLinesNearEndToEnd");
					// プロパティ取得
					int objRet = m_objInnerService.SlpLinesNearEndToEnd;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpLinesNearEndToEnd", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpBarCodeRotationList
		/// <summary>
		/// SlpBarCodeRotationList
		/// </summary>
		public override Rotation[] SlpBarCodeRotationList
		{
			// The rotation array is shared by reference with the helper and the caller.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpBarCodeRotationList");
					// プロパティ取得
					Rotation[] objRet = m_objInnerService.SlpBarCodeRotationList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpBarCodeRotationList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpBitmapRotationList
		/// <summary>
		/// SlpBitmapRotationList
		/// </summary>
		public override Rotation[] SlpBitmapRotationList
		{
			// The rotation array is passed through by reference.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpBitmapRotationList");
					// プロパティ取得
					Rotation[] objRet = m_objInnerService.SlpBitmapRotationList;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpBitmapRotationList", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpPrintSide
		/// <summary>
		/// SlpPrintSide
		/// </summary>
		public override PrinterSide SlpPrintSide
		{
			// Side enum forwarded read-only, boxed for the trace.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpPrintSide");
					// プロパティ取得
					PrinterSide objRet = m_objInnerService.SlpPrintSide;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpPrintSide", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpCartridgeState
		/// <summary>
		/// SlpCartridgeState
		/// </summary>
		public override PrinterCartridgeStates SlpCartridgeState
		{
			// Cartridge state enum forwarded read-only.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpCartridgeState");
					// プロパティ取得
					PrinterCartridgeStates objRet = m_objInnerService.SlpCartridgeState;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpCartridgeState", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		#region SlpCurrentCartridge
		/// <summary>
		/// SlpCurrentCartridge
		/// </summary>
		public override PrinterColors SlpCurrentCartridge
		{
			// Getter for the current cartridge enum.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "SlpCurrentCartridge");
					// プロパティ取得
					PrinterColors objRet = m_objInnerService.SlpCurrentCartridge;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpCurrentCartridge", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// Logs the requested cartridge, then assigns it; this is the last slip setter.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY SET)
					m_objHelper.CallSetProperty(lCallIndex, "SlpCurrentCartridge", value);
					// プロパティ設定
					m_objInnerService.SlpCurrentCartridge = value;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "SlpCurrentCartridge", false, null);
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}
		#endregion

		// ============================================================
		// From PosCommon
		// ============================================================
		#region OutputID

		/// <summary>
		/// OutputID
		/// </summary>
		public override int OutputId
		{
			// Read-only int from the common members, logged as a boxed value.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// トレース情報編集(PROPERTY GET)
					m_objHelper.CallGetProperty(lCallIndex, "OutputId");
					// プロパティ取得
					int objRet = m_objInnerService.OutputId;
					// トレース情報編集(プロパティ戻り値)
					m_objHelper.ReturnFunction(lCallIndex, "OutputId", true, objRet);
					return objRet;
				}
				catch (Exception e)
				{
					// トレース情報編集(エラー)
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		#endregion
		#region CapPowerReporting
        /// <summary>
        /// The common-member overrides from here use this-qualified access but follow the same
        /// sequence: number, entry record, inner read, return record, log and rethrow on failure.
        /// </summary>
        public override PowerReporting CapPowerReporting
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
                    //Property acquisition
                    PowerReporting propertyValue = this.m_objInnerService.CapPowerReporting;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region CapStatisticsReporting
        /// <summary>
        /// Forwards the inner flag read-only and returns it after the return record.
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
                    //Property acquisition
                    bool propertyValue = this.m_objInnerService.CapStatisticsReporting;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region CapUpdateStatistics
        /// <summary>
        /// Read-only forward of the inner flag.
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
                    //Property acquisition
                    bool propertyValue = this.m_objInnerService.CapUpdateStatistics;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region CheckHealthText
        /// <summary>
        /// The text is forwarded as is, including null, to both the helper and the caller.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
                    //Property acquisition
                    string propertyValue = this.m_objInnerService.CheckHealthText;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region Claimed
        /// <summary>
        /// Read fresh from the inner service on each call, so it reflects the inner state rather
        /// than anything cached here.
        /// </summary>
        public override bool Claimed
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "Claimed");
                    //Property acquisition
                    bool propertyValue = this.m_objInnerService.Claimed;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region DeviceDescription
        /// <summary>
        /// String forwarded read-only with tracing.
        /// </summary>
        public override string DeviceDescription
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
                    //Property acquisition
                    string propertyValue = this.m_objInnerService.DeviceDescription;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region DeviceEnabled
        /// <summary>
        /// Getter for the enabled flag.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
                    //Property acquisition
                    bool propertyValue = this.m_objInnerService.DeviceEnabled;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }

            // Logs the requested flag before the inner assignment. If enabling fails, the
            // exception is logged and rethrown, and no return record is written.
            set
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY SET)
                    this.m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
                    //Property setting
                    this.m_objInnerService.DeviceEnabled = value;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region DeviceName
        /// <summary>
        /// Returns the inner service's DeviceName, not m_strDeviceName; the two are separate
        /// values.
        /// </summary>
        public override string DeviceName
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
                    //Property acquisition
                    string propertyValue = this.m_objInnerService.DeviceName;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region FreezeEvents
        /// <summary>
        /// Getter for the flag, boxed for the trace.
        /// </summary>
        public override bool FreezeEvents
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
                    //Property acquisition
                    bool propertyValue = this.m_objInnerService.FreezeEvents;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }

            // Logs the requested flag, then assigns it to the inner service.
            set
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY SET)
                    this.m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
                    //Property setting
                    this.m_objInnerService.FreezeEvents = value;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region PowerNotify
        /// <summary>
        /// Getter for the notification enum.
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
                    //Property acquisition
                    PowerNotification propertyValue = this.m_objInnerService.PowerNotify;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }

            // Logs the requested enum before it is assigned; a refusal is traced and rethrown.
            set
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY SET)
                    this.m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
                    //Property setting
                    this.m_objInnerService.PowerNotify = value;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region PowerState
        /// <summary>
        /// Power state enum forwarded read-only.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "PowerState");
                    //Property acquisition
                    PowerState propertyValue = this.m_objInnerService.PowerState;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region ServiceObjectDescription
        /// <summary>
        /// String forwarded read-only, including null.
        /// </summary>
        public override string ServiceObjectDescription
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
                    //Property acquisition
                    string propertyValue = this.m_objInnerService.ServiceObjectDescription;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region ServiceObjectVersion
        /// <summary>
        /// The Version object is passed by reference to the helper and returned to the caller.
        /// </summary>
        public override Version ServiceObjectVersion
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
                    //Property acquisition
                    Version propertyValue = this.m_objInnerService.ServiceObjectVersion;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region State
        /// <summary>
        /// Control state enum read from the inner service each call.
        /// </summary>
        public override ControlState State
        {
            get
            {
                long lCallIndex = this.GetCallIndex();
                try
                {
                    //Trace information edit (PROPERTY GET)
                    this.m_objHelper.CallGetProperty(lCallIndex, "State");
                    //Property acquisition
                    ControlState propertyValue = this.m_objInnerService.State;
                    //Trace information edit (Return value of the property)
                    this.m_objHelper.ReturnFunction(lCallIndex, "State", true, propertyValue);
                    return propertyValue;
                }
                catch (Exception ex)
                {
                    //Trace information edit (when error occurred)
                    this.m_objHelper.ThrowException(lCallIndex, ex);
                    throw ex;
                }
            }
        }
		#endregion

		#region ValidateData
        /// <summary>
        /// The methods from here log completion with ReturnFunction flagged false and no value,
        /// rather than CallEndMethod, so their completion record carries no arguments. The
        /// arguments go boxed into a new array for the entry record.
        /// </summary>
        public override void ValidateData(PrinterStation station, string data)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "ValidateData", new object[] { station, data });
                //Method invocation
                this.m_objInnerService.ValidateData(station, data);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "ValidateData", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region TransactionPrint
        /// <summary>
        /// Station and control enums are boxed into the argument array for the entry record, then
        /// passed on unchanged.
        /// </summary>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "TransactionPrint", new object[] { station, control });
                //Method invocation
                this.m_objInnerService.TransactionPrint(station, control);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "TransactionPrint", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region SetLogo
        /// <summary>
        /// Logs the location and the data string as given, then forwards them.
        /// </summary>
        public override void SetLogo(PrinterLogoLocation location, string data)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "SetLogo", new object[] { location, data });
                //Method invocation
                this.m_objInnerService.SetLogo(location, data);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "SetLogo", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region SetBitmap
        /// <summary>
        /// All five arguments are packed into the entry array in parameter order, so the trace
        /// lists them as bitmapNumber, station, fileName, width and alignment.
        /// </summary>
        public override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, int width, int alignment)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "SetBitmap", new object[] { bitmapNumber, station, fileName, width, alignment });
                //Method invocation
                this.m_objInnerService.SetBitmap(bitmapNumber, station, fileName, width, alignment);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region RotatePrint
        /// <summary>
        /// Logs the station and the rotation, forwards them, and records completion without a
        /// value.
        /// </summary>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "RotatePrint", new object[] { station, rotation });
                //Method invocation
                this.m_objInnerService.RotatePrint(station, rotation);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "RotatePrint", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region PrintTwoNormal
        /// <summary>
        /// The two data strings are logged in order after the stations value.
        /// </summary>
        public override void PrintTwoNormal(PrinterStation stations, string data1, string data2)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "PrintTwoNormal", new object[] { stations, data1, data2 });
                //Method invocation
                this.m_objInnerService.PrintTwoNormal(stations, data1, data2);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "PrintTwoNormal", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region PrintNormal
        /// <summary>
        /// The data string is logged in full before it is forwarded, so the trace holds whatever
        /// text is sent to the inner service.
        /// </summary>
        public override void PrintNormal(PrinterStation station, string data)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "PrintNormal", new object[] { station, data });
                //Method invocation
                this.m_objInnerService.PrintNormal(station, data);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "PrintNormal", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region PrintImmediate
        /// <summary>
        /// Same shape as PrintNormal. Entry is logged before the inner call, so a failed print
        /// still leaves its arguments in the trace.
        /// </summary>
        public override void PrintImmediate(PrinterStation station, string data)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "PrintImmediate", new object[] { station, data });
                //Method invocation
                this.m_objInnerService.PrintImmediate(station, data);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "PrintImmediate", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region PrintMemoryBitmap
        /// <summary>
        /// The Bitmap object itself, not a copy, is placed in the entry array and handed to the
        /// inner service.
        /// </summary>
        public override void PrintMemoryBitmap(PrinterStation station, Bitmap objData, int width, int alignment)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "PrintMemoryBitmap", new object[] { station, objData, width, alignment });
                //Method invocation
                this.m_objInnerService.PrintMemoryBitmap(station, objData, width, alignment);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "PrintMemoryBitmap", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region PrintBitmap
        /// <summary>
        /// Logs the file name with the station and size arguments, then forwards them.
        /// </summary>
        public override void PrintBitmap(PrinterStation station, string fileName, int width, int alignment)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "PrintBitmap", new object[] { station, fileName, width, alignment });
                //Method invocation
                this.m_objInnerService.PrintBitmap(station, fileName, width, alignment);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "PrintBitmap", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region PrintBarCode
        /// <summary>
        /// Seven arguments are logged in parameter order before the inner call.
        /// </summary>
        public override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "PrintBarCode", new object[] { station, data, symbology, height, width, alignment, textPosition });
                //Method invocation
                this.m_objInnerService.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "PrintBarCode", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region MarkFeed
        /// <summary>
        /// Logs the feed type enum, then forwards it.
        /// </summary>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "MarkFeed", new object[] { type });
                //Method invocation
                this.m_objInnerService.MarkFeed(type);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "MarkFeed", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region EndRemoval
        /// <summary>
        /// No arguments, so null is passed as the argument array.
        /// </summary>
        public override void EndRemoval()
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "EndRemoval", null);
                //Method invocation
                this.m_objInnerService.EndRemoval();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "EndRemoval", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region EndInsertion
        /// <summary>
        /// No arguments; null array for the entry record, completion recorded without a value.
        /// </summary>
        public override void EndInsertion()
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "EndInsertion", null);
                //Method invocation
                this.m_objInnerService.EndInsertion();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "EndInsertion", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region CutPaper
        /// <summary>
        /// The percentage int is boxed into the entry array and forwarded unchanged.
        /// </summary>
        public override void CutPaper(int percentage)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "CutPaper", new object[] { percentage });
                //Method invocation
                this.m_objInnerService.CutPaper(percentage);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "CutPaper", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region ChangePrintSide
        /// <summary>
        /// Logs the requested side, then forwards it.
        /// </summary>
        public override void ChangePrintSide(PrinterSide side)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "ChangePrintSide", new object[] { side });
                //Method invocation
                this.m_objInnerService.ChangePrintSide(side);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "ChangePrintSide", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region BeginRemoval
        /// <summary>
        /// Logs the timeout, then forwards it. The call stays open in the trace until the inner
        /// call returns or throws.
        /// </summary>
        public override void BeginRemoval(int timeout)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "BeginRemoval", new object[] { timeout });
                //Method invocation
                this.m_objInnerService.BeginRemoval(timeout);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "BeginRemoval", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region BeginInsertion
        /// <summary>
        /// Same shape as BeginRemoval, with the timeout logged before the inner call.
        /// </summary>
        public override void BeginInsertion(int timeout)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "BeginInsertion", new object[] { timeout });
                //Method invocation
                this.m_objInnerService.BeginInsertion(timeout);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "BeginInsertion", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region ClearOutput
        /// <summary>
        /// No arguments; the inner output is cleared between the entry record and the completion
        /// record.
        /// </summary>
        public override void ClearOutput()
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "ClearOutput", null);
                //Method invocation
                this.m_objInnerService.ClearOutput();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "ClearOutput", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region UpdateStatistics
        /// <summary>
        /// Both UpdateStatistics overloads log under the same name, so in the trace only the
        /// argument array tells them apart.
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics, value });
                //Method invocation
                this.m_objInnerService.UpdateStatistics(statistics, value);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region UpdateStatistics
        /// <summary>
        /// The statistics array is placed as one element of the argument array, not spread into
        /// separate elements.
        /// </summary>
        public override void UpdateStatistics(Statistic[] statistics)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });
                //Method invocation
                this.m_objInnerService.UpdateStatistics(statistics);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region UpdateStatistic
        /// <summary>
        /// Logs the name and the value, then forwards them.
        /// </summary>
        public override void UpdateStatistic(string name, object value)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", new object[] { name, value });
                //Method invocation
                this.m_objInnerService.UpdateStatistic(name, value);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region RetrieveStatistic
        /// <summary>
        /// Unlike the void methods, the result is reported with the flag true, and it is returned
        /// after that record is written.
        /// </summary>
        public override string RetrieveStatistic(string statistic)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", new object[] { statistic});
                //Method invocation
                string retVal = this.m_objInnerService.RetrieveStatistic(statistic);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, retVal);
				return retVal;
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region RetrieveStatistics
        /// <summary>
        /// Shares its logged name with the other RetrieveStatistics overloads; the single array
        /// argument is wrapped in an outer array.
        /// </summary>
        public override string RetrieveStatistics(string[] statistics)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
                //Method invocation
                string retVal = this.m_objInnerService.RetrieveStatistics(statistics);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, retVal);
				return retVal;
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region RetrieveStatistics
        /// <summary>
        /// The categories enum is logged, and the returned string is reported with the flag true.
        /// </summary>
        public override string RetrieveStatistics(StatisticCategories statistics)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
                //Method invocation
                string retVal = this.m_objInnerService.RetrieveStatistics(statistics);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, retVal);
				return retVal;
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region RetrieveStatistics
        /// <summary>
        /// No arguments, so null is logged as the argument array; the returned string is still
        /// reported.
        /// </summary>
        public override string RetrieveStatistics()
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                //Method invocation
                string retVal = this.m_objInnerService.RetrieveStatistics();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, retVal);
                return retVal;
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region ResetStatistic
        /// <summary>
        /// Logs the statistic name, then forwards it; no value is returned.
        /// </summary>
        public override void ResetStatistic(string statistic)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "ResetStatistic", new object[] { statistic });
                //Method invocation
                this.m_objInnerService.ResetStatistic(statistic);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region ResetStatistics
        /// <summary>
        /// Same logged name as the other ResetStatistics overloads; the array is one element of the
        /// argument array.
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
                //Method invocation
                this.m_objInnerService.ResetStatistics(statistics);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region ResetStatistics
        /// <summary>
        /// Logs the categories enum, then forwards it.
        /// </summary>
        public override void ResetStatistics(StatisticCategories statistics)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
                //Method invocation
                this.m_objInnerService.ResetStatistics(statistics);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region ResetStatistics
        /// <summary>
        /// No arguments; null argument array and a completion record without a value.
        /// </summary>
        public override void ResetStatistics()
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
                //Method invocation
                this.m_objInnerService.ResetStatistics();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region Release
        /// <summary>
        /// Forwards Release. This class does not end tracing here; only Close and a failed Open
        /// call EndTrace.
        /// </summary>
        public override void Release()
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "Release", null);
                //Method invocation
                this.m_objInnerService.Release();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region DirectIO
        /// <summary>
        /// command and data are boxed with obj into the entry array. The returned DirectIOData is
        /// reported with the flag true, then returned.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "DirectIO", new object[] { command, data, obj });
                //Method invocation
                DirectIOData retVal = this.m_objInnerService.DirectIO(command, data, obj);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, retVal);
                return retVal;
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region Open
        /// <summary>
        /// Tracing is set up before the inner Open, so the helper knows the device and trace
        /// settings by the time this call is numbered and logged.
        /// </summary>
        public override void Open()
        {
            // Get the configuration value for trace  
            string traceFile = base.GetConfigurationProperty("mivolix.trace.file");
            // The size is read as text and parsed below.
            string traceValue = base.GetConfigurationProperty("mivolix.trace.max.size");
            // The switch is read as text and parsed below.
            string traceSwitch = base.GetConfigurationProperty("mivolix.tracing");

            // Conversion of configuration value
            int nTraceValue = 0;
            // Defaults used when a setting is missing or unparsable: size 0 and tracing off.
            bool isTraceSwitch = false;
            // All three settings must be present, or both defaults stand. StartTrace is still
            // called below, with tracing off and whatever file value was read.
            if (traceFile != null && traceValue != null && traceSwitch != null)
            {
                // Parsing order matters. Example: size "2048" and switch "true" give 2097152 bytes
                // with tracing on. Size "2048" with switch "1" leaves 2097152 set but tracing off,
                // because Boolean.Parse throws after the size has been stored.
                try
                {
                    // Trace max file size is needs to convert from kilo bytes to bytes
                    nTraceValue = int.Parse(traceValue) * 1024;
                    // Boolean.Parse accepts "true" or "false" in any letter case; any other text
                    // throws and is caught below.
                    isTraceSwitch = Boolean.Parse(traceSwitch);
                }
                catch
                {
                    // A size that is not an integer, or exceeds the int range, throws before the
                    // switch is parsed, so the size stays 0 and tracing is off.
                    isTraceSwitch = false;
                }
            }
			// LogicalName取得
            string logicalName = null;
            // Read without a null check; whatever comes back is passed on to the helper.
            logicalName = base.GetConfigurationProperty("LogicalName");
            // Must run before StartTrace so the trace is opened with the category, name and
            // logical name already known.
            this.m_objHelper.InitializeDeviceInformation(this.m_strDeviceCategory, this.m_strDeviceName, logicalName);
            // Start trace
            this.m_objHelper.StartTrace(isTraceSwitch, traceFile, nTraceValue);

            // Taken only after StartTrace, so whether Open gets a number depends on the trace mode
            // in effect once StartTrace has run.
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "Open", null);
                //Method invocation
                this.m_objInnerService.Open();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                // On a failed inner Open, tracing is ended right after the failure is logged, so
                // the trace started above does not stay active.
                this.m_objHelper.EndTrace();
                // The inner Open's exception reaches the caller after both the log record and
                // EndTrace.
                throw ex;
            }
        }
		#endregion

		#region Close
        /// <summary>
        /// EndTrace sits inside the try after the return record, so tracing ends only when the
        /// inner Close and the trace records all succeed.
        /// </summary>
        public override void Close()
        {
            // Numbered while tracing is still active, so Close itself is logged before EndTrace
            // shuts tracing down.
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "Close", null);
                //Method invocation
                this.m_objInnerService.Close();
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
                // Traceの終了
                this.m_objHelper.EndTrace();
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                // If the inner Close throws, the exception is logged and rethrown, and tracing is
                // left running because EndTrace is skipped.
                throw ex;
            }
        }
		#endregion

		#region Claim
        public override void Claim(int timeout)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "Claim", new object[] { timeout });
                //Method invocation
                this.m_objInnerService.Claim(timeout);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		#region CheckHealth
        public override string CheckHealth(HealthCheckLevel level)
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Trace information edit (Invoking the method)
                this.m_objHelper.CallMethod(lCallIndex, "CheckHealth", new object[] { level });
                //Method invocation
                string retVal = this.m_objInnerService.CheckHealth(level);
                //Trace information edit (Return from the method)
                this.m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, retVal);
                return retVal;
            }
            catch (Exception ex)
            {
                //Trace information edit (when error occurred)
                this.m_objHelper.ThrowException(lCallIndex, ex);
                throw ex;
            }
        }
		#endregion

		// ============================================================
		// Events
		#region OutputComplete
		public override event OutputCompleteEventHandler OutputCompleteEvent
        {
            // The inner event is hooked only when the private event has no subscribers yet, so the
            // relay handler is attached once however many clients subscribe.
            add
            {
                // Checked before the new handler is added; after the add the field is non-null and
                // later adds skip the hook.
                if (this.TraceOutputCompleteEvent == null)
                {
                    this.m_objInnerService.OutputCompleteEvent += new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
                // Subscribers are stored on the private event, not on the inner service, so each
                // notification passes through the tracing relay.
                TraceOutputCompleteEvent += value;
            }
            // Unhooks the inner event only after the last subscriber is gone.
            remove
            {
                TraceOutputCompleteEvent -= value;
                if (TraceOutputCompleteEvent == null)
                {
                    // A new delegate for the same target and method compares equal to the one
                    // added earlier, so this removes the original hook.
                    this.m_objInnerService.OutputCompleteEvent -= new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
                }
            }
        }

		/// <summary>
		/// Holds the client subscribers; it is null while none are registered, which is what the
		/// add and remove accessors test.
		/// </summary>
		private event OutputCompleteEventHandler TraceOutputCompleteEvent;

        /// <summary>
        /// Runs when the inner service raises the event. It logs the event, re-raises it to the
        /// subscribers and logs its end under one call number.
        /// </summary>
        private void m_objInnerService_OutputCompleteEvent( object sender, OutputCompleteEventArgs e )
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Traceイベントの発生を編集
                this.m_objHelper.FireEvent(lCallIndex, "OutputCompleteEvent", e);
                //イベントの発生
                if( TraceOutputCompleteEvent != null )
                {
					// sender is the inner service's sender, passed on unchanged, so subscribers
					// see that sender rather than this wrapper.
					TraceOutputCompleteEvent(sender, e);
                }
                // Traceイベント終了
                this.m_objHelper.EndEvent(lCallIndex, "OutputCompleteEvent", e);
            }
            catch( Exception ex )
            {
                //エラー発生時のTrace情報編集
                this.m_objHelper.ThrowException( lCallIndex, ex );
                // An exception from a subscriber is logged, skips EndEvent and is rethrown into
                // the inner service's raising code.
                throw ex;
            }
        }
		#endregion

		#region Error
		/// <summary>
		/// Same relay pattern as OutputCompleteEvent: hook the inner event on the first add and
		/// unhook it when the last subscriber is removed.
		/// </summary>
		public override event DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                // The hook is attached only while no subscriber is registered, so it is added
                // once.
                if (this.TraceErrorEvent == null)
                {
                    this.m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
                TraceErrorEvent += value;
            }
            remove
            {
                TraceErrorEvent -= value;
                // Tested after the removal, so the inner hook goes away exactly when the
                // subscriber list becomes empty.
                if (TraceErrorEvent == null)
                {
                    this.m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
                }
            }
        }

		/// <summary>
		/// Backing event for the client error subscribers; it is null while none are registered.
		/// </summary>
		private event DeviceErrorEventHandler TraceErrorEvent;

        /// <summary>
        /// Logs the error event, forwards it to the subscribers with the original sender and
        /// arguments, then logs its end.
        /// </summary>
        private void m_objInnerService_ErrorEvent( object sender, DeviceErrorEventArgs e )
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Traceイベントの発生を編集
                this.m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);
                //イベントの発生
                if( TraceErrorEvent != null )
                {
                    // The same DeviceErrorEventArgs instance goes to every subscriber after
                    // FireEvent has logged it.
                    TraceErrorEvent( sender, e );
                }
                // Traceイベント終了
                this.m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
            }
            catch( Exception ex )
            {
                //エラー発生時のTrace情報編集
                this.m_objHelper.ThrowException( lCallIndex, ex );
                // A failing subscriber's exception is logged and thrown back into the inner
                // service's raise path.
                throw ex;
            }
        }
		#endregion

		#region DirectIO
		/// <summary>
		/// Relay for DirectIO events, wired the same way as the other events.
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent
        {
            add
            {
                // The first subscriber triggers the single inner hook.
                if (this.TraceDirectIOEvent == null)
                {
                    this.m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
                TraceDirectIOEvent += value;
            }
            remove
            {
                TraceDirectIOEvent -= value;
                // The inner hook is dropped once the last subscriber is removed.
                if (TraceDirectIOEvent == null)
                {
                    this.m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
                }
            }
        }

		/// <summary>
		/// Backing event for the DirectIO subscribers; null means the inner event is not hooked.
		/// </summary>
		private event DirectIOEventHandler TraceDirectIOEvent;

        /// <summary>
        /// Logs the event, raises it to subscribers with the inner sender, then logs its end under
        /// the same number.
        /// </summary>
        private void m_objInnerService_DirectIOEvent( object sender, DirectIOEventArgs e )
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Traceイベントの発生を編集
                this.m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
                //イベントの発生
                if( TraceDirectIOEvent != null )
                {
                    // The same event arguments object reaches the trace helper and every
                    // subscriber.
                    TraceDirectIOEvent( sender, e );
                }
                // Traceイベント終了
                this.m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
            }
            catch( Exception ex )
            {
                //エラー発生時のTrace情報編集
                this.m_objHelper.ThrowException( lCallIndex, ex );
                // A subscriber's failure is logged, and EndEvent is skipped for this number before
                // the exception is rethrown.
                throw ex;
            }
        }
		#endregion

		#region StatusUpdate
		/// <summary>
		/// Status relay, wired like the other events.
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
        {
            add
            {
                // The hook is attached on the first subscription only.
                if (this.TraceStatusUpdateEvent == null)
                {
                    this.m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
                TraceStatusUpdateEvent += value;
            }
            remove
            {
                TraceStatusUpdateEvent -= value;
                // The inner hook is removed when the subscriber list becomes empty.
                if (TraceStatusUpdateEvent == null)
                {
                    this.m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
                }
            }
        }

		/// <summary>
		/// Backing event for the status subscribers.
		/// </summary>
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;

        /// <summary>
        /// Logs the status event, forwards it unchanged to subscribers and logs its end.
        /// </summary>
        private void m_objInnerService_StatusUpdateEvent( object sender, StatusUpdateEventArgs e )
        {
            long lCallIndex = this.GetCallIndex();
            try
            {
                // Traceイベントの発生を編集
                this.m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
                //イベントの発生
                if( TraceStatusUpdateEvent != null )
                {
                    // Subscribers receive the inner service's sender and arguments directly.
                    TraceStatusUpdateEvent( sender, e );
                }
                // Traceイベント終了
                this.m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
            }
            catch( Exception ex )
            {
                //エラー発生時のTrace情報編集
                this.m_objHelper.ThrowException( lCallIndex, ex );
                // A subscriber exception is logged and rethrown to the inner service after
                // EndEvent has been skipped.
                throw ex;
            }
        }
		#endregion

	}
}
