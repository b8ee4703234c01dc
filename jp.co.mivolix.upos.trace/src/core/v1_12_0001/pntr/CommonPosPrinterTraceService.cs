/*
 * Wraps an inner PosPrinter service object and forwards each overridden PosPrinter property,
 * method and event to it, writing trace records around the forwarded call through
 * CommonTraceServiceHelper. Each member follows the same sequence. It takes a call index from a
 * static counter shared by all instances, records the access with its arguments, and forwards to
 * m_objInnerService. It then records the result, or on an exception records it under the same
 * index and rethrows it. Open reads the trace settings from the configuration and starts the trace
 * before forwarding. Close ends the trace after a successful inner Close. Events raised by the
 * inner service are relayed to this object's subscribers, with a record before and after delivery.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
	/// <summary>
	/// Nothing in this class assigns m_objInnerService or m_strDeviceName, so a derived class has
	/// to set both before Open or any forwarded member is used. With a null inner service, a
	/// forwarded property or method throws NullReferenceException inside its try block; that
	/// exception is passed to ThrowException and rethrown. Adding an event handler touches the
	/// inner service outside any try block.
	/// </summary>
	public abstract class CommonPosPrinterTraceService : PosPrinter
	{

		//***************************
		// メンバ変数
		//***************************

		/// <summary>
		/// 内部的に使用するサービスオブジェクト
		/// </summary>
		protected PosPrinter m_objInnerService;

		/// <summary>
		/// トレース出力用ヘルパー
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper;

		/// <summary>
		/// Device Category
		/// </summary>
		protected string m_strDeviceCategory;

		/// <summary>
		/// Device name
		/// </summary>
		protected string m_strDeviceName;

		/// <summary>
		/// 関数呼出しの通番
		/// </summary>
		protected static Int64 g_lCallIndex;

		/// <summary>
		/// g_lCallIndex のロック用オブジェクト
		/// </summary>
		protected static object g_objCountLock;

		//***************************
		// プロテクトメソッド
		//***************************
		/// <summary>
		/// 呼出しの通番を取得する
		/// </summary>
		/// <returns>呼出しの通番</returns>
		protected static Int64 GetCallIndexCount() 
		{
			Int64 lCount;

			// The increment happens under g_objCountLock because ++ on a static Int64 is a
			// read-modify-write. Without the lock, two threads could interleave and hand out the
			// same index twice. The lock also keeps the 64-bit read and write whole on 32-bit
			// runtimes, where they are not atomic.
			lock (g_objCountLock)
			{
				// Pre-increment starts from the default 0, so the first traced call across all
				// instances gets 1 and the next gets 2. This method never returns 0, which leaves
				// 0 free to mean "not traced" in GetCallIndex.
				lCount = ++g_lCallIndex;
			}

			// Returns the local copy captured inside the lock, so the caller keeps its own number
			// even if another thread increments the counter right after the lock is released.
			return lCount;
		}

		//***************************
		// コンストラクタ
		//***************************
		static CommonPosPrinterTraceService() {

			// 初期化
			g_objCountLock = new object();

		}

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public CommonPosPrinterTraceService ()
		{
			// Each wrapper gets its own helper instance, while the call counter above is static
			// and shared. Open later configures this helper through InitializeDeviceInformation
			// and StartTrace.
			m_objHelper = new CommonTraceServiceHelper();
			// This fixed category string is passed to InitializeDeviceInformation in Open.
			// m_strDeviceName is not set here and reaches the helper with whatever value a derived
			// class gives it.
			m_strDeviceCategory = "PosPrinter";
		}
		/// <summary>
		/// The finalizer only drops the two references. It neither closes the inner service nor
		/// calls EndTrace, so the trace is ended only through Close or through the failure path of
		/// Open.
		/// </summary>
		~CommonPosPrinterTraceService() {
			m_objInnerService = null;
			m_objHelper = null;
		}

		//***************************
		// 保護メンバ
		//***************************
		/// <summary>
		/// 呼び出しインデックス（通番）を取得します
		/// </summary>
		/// <returns>呼び出しインデックス（通番）</returns>
		protected Int64 GetCallIndex() {

			// Defaults to 0, so when tracing is off every member still gets an index but the
			// shared counter does not advance.
			Int64 lCallIndex = 0;

			// Trace mode is asked for on each call rather than cached. The index therefore follows
			// whatever mode the helper reports at that moment, for example before and after
			// StartTrace in Open.
			if (m_objHelper.IsTraceMode())
				lCallIndex = GetCallIndexCount();

			return lCallIndex;

		}

		//***************************
		// プロパティ
		//***************************

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			// This is the getter sequence used by every traced property: take an index, announce
			// the read, read from the inner service, record the result, return it. On failure, the
			// same index ties the exception record to the announcement.
			get 
			{
				Int64 lIndex;

				// The index is taken outside the try block, so a failure while getting it (for
				// example a null helper) propagates without any trace record.
				lIndex = GetCallIndex();

				try
				{
					// The read is announced before the inner service is touched, so the trace
					// shows the access even when the inner getter throws.
					m_objHelper.CallGetProperty(lIndex, "CapCompareFirmwareVersion");

					// Nothing is cached by the wrapper; every access reads the inner service
					// again.
					bool ret = m_objInnerService.CapCompareFirmwareVersion;

					// This first group of page-mode and firmware properties converts the value to
					// its string form before recording it; a bool gives "True" or "False". Most
					// properties further down pass the value itself to ReturnFunction.
					string strRetValue = ret.ToString();
					// The getters pass true together with the value. Setters and void methods pass
					// false with null, so this flag separates records that carry a result from
					// those that do not.
					m_objHelper.ReturnFunction(lIndex,
						"CapCompareFirmwareVersion",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					// The exception is recorded under the announcement's index before anything
					// else. The same exception object is then rethrown, so the caller sees the
					// type the inner service threw.
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapConcurrentPageMode
		{
			// Same order as CapCompareFirmwareVersion. Moving the announcement after the inner
			// read would let a failing read produce an exception record with no matching
			// announcement.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapConcurrentPageMode");

					bool ret = m_objInnerService.CapConcurrentPageMode;

					// The bool is turned into "True" or "False" here, so ReturnFunction receives a
					// string for this property.
					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"CapConcurrentPageMode",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecPageMode
		{
			// Forwards the receipt page-mode capability unchanged. Only its string form goes into
			// the trace.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecPageMode");

					// If the inner getter throws, execution jumps to the catch block and no
					// ReturnFunction record is written for this index.
					bool ret = m_objInnerService.CapRecPageMode;

					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"CapRecPageMode",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpPageMode
		{
			// Slip counterpart of CapRecPageMode, with the same string conversion before
			// recording.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpPageMode");

					bool ret = m_objInnerService.CapSlpPageMode;

					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"CapSlpPageMode",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapUpdateFirmware
		{
			// The firmware-update capability is read live from the inner service on each access. A
			// caller that checks it before UpdateFirmware therefore produces two separate numbered
			// records.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapUpdateFirmware");

					bool ret = m_objInnerService.CapUpdateFirmware;

					// Converted to text before recording, like the rest of this first group.
					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"CapUpdateFirmware",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Point PageModeArea
		{
			// Point is a struct and is passed to ReturnFunction as the value itself, boxed, not as
			// a string. How it is rendered is left to the helper.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PageModeArea");

					Point ret = m_objInnerService.PageModeArea;

					// Unlike the bool and enum page-mode properties around it, this call hands
					// over the Point directly.
					m_objHelper.ReturnFunction(lIndex,
						"PageModeArea",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PageModeDescriptors PageModeDescriptor
		{
			// The enum result is recorded through ToString, which gives the member name, or the
			// number when the value matches no defined member.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PageModeDescriptor");

					PageModeDescriptors ret = m_objInnerService.PageModeDescriptor;

					// If the inner service returns a combination of values that has no single
					// name, the recorded text depends on how the enum is declared.
					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"PageModeDescriptor",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int PageModeHorizontalPosition
		{
			// This read/write property has two accessors, each taking its own call index. Reading
			// and then writing the position produces two unrelated record pairs.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PageModeHorizontalPosition");

					int ret = m_objInnerService.PageModeHorizontalPosition;

					// int.ToString() formats with the current culture, so the recorded text of a
					// negative position follows that culture's sign format.
					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"PageModeHorizontalPosition",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			// Setter sequence: announce the requested value, assign it to the inner service, then
			// record completion with false and null. If the inner setter rejects the value, the
			// announcement is followed by an exception record instead.
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested value is converted to a string for CallSetProperty. Other
					// setters further down pass the value itself.
					m_objHelper.CallSetProperty(lIndex, "PageModeHorizontalPosition", value.ToString());

					// Assigned only after the announcement, so the trace shows the value that was
					// asked for even when the inner service refuses it.
					m_objInnerService.PageModeHorizontalPosition = value;

					// False and null because a setter has no result to report.
					m_objHelper.ReturnFunction(lIndex,
						"PageModeHorizontalPosition",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Rectangle PageModePrintArea
		{
			// Rectangle is a struct and, like PageModeArea, is passed boxed to ReturnFunction
			// without string conversion.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PageModePrintArea");

					Rectangle ret = m_objInnerService.PageModePrintArea;

					m_objHelper.ReturnFunction(lIndex,
						"PageModePrintArea",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			// Unlike the neighbouring page-mode setters, the Rectangle is passed to
			// CallSetProperty as the value itself, so its text form is decided by the helper.
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lIndex, "PageModePrintArea", value);

					// The inner service receives the same Rectangle value that was announced.
					m_objInnerService.PageModePrintArea = value;

					m_objHelper.ReturnFunction(lIndex,
						"PageModePrintArea",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PageModePrintDirection PageModePrintDirection
		{
			// The direction enum is recorded by name through ToString, as with PageModeDescriptor.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PageModePrintDirection");

					PageModePrintDirection ret = m_objInnerService.PageModePrintDirection;

					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"PageModePrintDirection",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The setter announces the enum name, not its number, so the trace shows the
					// symbolic direction that was requested.
					m_objHelper.CallSetProperty(lIndex, "PageModePrintDirection", value.ToString());

					m_objInnerService.PageModePrintDirection = value;

					m_objHelper.ReturnFunction(lIndex,
						"PageModePrintDirection",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterStation PageModeStation
		{
			// The station getter reports the enum by name. PrinterStation is also used as a
			// parameter by many print methods below.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PageModeStation");

					PrinterStation ret = m_objInnerService.PageModeStation;

					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"PageModeStation",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested station is recorded as text before the inner assignment; a
					// rejected station still appears in the trace, followed by the exception
					// record.
					m_objHelper.CallSetProperty(lIndex, "PageModeStation", value.ToString());

					m_objInnerService.PageModeStation = value;

					m_objHelper.ReturnFunction(lIndex,
						"PageModeStation",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int PageModeVerticalPosition
		{
			// Vertical counterpart of PageModeHorizontalPosition, with identical getter and setter
			// handling.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PageModeVerticalPosition");

					int ret = m_objInnerService.PageModeVerticalPosition;

					string strRetValue = ret.ToString();
					m_objHelper.ReturnFunction(lIndex,
						"PageModeVerticalPosition",
						true, strRetValue);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The value is converted with ToString before announcement, matching the
					// horizontal setter.
					m_objHelper.CallSetProperty(lIndex, "PageModeVerticalPosition", value.ToString());

					m_objInnerService.PageModeVerticalPosition = value;

					m_objHelper.ReturnFunction(lIndex,
						"PageModeVerticalPosition",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		//***************************
		// メソッド
		//***************************
		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ClearPrintArea()
		{
			// Void methods with no arguments follow the call sequence: announce with null
			// arguments, call the inner service, record the end.
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Null stands for "no arguments" in the announcement.
				m_objHelper.CallMethod(lIndex, "ClearPrintArea", null);

				 m_objInnerService.ClearPrintArea();

				// This early group of page-mode and firmware methods closes with CallEndMethod.
				// Methods further down close with ReturnFunction(false, null) instead.
				m_objHelper.CallEndMethod(lIndex, "ClearPrintArea", null);

			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			// The only method in this group that returns a value. The result is recorded with
			// CallEndMethod together with the file name.
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The file name is passed to the helper unchanged, including null.
				m_objHelper.CallMethod(lIndex, "CompareFirmwareVersion", firmwareFileName);

				CompareFirmwareResult objResult = m_objInnerService.CompareFirmwareVersion(firmwareFileName);

				// Both the argument and the result go into the end record, so one line can pair
				// the file that was compared with its outcome.
				m_objHelper.CallEndMethod(lIndex, "CompareFirmwareVersion", firmwareFileName, objResult);

				// The inner service's result object is returned unchanged to the caller.
				return objResult; 
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void PageModePrint(PageModePrintControl control)
		{
			// The control value is converted to text once for the announcement and once again for
			// the end record.
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lIndex, "PageModePrint", control.ToString());

				 // The inner service receives the original enum value, not the text used in the
				 // trace.
				 m_objInnerService.PageModePrint(control);

				m_objHelper.CallEndMethod(lIndex, "PageModePrint", control.ToString());

			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void UpdateFirmware(string firmwareFileName)
		{
			// The end record repeats the file name, so a long-running update shows which file it
			// started and finished with.
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lIndex, "UpdateFirmware", firmwareFileName);

				 m_objInnerService.UpdateFirmware(firmwareFileName);

				m_objHelper.CallEndMethod(lIndex, "UpdateFirmware", firmwareFileName);

			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		
		//***************************
		// プロパティ
		//***************************

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override CharacterSetCapability CapCharacterSet
		{
			// From this getter onward, ReturnFunction receives the value itself rather than a
			// string. CharacterSetCapability is handed over boxed.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapCharacterSet");

					// Read directly from the inner service; the wrapper keeps no copy between
					// calls.
					CharacterSetCapability ret = m_objInnerService.CapCharacterSet;

					m_objHelper.ReturnFunction(lIndex,
						"CapCharacterSet",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapConcurrentJrnRec
		{
			// The bool is passed to ReturnFunction boxed. Unlike the first group, no ToString
			// happens here.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapConcurrentJrnRec");

					// An exception from this getter skips ReturnFunction and goes straight to the
					// catch block with the same index.
					bool ret = m_objInnerService.CapConcurrentJrnRec;

					m_objHelper.ReturnFunction(lIndex,
						"CapConcurrentJrnRec",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapConcurrentJrnSlp
		{
			// Same structure as CapConcurrentJrnRec, with the journal-slip capability forwarded
			// unchanged.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapConcurrentJrnSlp");

					bool ret = m_objInnerService.CapConcurrentJrnSlp;

					m_objHelper.ReturnFunction(lIndex,
						"CapConcurrentJrnSlp",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapConcurrentRecSlp
		{
			// The receipt-slip capability is read fresh on each access; repeated reads each
			// consume a counter value when tracing is on.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapConcurrentRecSlp");

					bool ret = m_objInnerService.CapConcurrentRecSlp;

					m_objHelper.ReturnFunction(lIndex,
						"CapConcurrentRecSlp",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapCoverSensor
		{
			// The cover-sensor capability is a plain pass-through. The wrapper adds only the
			// announcement and result records.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapCoverSensor");

					bool ret = m_objInnerService.CapCoverSensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapCoverSensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapMapCharacterSet
		{
			// The getter of the capability flag; the writable MapCharacterSet further down is
			// traced separately.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapMapCharacterSet");

					bool ret = m_objInnerService.CapMapCharacterSet;

					m_objHelper.ReturnFunction(lIndex,
						"CapMapCharacterSet",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapTransaction
		{
			// The transaction capability is read live. TransactionPrint below forwards to the
			// inner service regardless of this value.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapTransaction");

					bool ret = m_objInnerService.CapTransaction;

					m_objHelper.ReturnFunction(lIndex,
						"CapTransaction",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnPresent
		{
			// Journal presence is passed through as reported by the inner service; the
			// journal-related getters below do not check it first.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnPresent");

					bool ret = m_objInnerService.CapJrnPresent;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnPresent",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrn2Color
		{
			// Boxed bool goes to ReturnFunction. The getter has no setter, so only read records
			// appear for it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrn2Color");

					bool ret = m_objInnerService.CapJrn2Color;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrn2Color",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnBold
		{
			// Same sequence as the other journal capability getters, with no conversion of the
			// value.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnBold");

					bool ret = m_objInnerService.CapJrnBold;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnBold",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnDHigh
		{
			// The double-high journal capability is forwarded unchanged and recorded as a boxed
			// bool.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnDHigh");

					bool ret = m_objInnerService.CapJrnDHigh;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnDHigh",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnDWide
		{
			// The double-wide journal capability is forwarded and recorded without string
			// conversion.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnDWide");

					bool ret = m_objInnerService.CapJrnDWide;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnDWide",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnDWideDHigh
		{
			// The combined double-wide and double-high capability is read in its own call, not
			// derived from the two separate flags above.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnDWideDHigh");

					bool ret = m_objInnerService.CapJrnDWideDHigh;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnDWideDHigh",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnEmptySensor
		{
			// The journal empty-sensor capability is a direct pass-through, recorded with true and
			// its value.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnEmptySensor");

					bool ret = m_objInnerService.CapJrnEmptySensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnEmptySensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnItalic
		{
			// The italic capability is forwarded unchanged. A failure inside the inner getter is
			// recorded and rethrown with the same index.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnItalic");

					bool ret = m_objInnerService.CapJrnItalic;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnItalic",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnNearEndSensor
		{
			// The near-end sensor capability is read directly; the JrnNearEnd status further down
			// is a separate call with its own index.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnNearEndSensor");

					bool ret = m_objInnerService.CapJrnNearEndSensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnNearEndSensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapJrnUnderline
		{
			// The underline capability for the journal is forwarded with the standard getter
			// sequence.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnUnderline");

					bool ret = m_objInnerService.CapJrnUnderline;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnUnderline",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterCartridgeSensors CapJrnCartridgeSensor
		{
			// The enum result is passed boxed to ReturnFunction, not as its name. Whether the
			// record shows a name or a number depends on the helper.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnCartridgeSensor");

					// Read from the inner service on every access.
					PrinterCartridgeSensors ret = m_objInnerService.CapJrnCartridgeSensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnCartridgeSensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterColors CapJrnColor
		{
			// The journal colour capability is an enum handed over unconverted, unlike the
			// page-mode enums in the first group.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapJrnColor");

					PrinterColors ret = m_objInnerService.CapJrnColor;

					m_objHelper.ReturnFunction(lIndex,
						"CapJrnColor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecPresent
		{
			// Receipt presence is forwarded as reported. None of the receipt getters below
			// consults it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecPresent");

					bool ret = m_objInnerService.CapRecPresent;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecPresent",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRec2Color
		{
			// The two-colour receipt capability is passed through and recorded as a boxed bool.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRec2Color");

					bool ret = m_objInnerService.CapRec2Color;

					m_objHelper.ReturnFunction(lIndex,
						"CapRec2Color",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecBarCode
		{
			// The receipt barcode capability is a direct pass-through. PrintBarCode further down
			// is forwarded without checking it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecBarCode");

					bool ret = m_objInnerService.CapRecBarCode;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecBarCode",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecBitmap
		{
			// The receipt bitmap capability is read live. PrintBitmap and PrintMemoryBitmap are
			// forwarded independently of it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecBitmap");

					bool ret = m_objInnerService.CapRecBitmap;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecBitmap",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecBold
		{
			// Same getter sequence; the value is neither converted nor cached.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecBold");

					bool ret = m_objInnerService.CapRecBold;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecBold",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecDHigh
		{
			// The double-high receipt capability is forwarded with the standard record pair.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecDHigh");

					bool ret = m_objInnerService.CapRecDHigh;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecDHigh",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecDWide
		{
			// The double-wide receipt capability is forwarded; a failure yields only the
			// announcement and the exception record.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecDWide");

					bool ret = m_objInnerService.CapRecDWide;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecDWide",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecDWideDHigh
		{
			// The combined receipt size capability is its own inner call, separate from
			// CapRecDHigh and CapRecDWide.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecDWideDHigh");

					bool ret = m_objInnerService.CapRecDWideDHigh;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecDWideDHigh",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecEmptySensor
		{
			// The receipt empty-sensor capability is read from the inner service and recorded
			// unchanged.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecEmptySensor");

					bool ret = m_objInnerService.CapRecEmptySensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecEmptySensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecItalic
		{
			// The italic capability for the receipt is a plain pass-through with its own call
			// index.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecItalic");

					bool ret = m_objInnerService.CapRecItalic;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecItalic",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecLeft90
		{
			// The left-rotation capability is forwarded. RotatePrint below is forwarded without
			// consulting it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecLeft90");

					bool ret = m_objInnerService.CapRecLeft90;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecLeft90",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecNearEndSensor
		{
			// The receipt near-end sensor capability is forwarded; the RecNearEnd status getter is
			// a separate traced call.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecNearEndSensor");

					bool ret = m_objInnerService.CapRecNearEndSensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecNearEndSensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecPaperCut
		{
			// The paper-cut capability is read directly. CutPaper is forwarded regardless of its
			// value.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecPaperCut");

					bool ret = m_objInnerService.CapRecPaperCut;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecPaperCut",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecRight90
		{
			// The right-rotation capability is forwarded with the same sequence as CapRecLeft90.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecRight90");

					bool ret = m_objInnerService.CapRecRight90;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecRight90",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecRotate180
		{
			// The 180-degree rotation capability is recorded as a boxed bool.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecRotate180");

					bool ret = m_objInnerService.CapRecRotate180;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecRotate180",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecStamp
		{
			// The stamp capability is forwarded unchanged, and the value reaches the caller
			// exactly as the inner service returned it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecStamp");

					bool ret = m_objInnerService.CapRecStamp;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecStamp",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapRecUnderline
		{
			// The receipt underline capability is a plain pass-through.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecUnderline");

					bool ret = m_objInnerService.CapRecUnderline;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecUnderline",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterCartridgeSensors CapRecCartridgeSensor
		{
			// The receipt cartridge-sensor enum is passed boxed to ReturnFunction, like the
			// journal version.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecCartridgeSensor");

					PrinterCartridgeSensors ret = m_objInnerService.CapRecCartridgeSensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecCartridgeSensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterColors CapRecColor
		{
			// The receipt colour capability is an enum, recorded without conversion.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecColor");

					PrinterColors ret = m_objInnerService.CapRecColor;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecColor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterMarkFeeds CapRecMarkFeed
		{
			// The mark-feed capability is forwarded. MarkFeed further down sends its argument to
			// the inner service without comparing it with this value.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapRecMarkFeed");

					PrinterMarkFeeds ret = m_objInnerService.CapRecMarkFeed;

					m_objHelper.ReturnFunction(lIndex,
						"CapRecMarkFeed",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpPresent
		{
			// Slip presence is forwarded as reported. The slip getters below do not depend on it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpPresent");

					bool ret = m_objInnerService.CapSlpPresent;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpPresent",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpFullSlip
		{
			// The full-slip capability is read from the inner service on each access.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpFullSlip");

					bool ret = m_objInnerService.CapSlpFullSlip;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpFullSlip",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlp2Color
		{
			// The two-colour slip capability is recorded as a boxed bool.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlp2Color");

					bool ret = m_objInnerService.CapSlp2Color;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlp2Color",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpBarCode
		{
			// The slip barcode capability is a direct pass-through.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpBarCode");

					bool ret = m_objInnerService.CapSlpBarCode;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpBarCode",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpBitmap
		{
			// The slip bitmap capability is forwarded with the standard getter records.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpBitmap");

					bool ret = m_objInnerService.CapSlpBitmap;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpBitmap",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpBold
		{
			// The bold slip capability is forwarded unchanged.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpBold");

					bool ret = m_objInnerService.CapSlpBold;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpBold",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpDHigh
		{
			// The double-high slip capability is forwarded; an inner failure produces the
			// exception record under this call's index.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpDHigh");

					bool ret = m_objInnerService.CapSlpDHigh;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpDHigh",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpDWide
		{
			// The double-wide slip capability is forwarded with no conversion.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpDWide");

					bool ret = m_objInnerService.CapSlpDWide;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpDWide",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpDWideDHigh
		{
			// The combined slip size capability is a separate inner read from the two
			// single-direction flags.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpDWideDHigh");

					bool ret = m_objInnerService.CapSlpDWideDHigh;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpDWideDHigh",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpEmptySensor
		{
			// The slip empty-sensor capability is forwarded and recorded.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpEmptySensor");

					bool ret = m_objInnerService.CapSlpEmptySensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpEmptySensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpItalic
		{
			// The italic slip capability is a pass-through.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpItalic");

					bool ret = m_objInnerService.CapSlpItalic;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpItalic",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpLeft90
		{
			// The left-rotation slip capability is forwarded, matching the receipt version.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpLeft90");

					bool ret = m_objInnerService.CapSlpLeft90;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpLeft90",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpNearEndSensor
		{
			// The slip near-end sensor capability is read live; SlpNearEnd below is its own call.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpNearEndSensor");

					bool ret = m_objInnerService.CapSlpNearEndSensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpNearEndSensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpRight90
		{
			// The right-rotation slip capability is forwarded.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpRight90");

					bool ret = m_objInnerService.CapSlpRight90;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpRight90",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpRotate180
		{
			// The 180-degree slip rotation capability is recorded as a boxed bool.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpRotate180");

					bool ret = m_objInnerService.CapSlpRotate180;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpRotate180",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpUnderline
		{
			// The underline slip capability is forwarded.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpUnderline");

					bool ret = m_objInnerService.CapSlpUnderline;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpUnderline",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapSlpBothSidesPrint
		{
			// The two-sided printing capability is forwarded. ChangePrintSide and SlpPrintSide
			// below are traced independently of it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpBothSidesPrint");

					bool ret = m_objInnerService.CapSlpBothSidesPrint;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpBothSidesPrint",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterCartridgeSensors CapSlpCartridgeSensor
		{
			// The slip cartridge-sensor enum is handed to the helper unconverted.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpCartridgeSensor");

					PrinterCartridgeSensors ret = m_objInnerService.CapSlpCartridgeSensor;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpCartridgeSensor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterColors CapSlpColor
		{
			// The slip colour capability enum is forwarded and recorded boxed.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapSlpColor");

					PrinterColors ret = m_objInnerService.CapSlpColor;

					m_objHelper.ReturnFunction(lIndex,
						"CapSlpColor",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool AsyncMode
		{
			// The AsyncMode getter and setter each take a separate call index.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "AsyncMode");

					bool ret = m_objInnerService.AsyncMode;

					m_objHelper.ReturnFunction(lIndex,
						"AsyncMode",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			// From here on, setters pass the value itself to CallSetProperty rather than its
			// string form.
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested mode is announced before assignment, so a rejected change is
					// still visible in the trace.
					m_objHelper.CallSetProperty(lIndex, "AsyncMode", value);

					// The inner service holds the actual mode. The wrapper keeps no copy, so the
					// getter always reflects the inner value.
					m_objInnerService.AsyncMode = value;

					// A setter has no result, hence false and null.
					m_objHelper.ReturnFunction(lIndex,
						"AsyncMode",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterCartridgeNotify CartridgeNotify
		{
			// The cartridge notification enum is recorded boxed on read.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CartridgeNotify");

					PrinterCartridgeNotify ret = m_objInnerService.CartridgeNotify;

					m_objHelper.ReturnFunction(lIndex,
						"CartridgeNotify",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The enum is announced as the value itself, unlike the page-mode setters,
					// which convert to text.
					m_objHelper.CallSetProperty(lIndex, "CartridgeNotify", value);

					m_objInnerService.CartridgeNotify = value;

					m_objHelper.ReturnFunction(lIndex,
						"CartridgeNotify",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int CharacterSet
		{
			// The current character set number is passed through as an int and recorded boxed.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CharacterSet");

					int ret = m_objInnerService.CharacterSet;

					m_objHelper.ReturnFunction(lIndex,
						"CharacterSet",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested character set is announced before the inner service validates
					// it; an invalid number shows as announcement plus exception record.
					m_objHelper.CallSetProperty(lIndex, "CharacterSet", value);

					m_objInnerService.CharacterSet = value;

					m_objHelper.ReturnFunction(lIndex,
						"CharacterSet",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int[] CharacterSetList
		{
			// The array reference from the inner service is returned to the caller and passed to
			// ReturnFunction. This wrapper makes no copy of it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CharacterSetList");

					int[] ret = m_objInnerService.CharacterSetList;

					m_objHelper.ReturnFunction(lIndex,
						"CharacterSetList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CoverOpen
		{
			// Cover state is read from the inner service on each access, so two reads can differ
			// if the cover moves between them.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CoverOpen");

					bool ret = m_objInnerService.CoverOpen;

					m_objHelper.ReturnFunction(lIndex,
						"CoverOpen",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterErrorLevel ErrorLevel
		{
			// The error level is forwarded as an enum and recorded unconverted.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "ErrorLevel");

					PrinterErrorLevel ret = m_objInnerService.ErrorLevel;

					m_objHelper.ReturnFunction(lIndex,
						"ErrorLevel",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterStation ErrorStation
		{
			// The error station enum is passed boxed to ReturnFunction.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "ErrorStation");

					PrinterStation ret = m_objInnerService.ErrorStation;

					m_objHelper.ReturnFunction(lIndex,
						"ErrorStation",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override string ErrorString
		{
			// The string may be null or empty as the inner service returns it; it is recorded and
			// returned unchanged.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "ErrorString");

					string ret = m_objInnerService.ErrorString;

					m_objHelper.ReturnFunction(lIndex,
						"ErrorString",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override string[] FontTypefaceList
		{
			// The typeface array reference is shared between the trace call and the caller; the
			// wrapper does not duplicate it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "FontTypefaceList");

					string[] ret = m_objInnerService.FontTypefaceList;

					m_objHelper.ReturnFunction(lIndex,
						"FontTypefaceList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool FlagWhenIdle
		{
			// The FlagWhenIdle getter and setter are traced separately.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "FlagWhenIdle");

					bool ret = m_objInnerService.FlagWhenIdle;

					m_objHelper.ReturnFunction(lIndex,
						"FlagWhenIdle",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The bool is announced as is; the inner service decides what setting it does.
					m_objHelper.CallSetProperty(lIndex, "FlagWhenIdle", value);

					m_objInnerService.FlagWhenIdle = value;

					m_objHelper.ReturnFunction(lIndex,
						"FlagWhenIdle",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool MapCharacterSet
		{
			// The current mapping flag is read from the inner service, separate from the
			// CapMapCharacterSet capability above.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "MapCharacterSet");

					bool ret = m_objInnerService.MapCharacterSet;

					m_objHelper.ReturnFunction(lIndex,
						"MapCharacterSet",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The request is announced before forwarding, so the trace shows attempts the
					// inner service rejects.
					m_objHelper.CallSetProperty(lIndex, "MapCharacterSet", value);

					m_objInnerService.MapCharacterSet = value;

					m_objHelper.ReturnFunction(lIndex,
						"MapCharacterSet",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override MapMode MapMode
		{
			// The MapMode enum is forwarded and recorded without conversion.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "MapMode");

					MapMode ret = m_objInnerService.MapMode;

					m_objHelper.ReturnFunction(lIndex,
						"MapMode",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The mapping mode is announced as an enum value before the inner assignment.
					m_objHelper.CallSetProperty(lIndex, "MapMode", value);

					m_objInnerService.MapMode = value;

					m_objHelper.ReturnFunction(lIndex,
						"MapMode",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Rotation RotateSpecial
		{
			// The Rotation value is forwarded as the inner service reports it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RotateSpecial");

					Rotation ret = m_objInnerService.RotateSpecial;

					m_objHelper.ReturnFunction(lIndex,
						"RotateSpecial",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested rotation is announced before the inner service applies it.
					m_objHelper.CallSetProperty(lIndex, "RotateSpecial", value);

					m_objInnerService.RotateSpecial = value;

					m_objHelper.ReturnFunction(lIndex,
						"RotateSpecial",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int JrnLineChars
		{
			// Journal line characters are read as an int and recorded boxed.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnLineChars");

					int ret = m_objInnerService.JrnLineChars;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineChars",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The value is announced first; the inner service is the only place that
					// checks the range.
					m_objHelper.CallSetProperty(lIndex, "JrnLineChars", value);

					m_objInnerService.JrnLineChars = value;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineChars",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int[] JrnLineCharsList
		{
			// The list array reference is passed through without copying by the wrapper.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnLineCharsList");

					int[] ret = m_objInnerService.JrnLineCharsList;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineCharsList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int JrnLineHeight
		{
			// Journal line height is forwarded as an int.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnLineHeight");

					int ret = m_objInnerService.JrnLineHeight;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineHeight",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested height is announced before assignment, so an out-of-range
					// request leaves an announcement and an exception record.
					m_objHelper.CallSetProperty(lIndex, "JrnLineHeight", value);

					m_objInnerService.JrnLineHeight = value;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineHeight",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int JrnLineSpacing
		{
			// Journal line spacing is read live from the inner service.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnLineSpacing");

					int ret = m_objInnerService.JrnLineSpacing;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineSpacing",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The spacing is forwarded after announcement; there is no local validation.
					m_objHelper.CallSetProperty(lIndex, "JrnLineSpacing", value);

					m_objInnerService.JrnLineSpacing = value;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineSpacing",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int JrnLineWidth
		{
			// This getter has no setter, so only read records appear for JrnLineWidth.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnLineWidth");

					int ret = m_objInnerService.JrnLineWidth;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLineWidth",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool JrnLetterQuality
		{
			// The letter-quality flag is forwarded in both directions.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnLetterQuality");

					bool ret = m_objInnerService.JrnLetterQuality;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLetterQuality",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The bool is announced as the value itself before the inner assignment.
					m_objHelper.CallSetProperty(lIndex, "JrnLetterQuality", value);

					m_objInnerService.JrnLetterQuality = value;

					m_objHelper.ReturnFunction(lIndex,
						"JrnLetterQuality",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool JrnEmpty
		{
			// The journal empty status is read fresh on every access.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnEmpty");

					bool ret = m_objInnerService.JrnEmpty;

					m_objHelper.ReturnFunction(lIndex,
						"JrnEmpty",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool JrnNearEnd
		{
			// The near-end status is forwarded without comparison to CapJrnNearEndSensor.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnNearEnd");

					bool ret = m_objInnerService.JrnNearEnd;

					m_objHelper.ReturnFunction(lIndex,
						"JrnNearEnd",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterCartridgeStates JrnCartridgeState
		{
			// The cartridge state enum is forwarded and recorded boxed.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnCartridgeState");

					PrinterCartridgeStates ret = m_objInnerService.JrnCartridgeState;

					m_objHelper.ReturnFunction(lIndex,
						"JrnCartridgeState",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterColors JrnCurrentCartridge
		{
			// The current journal cartridge is readable and writable, with separate call indices.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "JrnCurrentCartridge");

					PrinterColors ret = m_objInnerService.JrnCurrentCartridge;

					m_objHelper.ReturnFunction(lIndex,
						"JrnCurrentCartridge",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested cartridge colour is announced before the inner service accepts
					// or rejects it.
					m_objHelper.CallSetProperty(lIndex, "JrnCurrentCartridge", value);

					m_objInnerService.JrnCurrentCartridge = value;

					m_objHelper.ReturnFunction(lIndex,
						"JrnCurrentCartridge",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int RecLineChars
		{
			// Receipt line characters are read as an int.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecLineChars");

					int ret = m_objInnerService.RecLineChars;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineChars",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The value reaches the inner service after announcement, with no local
					// checks.
					m_objHelper.CallSetProperty(lIndex, "RecLineChars", value);

					m_objInnerService.RecLineChars = value;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineChars",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int[] RecLineCharsList
		{
			// The receipt line-character list array is returned by reference as received.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecLineCharsList");

					int[] ret = m_objInnerService.RecLineCharsList;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineCharsList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int RecLineHeight
		{
			// Receipt line height is forwarded unchanged.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecLineHeight");

					int ret = m_objInnerService.RecLineHeight;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineHeight",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// Announced before assignment so rejected heights appear in the trace.
					m_objHelper.CallSetProperty(lIndex, "RecLineHeight", value);

					m_objInnerService.RecLineHeight = value;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineHeight",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int RecLineSpacing
		{
			// Receipt line spacing is read from the inner service.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecLineSpacing");

					int ret = m_objInnerService.RecLineSpacing;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineSpacing",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The spacing value is announced, then assigned to the inner service.
					m_objHelper.CallSetProperty(lIndex, "RecLineSpacing", value);

					m_objInnerService.RecLineSpacing = value;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineSpacing",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int RecLineWidth
		{
			// Read-only receipt line width; only read records are produced.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecLineWidth");

					int ret = m_objInnerService.RecLineWidth;

					m_objHelper.ReturnFunction(lIndex,
						"RecLineWidth",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool RecLetterQuality
		{
			// The receipt letter-quality flag is traced in both accessors.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecLetterQuality");

					bool ret = m_objInnerService.RecLetterQuality;

					m_objHelper.ReturnFunction(lIndex,
						"RecLetterQuality",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The value is announced before forwarding.
					m_objHelper.CallSetProperty(lIndex, "RecLetterQuality", value);

					m_objInnerService.RecLetterQuality = value;

					m_objHelper.ReturnFunction(lIndex,
						"RecLetterQuality",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool RecEmpty
		{
			// The receipt empty status is a live read from the inner service.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecEmpty");

					bool ret = m_objInnerService.RecEmpty;

					m_objHelper.ReturnFunction(lIndex,
						"RecEmpty",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool RecNearEnd
		{
			// The receipt near-end status is forwarded as reported.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecNearEnd");

					bool ret = m_objInnerService.RecNearEnd;

					m_objHelper.ReturnFunction(lIndex,
						"RecNearEnd",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int RecSidewaysMaxLines
		{
			// The sideways line limit is read from the inner service on each call.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecSidewaysMaxLines");

					int ret = m_objInnerService.RecSidewaysMaxLines;

					m_objHelper.ReturnFunction(lIndex,
						"RecSidewaysMaxLines",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int RecSidewaysMaxChars
		{
			// The sideways character limit is forwarded as an int.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecSidewaysMaxChars");

					int ret = m_objInnerService.RecSidewaysMaxChars;

					m_objHelper.ReturnFunction(lIndex,
						"RecSidewaysMaxChars",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int RecLinesToPaperCut
		{
			// Lines to paper cut is forwarded as an int; no local calculation is done.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecLinesToPaperCut");

					int ret = m_objInnerService.RecLinesToPaperCut;

					m_objHelper.ReturnFunction(lIndex,
						"RecLinesToPaperCut",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Rotation[] RecBarCodeRotationList
		{
			// The Rotation array is returned by reference and passed to ReturnFunction as the same
			// object.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecBarCodeRotationList");

					Rotation[] ret = m_objInnerService.RecBarCodeRotationList;

					m_objHelper.ReturnFunction(lIndex,
						"RecBarCodeRotationList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Rotation[] RecBitmapRotationList
		{
			// The bitmap rotation list array is passed through the same way as the barcode list.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecBitmapRotationList");

					Rotation[] ret = m_objInnerService.RecBitmapRotationList;

					m_objHelper.ReturnFunction(lIndex,
						"RecBitmapRotationList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterCartridgeStates RecCartridgeState
		{
			// The receipt cartridge state enum is recorded boxed.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecCartridgeState");

					PrinterCartridgeStates ret = m_objInnerService.RecCartridgeState;

					m_objHelper.ReturnFunction(lIndex,
						"RecCartridgeState",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterColors RecCurrentCartridge
		{
			// The current receipt cartridge is traced on read and write.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "RecCurrentCartridge");

					PrinterColors ret = m_objInnerService.RecCurrentCartridge;

					m_objHelper.ReturnFunction(lIndex,
						"RecCurrentCartridge",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested colour is announced before the inner assignment.
					m_objHelper.CallSetProperty(lIndex, "RecCurrentCartridge", value);

					m_objInnerService.RecCurrentCartridge = value;

					m_objHelper.ReturnFunction(lIndex,
						"RecCurrentCartridge",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpLineChars
		{
			// Slip line characters are read as an int.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpLineChars");

					int ret = m_objInnerService.SlpLineChars;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineChars",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// Announced before forwarding; the inner service decides whether the value is
					// valid.
					m_objHelper.CallSetProperty(lIndex, "SlpLineChars", value);

					m_objInnerService.SlpLineChars = value;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineChars",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int[] SlpLineCharsList
		{
			// The slip line-character list array is shared with the caller as received.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpLineCharsList");

					int[] ret = m_objInnerService.SlpLineCharsList;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineCharsList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpLineHeight
		{
			// Slip line height is forwarded unchanged.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpLineHeight");

					int ret = m_objInnerService.SlpLineHeight;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineHeight",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested slip line height is announced first.
					m_objHelper.CallSetProperty(lIndex, "SlpLineHeight", value);

					m_objInnerService.SlpLineHeight = value;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineHeight",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpLineSpacing
		{
			// Slip line spacing is read live.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpLineSpacing");

					int ret = m_objInnerService.SlpLineSpacing;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineSpacing",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The spacing is forwarded after its announcement.
					m_objHelper.CallSetProperty(lIndex, "SlpLineSpacing", value);

					m_objInnerService.SlpLineSpacing = value;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineSpacing",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpLineWidth
		{
			// Read-only slip line width.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpLineWidth");

					int ret = m_objInnerService.SlpLineWidth;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLineWidth",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool SlpLetterQuality
		{
			// The slip letter-quality flag is traced in both directions.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpLetterQuality");

					bool ret = m_objInnerService.SlpLetterQuality;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLetterQuality",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The bool is announced before the inner assignment.
					m_objHelper.CallSetProperty(lIndex, "SlpLetterQuality", value);

					m_objInnerService.SlpLetterQuality = value;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLetterQuality",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool SlpEmpty
		{
			// The slip empty status is read on each access.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpEmpty");

					bool ret = m_objInnerService.SlpEmpty;

					m_objHelper.ReturnFunction(lIndex,
						"SlpEmpty",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool SlpNearEnd
		{
			// The slip near-end status is forwarded as reported.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpNearEnd");

					bool ret = m_objInnerService.SlpNearEnd;

					m_objHelper.ReturnFunction(lIndex,
						"SlpNearEnd",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpSidewaysMaxLines
		{
			// The slip sideways line limit is forwarded as an int.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpSidewaysMaxLines");

					int ret = m_objInnerService.SlpSidewaysMaxLines;

					m_objHelper.ReturnFunction(lIndex,
						"SlpSidewaysMaxLines",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpSidewaysMaxChars
		{
			// The slip sideways character limit is forwarded as an int.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpSidewaysMaxChars");

					int ret = m_objInnerService.SlpSidewaysMaxChars;

					m_objHelper.ReturnFunction(lIndex,
						"SlpSidewaysMaxChars",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpMaxLines
		{
			// The maximum slip lines are read from the inner service.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpMaxLines");

					int ret = m_objInnerService.SlpMaxLines;

					m_objHelper.ReturnFunction(lIndex,
						"SlpMaxLines",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int SlpLinesNearEndToEnd
		{
			// Lines from near-end to end is forwarded without local calculation.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpLinesNearEndToEnd");

					int ret = m_objInnerService.SlpLinesNearEndToEnd;

					m_objHelper.ReturnFunction(lIndex,
						"SlpLinesNearEndToEnd",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Rotation[] SlpBarCodeRotationList
		{
			// The slip barcode rotation array is returned by reference.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpBarCodeRotationList");

					Rotation[] ret = m_objInnerService.SlpBarCodeRotationList;

					m_objHelper.ReturnFunction(lIndex,
						"SlpBarCodeRotationList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Rotation[] SlpBitmapRotationList
		{
			// The slip bitmap rotation array is returned by reference.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpBitmapRotationList");

					Rotation[] ret = m_objInnerService.SlpBitmapRotationList;

					m_objHelper.ReturnFunction(lIndex,
						"SlpBitmapRotationList",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterSide SlpPrintSide
		{
			// The current print side is read only here; it changes through ChangePrintSide, which
			// is traced separately.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpPrintSide");

					PrinterSide ret = m_objInnerService.SlpPrintSide;

					m_objHelper.ReturnFunction(lIndex,
						"SlpPrintSide",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterCartridgeStates SlpCartridgeState
		{
			// The slip cartridge state enum is recorded boxed.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpCartridgeState");

					PrinterCartridgeStates ret = m_objInnerService.SlpCartridgeState;

					m_objHelper.ReturnFunction(lIndex,
						"SlpCartridgeState",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PrinterColors SlpCurrentCartridge
		{
			// The current slip cartridge is traced on both read and write.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "SlpCurrentCartridge");

					PrinterColors ret = m_objInnerService.SlpCurrentCartridge;

					m_objHelper.ReturnFunction(lIndex,
						"SlpCurrentCartridge",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested cartridge is announced before forwarding.
					m_objHelper.CallSetProperty(lIndex, "SlpCurrentCartridge", value);

					m_objInnerService.SlpCurrentCartridge = value;

					m_objHelper.ReturnFunction(lIndex,
						"SlpCurrentCartridge",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override int OutputId
		{
			// OutputId comes from the inner service. OutputCompleteEvent arguments relayed further
			// down can be matched against it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "OutputId");

					int ret = m_objInnerService.OutputId;

					m_objHelper.ReturnFunction(lIndex,
						"OutputId",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PowerReporting CapPowerReporting
		{
			// The power-reporting capability enum is forwarded unconverted.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapPowerReporting");

					PowerReporting ret = m_objInnerService.CapPowerReporting;

					m_objHelper.ReturnFunction(lIndex,
						"CapPowerReporting",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapStatisticsReporting
		{
			// The statistics-reporting capability is forwarded. The RetrieveStatistic and
			// ResetStatistic methods below do not check it.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapStatisticsReporting");

					bool ret = m_objInnerService.CapStatisticsReporting;

					m_objHelper.ReturnFunction(lIndex,
						"CapStatisticsReporting",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool CapUpdateStatistics
		{
			// The update-statistics capability is forwarded; the UpdateStatistic methods are
			// traced regardless.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CapUpdateStatistics");

					bool ret = m_objInnerService.CapUpdateStatistics;

					m_objHelper.ReturnFunction(lIndex,
						"CapUpdateStatistics",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override string CheckHealthText
		{
			// The health text from the last check is a string passed through unchanged, including
			// null.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "CheckHealthText");

					string ret = m_objInnerService.CheckHealthText;

					m_objHelper.ReturnFunction(lIndex,
						"CheckHealthText",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool Claimed
		{
			// The claimed state is read from the inner service. Claim and Release below are
			// forwarded without updating any local copy.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "Claimed");

					bool ret = m_objInnerService.Claimed;

					m_objHelper.ReturnFunction(lIndex,
						"Claimed",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override string DeviceDescription
		{
			// The device description string is forwarded as is.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "DeviceDescription");

					string ret = m_objInnerService.DeviceDescription;

					m_objHelper.ReturnFunction(lIndex,
						"DeviceDescription",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool DeviceEnabled
		{
			// The enabled state getter and setter are traced separately.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "DeviceEnabled");

					bool ret = m_objInnerService.DeviceEnabled;

					m_objHelper.ReturnFunction(lIndex,
						"DeviceEnabled",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The enable request is announced before the inner assignment, so a failed
					// enable appears as announcement and exception record.
					m_objHelper.CallSetProperty(lIndex, "DeviceEnabled", value);

					m_objInnerService.DeviceEnabled = value;

					m_objHelper.ReturnFunction(lIndex,
						"DeviceEnabled",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override string DeviceName
		{
			// The device name is read from the inner service, not from m_strDeviceName, which is
			// only handed to the helper in Open.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "DeviceName");

					string ret = m_objInnerService.DeviceName;

					m_objHelper.ReturnFunction(lIndex,
						"DeviceName",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override bool FreezeEvents
		{
			// The event-freezing flag is forwarded. Relayed events below still pass through the
			// wrapper's handlers only when the inner service raises them.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "FreezeEvents");

					bool ret = m_objInnerService.FreezeEvents;

					m_objHelper.ReturnFunction(lIndex,
						"FreezeEvents",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The flag is announced before assignment.
					m_objHelper.CallSetProperty(lIndex, "FreezeEvents", value);

					m_objInnerService.FreezeEvents = value;

					m_objHelper.ReturnFunction(lIndex,
						"FreezeEvents",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PowerNotification PowerNotify
		{
			// The power notification setting is traced on read and write.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PowerNotify");

					PowerNotification ret = m_objInnerService.PowerNotify;

					m_objHelper.ReturnFunction(lIndex,
						"PowerNotify",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
			set 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					// The requested setting is announced before the inner service applies it.
					m_objHelper.CallSetProperty(lIndex, "PowerNotify", value);

					m_objInnerService.PowerNotify = value;

					m_objHelper.ReturnFunction(lIndex,
						"PowerNotify",
						false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override PowerState PowerState
		{
			// The power state enum is forwarded as reported.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "PowerState");

					PowerState ret = m_objInnerService.PowerState;

					m_objHelper.ReturnFunction(lIndex,
						"PowerState",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override string ServiceObjectDescription
		{
			// The service object description string is passed through unchanged.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "ServiceObjectDescription");

					string ret = m_objInnerService.ServiceObjectDescription;

					m_objHelper.ReturnFunction(lIndex,
						"ServiceObjectDescription",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override Version ServiceObjectVersion
		{
			// The Version object reference from the inner service is returned and recorded as the
			// same instance.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "ServiceObjectVersion");

					Version ret = m_objInnerService.ServiceObjectVersion;

					m_objHelper.ReturnFunction(lIndex,
						"ServiceObjectVersion",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		///  継承元プロパティのオーバーライド
		/// </summary>
		public override ControlState State
		{
			// The control state is read from the inner service; Open, Claim and Close below change
			// it only by forwarding.
			get 
			{
				Int64 lIndex;

				lIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lIndex, "State");

					ControlState ret = m_objInnerService.State;

					m_objHelper.ReturnFunction(lIndex,
						"State",
						true, ret);

					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lIndex, ex);
					throw ex;
				}
			}
		}

		//***************************
		// メソッド
		//***************************
		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ValidateData(PrinterStation station, string data)
		{
			// Methods from here on close with ReturnFunction(false, null) instead of
			// CallEndMethod.
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Both arguments are announced in parameter order, before the inner service sees
				// them.
				m_objHelper.CallMethod(lIndex, "ValidateData", station, data);

				 m_objInnerService.ValidateData(station, data);

				// Reached only when the inner call returns; a validation failure goes to the catch
				// block instead.
				m_objHelper.ReturnFunction(lIndex, "ValidateData", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The station and control values are announced as passed, before forwarding.
				m_objHelper.CallMethod(lIndex, "TransactionPrint", station, control);

				 m_objInnerService.TransactionPrint(station, control);

				// The transaction call completes without a result value, hence false and null.
				m_objHelper.ReturnFunction(lIndex, "TransactionPrint", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void SetLogo(PrinterLogoLocation location, string data)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The logo location and data are announced before the inner service stores them.
				m_objHelper.CallMethod(lIndex, "SetLogo", location, data);

				 m_objInnerService.SetLogo(location, data);

				m_objHelper.ReturnFunction(lIndex, "SetLogo", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, int width, int alignment)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// All five arguments are announced in order, so the trace shows the bitmap number
				// together with its station and file.
				m_objHelper.CallMethod(lIndex, "SetBitmap", bitmapNumber, station, fileName, width, alignment);

				 // The inner service receives the same five arguments unchanged.
				 m_objInnerService.SetBitmap(bitmapNumber, station, fileName, width, alignment);

				m_objHelper.ReturnFunction(lIndex, "SetBitmap", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void RotatePrint(PrinterStation station, PrintRotation rotation)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The station and rotation are announced, then forwarded.
				m_objHelper.CallMethod(lIndex, "RotatePrint", station, rotation);

				 m_objInnerService.RotatePrint(station, rotation);

				m_objHelper.ReturnFunction(lIndex, "RotatePrint", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void PrintTwoNormal(PrinterStation stations, string data1, string data2)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The data for both stations is announced as given, before any printing.
				m_objHelper.CallMethod(lIndex, "PrintTwoNormal", stations, data1, data2);

				 m_objInnerService.PrintTwoNormal(stations, data1, data2);

				m_objHelper.ReturnFunction(lIndex, "PrintTwoNormal", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void PrintNormal(PrinterStation station, string data)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The print data string is announced in full before it reaches the inner service.
				m_objHelper.CallMethod(lIndex, "PrintNormal", station, data);

				 // Whether printing is synchronous depends on the inner service and AsyncMode. The
				 // end record marks only that this call returned.
				 m_objInnerService.PrintNormal(station, data);

				m_objHelper.ReturnFunction(lIndex, "PrintNormal", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void PrintImmediate(PrinterStation station, string data)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Same sequence as PrintNormal, with the immediate-print inner call.
				m_objHelper.CallMethod(lIndex, "PrintImmediate", station, data);

				 m_objInnerService.PrintImmediate(station, data);

				m_objHelper.ReturnFunction(lIndex, "PrintImmediate", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void PrintMemoryBitmap(PrinterStation station, Bitmap objData, int width, int alignment)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The Bitmap object is handed to the helper and then to the inner service as the
				// same instance; how the helper records it is not decided here.
				m_objHelper.CallMethod(lIndex, "PrintMemoryBitmap", station, objData, width, alignment);

				 m_objInnerService.PrintMemoryBitmap(station, objData, width, alignment);

				m_objHelper.ReturnFunction(lIndex, "PrintMemoryBitmap", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void PrintBitmap(PrinterStation station, string fileName, int width, int alignment)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The file name, width and alignment are announced before the inner service opens
				// the file.
				m_objHelper.CallMethod(lIndex, "PrintBitmap", station, fileName, width, alignment);

				 m_objInnerService.PrintBitmap(station, fileName, width, alignment);

				m_objHelper.ReturnFunction(lIndex, "PrintBitmap", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void PrintBarCode(PrinterStation station, 
												string data, 
												BarCodeSymbology symbology, 
												int height, 
												int width, 
												int alignment, 
												BarCodeTextPosition textPosition)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// All seven barcode arguments are announced in parameter order.
				m_objHelper.CallMethod(lIndex, "PrintBarCode", station, data, symbology, height, width, alignment, textPosition);

				 // The inner call receives exactly the announced arguments.
				 m_objInnerService.PrintBarCode(station, 
														data, 
														symbology, 
														height, 
														width, 
														alignment, 
														textPosition);

				m_objHelper.ReturnFunction(lIndex, "PrintBarCode", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void MarkFeed(PrinterMarkFeeds type)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The feed type is announced before forwarding.
				m_objHelper.CallMethod(lIndex, "MarkFeed", type);

				 m_objInnerService.MarkFeed(type);

				m_objHelper.ReturnFunction(lIndex, "MarkFeed", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void EndRemoval()
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// No-argument methods pass null as the argument list for the announcement.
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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void EndInsertion()
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Same pattern as EndRemoval for the insertion counterpart.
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

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void CutPaper(int percentage)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The percentage is announced and forwarded without range checks here.
				m_objHelper.CallMethod(lIndex, "CutPaper", percentage);

				 m_objInnerService.CutPaper(percentage);

				m_objHelper.ReturnFunction(lIndex, "CutPaper", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ChangePrintSide(PrinterSide side)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The requested side is announced before the inner service changes it.
				m_objHelper.CallMethod(lIndex, "ChangePrintSide", side);

				 m_objInnerService.ChangePrintSide(side);

				m_objHelper.ReturnFunction(lIndex, "ChangePrintSide", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void BeginRemoval(int timeout)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The timeout is announced before the inner call, which may block while waiting.
				m_objHelper.CallMethod(lIndex, "BeginRemoval", timeout);

				 // The end record is written only after the inner call returns, so the time
				 // between the two records covers any wait.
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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void BeginInsertion(int timeout)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Same blocking sequence as BeginRemoval.
				m_objHelper.CallMethod(lIndex, "BeginInsertion", timeout);

				 m_objInnerService.BeginInsertion(timeout);

				m_objHelper.ReturnFunction(lIndex, "BeginInsertion", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ClearOutput()
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Clearing output is forwarded with null as its argument list.
				m_objHelper.CallMethod(lIndex, "ClearOutput", null);

				 m_objInnerService.ClearOutput();

				m_objHelper.ReturnFunction(lIndex, "ClearOutput", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void UpdateStatistics(StatisticCategories statistics, Object value)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The category and value are announced as two separate arguments.
				m_objHelper.CallMethod(lIndex, "UpdateStatistics", statistics, value);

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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void UpdateStatistics(Statistic[] statistics)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The array is wrapped in a one-element object array so it reaches CallMethod as
				// one traced argument rather than as the argument list itself.
				m_objHelper.CallMethod(lIndex, "UpdateStatistics", new object[] { statistics });

				 // The inner service receives the original array, not the wrapper array.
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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void UpdateStatistic(string name, Object value)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The name and value are announced as two arguments.
				m_objHelper.CallMethod(lIndex, "UpdateStatistic", name, value);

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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override string RetrieveStatistic(string statistic)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The statistic name is announced before the inner lookup.
				m_objHelper.CallMethod(lIndex, "RetrieveStatistic", statistic);

				String ret = m_objInnerService.RetrieveStatistic(statistic);

				// The returned string is recorded with true, as for getters.
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistic", true, ret);

				return ret;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override string RetrieveStatistics(string[] statistics)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The string array is wrapped for the same reason as in
				// UpdateStatistics(Statistic[]): a string[] converts to object[] and would
				// otherwise be spread into separate arguments.
				m_objHelper.CallMethod(lIndex, "RetrieveStatistics", new object[] { statistics });

				String ret = m_objInnerService.RetrieveStatistics(statistics);

				// The result string from the inner service is recorded, then returned to the
				// caller.
				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, ret);

				return ret;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override string RetrieveStatistics(StatisticCategories statistics)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// This overload passes the categories value directly, since it is a single value
				// and not an array.
				m_objHelper.CallMethod(lIndex, "RetrieveStatistics", statistics);

				String ret = m_objInnerService.RetrieveStatistics(statistics);

				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, ret);

				return ret;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override string RetrieveStatistics()
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The parameterless overload announces null as its argument list.
				m_objHelper.CallMethod(lIndex, "RetrieveStatistics", null);

				String ret = m_objInnerService.RetrieveStatistics();

				m_objHelper.ReturnFunction(lIndex, "RetrieveStatistics", true, ret);

				return ret;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ResetStatistic(string statistic)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The statistic name is announced before the reset is forwarded.
				m_objHelper.CallMethod(lIndex, "ResetStatistic", statistic);

				 m_objInnerService.ResetStatistic(statistic);

				m_objHelper.ReturnFunction(lIndex, "ResetStatistic", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ResetStatistics(string[] statistics)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The array is wrapped so it is traced as one argument, as in
				// RetrieveStatistics(string[]).
				m_objHelper.CallMethod(lIndex, "ResetStatistics", new object[] { statistics });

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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ResetStatistics(StatisticCategories statistics)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The categories value is announced directly.
				m_objHelper.CallMethod(lIndex, "ResetStatistics", statistics);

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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void ResetStatistics()
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Null stands for no arguments.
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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void Release()
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Release is forwarded after its announcement; the trace stays active until Close.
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

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override DirectIOData DirectIO(int command, int data, object obj)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The command, number and object are announced in order.
				m_objHelper.CallMethod(lIndex, "DirectIO", command, data, obj);

				// DirectIOData is handed to ReturnFunction as an object, then returned to the
				// caller unchanged.
				DirectIOData objData = m_objInnerService.DirectIO(command, data, obj);

				m_objHelper.ReturnFunction(lIndex, "DirectIO", true, objData);

				return objData;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;							
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void Open()
		{
			// get trace setting parameter
			String strOutPutPath = GetConfigurationProperty("mivolix.trace.file");
			// All three trace settings come from the base class's configuration lookup. If any of
			// them is null, the defaults below stay in force.
			String strMaxSize = GetConfigurationProperty("mivolix.trace.max.size");
			// The trace switch is read as a string and parsed only when all three settings were
			// found.
			String strTraceMode = GetConfigurationProperty("mivolix.tracing");

			// default setting
			int iMaxSize = 0;
			// Tracing stays off unless the switch parses as true.
			bool bTraceMode = false;

			// trace setting parameter validation
			if((strOutPutPath != null) && (strMaxSize != null) && (strTraceMode != null)) 
			{
				// conversion setting parameter
				try
				{
					// ToString on a string returns that string. int.Parse throws on empty,
					// non-numeric or out-of-range text, which the catch block turns into tracing
					// off.
					iMaxSize = int.Parse(strMaxSize.ToString());
					// The configured size is multiplied by 1024, so "512" becomes 524288. Only
					// inputs up to 2,097,151 fit in an int after this scaling.
					iMaxSize = iMaxSize * 1024;

					// bool.Parse accepts "true" or "false" in any case and with surrounding
					// whitespace; any other text such as "1" throws and lands in the catch block.
					if(bool.Parse(strTraceMode.ToString()))
					{
						bTraceMode = true;
					}
					else
					{
						bTraceMode = false;
					}
				}
				catch
				{
					// Any parse failure turns tracing off. If int.Parse had already succeeded,
					// iMaxSize keeps its scaled value.
					bTraceMode = false;
				}
			}
			String strLogicalName = null;
			// The logical name is looked up outside the settings check, so it reaches the helper
			// even when tracing stays off, possibly as null.
			strLogicalName = GetConfigurationProperty("LogicalName");

			// The device details are set before StartTrace, so the helper knows the category, name
			// and logical name when the trace starts.
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);
			// Runs before any call index is taken. The output path may still be null here when a
			// setting was missing.
			m_objHelper.StartTrace(bTraceMode, strOutPutPath, iMaxSize);

			Int64 lIndex;

			// The index is taken only after the trace setup, so the Open call is numbered under
			// the mode just chosen.
			lIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lIndex, "Open", null);

				 // The inner service opens only after tracing has started, so its own activity
				 // during Open can be recorded.
				 m_objInnerService.Open();

				m_objHelper.ReturnFunction(lIndex, "Open", false, null);
			}
			catch (Exception ex)
			{
				// The failure is recorded first, while the trace is still running.
				m_objHelper.ThrowException(lIndex, ex);
				// The trace is ended on a failed Open. A later successful Open starts it again
				// through StartTrace.
				m_objHelper.EndTrace();

				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void Close()
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lIndex, "Close", null);

				 // The inner Close runs between its announcement and end record, both written
				 // while the trace is still active.
				 m_objInnerService.Close();

				m_objHelper.ReturnFunction(lIndex, "Close", false, null);

				// The trace ends only after the final ReturnFunction record, so the Close record
				// is written before output stops.
				m_objHelper.EndTrace();
			}
			catch (Exception ex)
			{
				// On a failed Close the exception is recorded but EndTrace is not called, so the
				// trace stays active.
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override void Claim(int timeout)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The timeout is announced before the inner claim, which may wait.
				m_objHelper.CallMethod(lIndex, "Claim", timeout);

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
		///  継承元メソッドのオーバーライド
		/// </summary>
		public override string CheckHealth(HealthCheckLevel level)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The level is announced before the inner check runs.
				m_objHelper.CallMethod(lIndex, "CheckHealth", level);

				string ret = m_objInnerService.CheckHealth(level);

				// The health text returned by the inner service is recorded as a result.
				m_objHelper.ReturnFunction(lIndex,"CheckHealth",
					true, ret);

				return ret;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// The wrapper subscribes to the inner service only while it has at least one subscriber of
		/// its own, so the inner event has at most one wrapper handler attached.
		/// </summary>
		public override event OutputCompleteEventHandler OutputCompleteEvent
		{
			// The null check must come before the += below. Otherwise the private list would never
			// be null here and the inner subscription would never be made.
			add
			{
				// 最初の登録時だけ内部サービスのイベントハンドラを登録
				if (TraceOutputCompleteEvent == null)
					m_objInnerService.OutputCompleteEvent += new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
				// Duplicate handlers are allowed, as with any multicast delegate, and each copy is
				// invoked.
				this.TraceOutputCompleteEvent += value;
			}
			// The handler is removed first, then the inner subscription is dropped once the
			// private list becomes empty.
			remove
			{
				this.TraceOutputCompleteEvent -= value;
				// A new delegate over the same target and method compares equal, so this removes
				// the one added earlier.
				if (TraceOutputCompleteEvent == null)
					m_objInnerService.OutputCompleteEvent -= new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
			}
		}
		/// <summary>
		/// This private list holds the subscribers the wrapper relays to.
		/// </summary>
		private event OutputCompleteEventHandler TraceOutputCompleteEvent;

		/// <summary>
		/// The relay records the event, invokes the subscribers with the sender supplied by the
		/// inner service, and records completion.
		/// </summary>
		private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// 入力パラメータを出力
				m_objHelper.FireEvent(lIndex, "OutputCompleteEvent", e);

				// The list can be empty if the last subscriber was removed after the inner service
				// began raising the event.
				if (TraceOutputCompleteEvent != null)
					TraceOutputCompleteEvent(sender, e);

				// Written after every subscriber has returned, so the gap from FireEvent covers
				// their run time.
				m_objHelper.EndEvent(lIndex, "OutputCompleteEvent", e);
			}
			catch (Exception ex)
			{
				// Exceptions from subscribers are recorded and rethrown to the inner service's
				// raising code.
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// The same first-add and last-remove subscription scheme as OutputCompleteEvent, applied
		/// to the error event.
		/// </summary>
		public override event DeviceErrorEventHandler ErrorEvent
		{
			add
			{
				// 最初の登録時だけ内部サービスのイベントハンドラを登録
				if (TraceErrorEvent == null)
					m_objInnerService.ErrorEvent += new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
				// Added after the null check, so the inner subscription happens only for the first
				// subscriber.
				this.TraceErrorEvent += value;
			}
			remove
			{
				// Removed before the check, so the inner handler is detached exactly when no
				// subscribers remain.
				this.TraceErrorEvent -= value;
				if (TraceErrorEvent == null)
					m_objInnerService.ErrorEvent -= new DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
			}
		}
		/// <summary>
		/// Holds the wrapper's own error subscribers.
		/// </summary>
		private event DeviceErrorEventHandler TraceErrorEvent;

		/// <summary>
		/// The arguments are recorded before delivery. Any change subscribers make to them is
		/// visible in the EndEvent record.
		/// </summary>
		private void m_objInnerService_ErrorEvent(object sender, DeviceErrorEventArgs e)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// The recording precedes delivery so the trace shows the event even if a
				// subscriber throws.
				m_objHelper.FireEvent(lIndex, "ErrorEvent", e);

				if (TraceErrorEvent != null)
					TraceErrorEvent(sender, e);

				m_objHelper.EndEvent(lIndex, "ErrorEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// The same subscription scheme, for direct I/O events.
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent
		{
			add
			{
				// 最初の登録時だけ内部サービスのイベントハンドラを登録
				if (TraceDirectIOEvent == null)
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				// Added after the null check for the same ordering reason as the other events.
				this.TraceDirectIOEvent += value;
			}
			remove
			{
				// The inner handler is detached when this list becomes empty.
				this.TraceDirectIOEvent -= value;
				if (TraceDirectIOEvent == null)
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
			}
		}
		private event DirectIOEventHandler TraceDirectIOEvent;

		/// <summary>
		/// The arguments go to FireEvent, then to the subscribers, then to EndEvent. The EndEvent
		/// record reflects any values subscribers set on the arguments.
		/// </summary>
		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Recorded before subscribers run.
				m_objHelper.FireEvent(lIndex, "DirectIOEvent", e);

				if (TraceDirectIOEvent != null)
					TraceDirectIOEvent(sender, e);

				m_objHelper.EndEvent(lIndex, "DirectIOEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// The same subscription scheme, for status updates.
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
		{
			add
			{
				// 最初の登録時だけ内部サービスのイベントハンドラを登録
				if (TraceStatusUpdateEvent == null)
					m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				// The first subscriber causes the inner subscription; later ones only join this
				// list.
				this.TraceStatusUpdateEvent += value;
			}
			remove
			{
				// Removed first, then the inner handler is detached once the list is empty.
				this.TraceStatusUpdateEvent -= value;
				if (TraceStatusUpdateEvent == null)
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
			}
		}
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;

		/// <summary>
		/// Status updates are numbered from the shared counter like calls, so they appear in
		/// sequence with the calls around them.
		/// </summary>
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
		{
			Int64 lIndex;

			lIndex = GetCallIndex();

			try
			{
				// Recorded before delivery to subscribers.
				m_objHelper.FireEvent(lIndex, "StatusUpdateEvent", e);

				if (TraceStatusUpdateEvent != null)
					TraceStatusUpdateEvent(sender, e);

				// Recorded after all subscribers return.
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
