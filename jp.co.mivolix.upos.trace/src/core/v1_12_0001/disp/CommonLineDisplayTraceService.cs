/*
 * Wraps another LineDisplay service object and forwards every overridden property, method and
 * event to it, with calls to a CommonTraceServiceHelper placed before and after each forwarded
 * call. Each call first takes an index from a counter shared by all instances, or 0 when the
 * helper is not in trace mode. It passes that index to the helper before the inner call, then
 * hands the result or the exception to the helper under the same index, and rethrows any
 * exception. Open must run first: it reads the trace settings from configuration, calls StartTrace
 * on the helper and then opens the inner service, while Close calls EndTrace only after the inner
 * Close succeeds. m_objInnerService must be assigned before any member runs, because every member
 * dereferences it.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.disp
{
	/// <summary>
	/// CommonLineDisplayTraceのサービスクラス。
	/// </summary>
	public abstract class CommonLineDisplayTraceService : LineDisplay
	{
	    /// <summary>
		/// 内部サービスオブジェクトのインスタンス
		/// </summary>
		protected LineDisplay m_objInnerService = null;

		/// <summary>
		/// Trace処理を行うヘルパクラス
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper = null;

		/// <summary>
		/// デバイスカテゴリ名のクラス変数
		/// </summary>
		protected string m_strDeviceCategory;

		/// <summary>
		/// デバイス型名のクラス変数
		/// </summary>
		protected string m_strDeviceName;

		/// <summary>
		/// 共有カウンタ
		/// </summary>
		protected static long g_lCallIndex = 0;

		/// <summary>
		/// 共有カウンタ用排他ロック
		/// </summary>
		protected static Object g_objCountLock;


		/// <summary>
		/// 静的コンストラクタ
		/// </summary>
		static CommonLineDisplayTraceService()
		{
			// Runs once per process, before any instance is created and before any static member
			// is used, so GetCallIndexCount never locks on a null reference.
			g_objCountLock = new Object();
		}

		/// <summary>
		/// カウンタ処理メソッド
		/// </summary>
		/// <returns>コールインデックス</returns>
		protected static long GetCallIndexCount()
		{
			// Returns the next value of the counter shared by every instance of this class. The
			// first call in a process returns 1, so this method never yields 0, and 0 stays free
			// to mark untraced calls in GetCallIndex.
			long lCallIndex;

			// The increment and the read share one lock, so two threads never receive the same
			// index, even when they call through different wrappers. Two concurrent calls get 1
			// and 2 in some order, never 2 and 2.
			lock (g_objCountLock)
			{
				g_lCallIndex++;
				// The value is copied while the lock is still held. Reading g_lCallIndex after the
				// lock is released could return a number another thread has already incremented.
				lCallIndex = g_lCallIndex;
			}
			// Returns the local copy, which keeps its value even if other threads increment the
			// shared counter after the lock is released.
			return lCallIndex;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CommonLineDisplayTraceService()
		{
			// Trace処理を行うヘルパクラスをインスタンス化
			m_objHelper = new CommonTraceServiceHelper();

			// デバイスカテゴリを設定
			m_strDeviceCategory = "LineDisplay";
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~CommonLineDisplayTraceService()
		{
			// Only drops the two references. Neither Close nor EndTrace is called here, so
			// finalization does not end tracing or close the inner service.
			m_objInnerService = null;

			m_objHelper = null;
		}

		/// <summary>
		/// カウンタ処理メソッド
		/// </summary>
		/// <returns>コールインデックス（Trace出力しない場合は常に0）</returns>
		protected long GetCallIndex()
		{
			// Calls made while the helper reports no trace mode all get 0 and leave the shared
			// counter unchanged. Only traced calls advance it: a traced call, an untraced call and
			// another traced call yield, for example, 5, 0 and 6.
			long lCallIndex = 0;

			// m_objHelper is created in the constructor, so this check can run from the first
			// call. The reference becomes null only in the finalizer.
			if (m_objHelper.IsTraceMode())
			{
				lCallIndex = GetCallIndexCount();
			}
			return lCallIndex;
		}

		#region Device common properties

		/// <summary>
		/// CapBlink プロパティ
		/// </summary>
		public override DisplayBlink CapBlink
		{
			get
			{
				// The index is taken before the try block so that the catch can pass a failure to
				// the helper under the same index that opened the call.
				long lCallIndex = GetCallIndex();

				try
				{
					// The helper hears of the read before the inner service is touched. If the
					// helper throws, the inner property is never read and the exception goes
					// through the catch below.
					m_objHelper.CallGetProperty(lCallIndex, "CapBlink");
                    // The value is read straight from the wrapped service. This class keeps no
                    // copy of any device state, so each get reaches the inner service.
                    DisplayBlink propvalue = m_objInnerService.CapBlink;
					// The true flag goes with a result value. Every setter and every void method
					// passes false and null here instead.
					m_objHelper.ReturnFunction(lCallIndex, "CapBlink", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					// The helper receives the exception first. The same exception object is then
					// thrown on, so the caller sees the inner service's exception type rather than
					// a wrapper around it.
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapBitmap プロパティ
		/// </summary>
		public override bool CapBitmap
		{
			get
			{
				// Follows the same sequence as CapBlink: take an index, notify the helper, read
				// the inner property, then report the result, or report the exception and rethrow.
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapBitmap");
                    // This property has only a getter, so the capability is whatever the inner
                    // service reports. The wrapper never overrides or caches it.
                    bool propvalue = m_objInnerService.CapBitmap;
					m_objHelper.ReturnFunction(lCallIndex, "CapBitmap", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapBlinkRate プロパティ
		/// </summary>
		public override bool CapBlinkRate
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapBlinkRate");
                    // CapBlinkRate is reported independently of CapBlink. The wrapper does not
                    // check the two capabilities against each other.
                    bool propvalue = m_objInnerService.CapBlinkRate;
					m_objHelper.ReturnFunction(lCallIndex, "CapBlinkRate", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapBrightness プロパティ
		/// </summary>
		public override bool CapBrightness
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapBrightness");
                    // CapBrightness is forwarded unchanged. DeviceBrightness further down is the
                    // property whose value can actually be written.
                    bool propvalue = m_objInnerService.CapBrightness;
					m_objHelper.ReturnFunction(lCallIndex, "CapBrightness", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapCharacterSet プロパティ
		/// </summary>
		public override CharacterSetCapability CapCharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCharacterSet");
                    // The enum value read from the inner service goes both to the helper and to
                    // the caller.
                    CharacterSetCapability propvalue = m_objInnerService.CapCharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "CapCharacterSet", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapCursorType プロパティ
		/// </summary>
		public override DisplayCursors CapCursorType
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCursorType");
                    // This reports which cursor kinds the device supports. The CursorType setter
                    // further down forwards a requested kind without checking it against this
                    // value.
                    DisplayCursors propvalue = m_objInnerService.CapCursorType;
					m_objHelper.ReturnFunction(lCallIndex, "CapCursorType", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapCustomGlyph プロパティ
		/// </summary>
		public override bool CapCustomGlyph
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCustomGlyph");
                    // CapCustomGlyph is read on every call. Nothing here gates DefineGlyph on it,
                    // so an unsupported DefineGlyph fails in the inner service, if it fails at
                    // all.
                    bool propvalue = m_objInnerService.CapCustomGlyph;
					m_objHelper.ReturnFunction(lCallIndex, "CapCustomGlyph", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapDescriptors プロパティ
		/// </summary>
		public override bool CapDescriptors
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapDescriptors");
                    // The descriptor capability is not consulted by SetDescriptor or
                    // ClearDescriptors in this class; those methods forward unconditionally.
                    bool propvalue = m_objInnerService.CapDescriptors;
					m_objHelper.ReturnFunction(lCallIndex, "CapDescriptors", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapHMarquee プロパティ
		/// </summary>
		public override bool CapHMarquee
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapHMarquee");
                    // The horizontal and vertical marquee capabilities are separate reads. Each
                    // one counts as its own traced call with its own index.
                    bool propvalue = m_objInnerService.CapHMarquee;
					m_objHelper.ReturnFunction(lCallIndex, "CapHMarquee", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapICharWait プロパティ
		/// </summary>
		public override bool CapICharWait
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapICharWait");
                    // Forwarded as read. The InterCharacterWait setter below does not check this
                    // capability first.
                    bool propvalue = m_objInnerService.CapICharWait;
					m_objHelper.ReturnFunction(lCallIndex, "CapICharWait", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapMapCharacterSet プロパティ
		/// </summary>
		public override bool CapMapCharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapMapCharacterSet");
                    // The mapping capability is read here; the MapCharacterSet setter forwards
                    // regardless of what this returns.
                    bool propvalue = m_objInnerService.CapMapCharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "CapMapCharacterSet", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapReadBack プロパティ
		/// </summary>
		public override DisplayReadBack CapReadBack
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapReadBack");
                    // This is a read-back capability enum. ReadCharacterAtCursor forwards without
                    // testing it.
                    DisplayReadBack propvalue = m_objInnerService.CapReadBack;
					m_objHelper.ReturnFunction(lCallIndex, "CapReadBack", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapReverse プロパティ
		/// </summary>
		public override DisplayReverse CapReverse
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapReverse");
                    // Forwarded unchanged. DisplayText attribute values are not checked against
                    // this capability here.
                    DisplayReverse propvalue = m_objInnerService.CapReverse;
					m_objHelper.ReturnFunction(lCallIndex, "CapReverse", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapScreenMode プロパティ
		/// </summary>
		public override bool CapScreenMode
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapScreenMode");
                    // ScreenMode and ScreenModeList below are independent forwards; nothing here
                    // cross-checks them with this flag.
                    bool propvalue = m_objInnerService.CapScreenMode;
					m_objHelper.ReturnFunction(lCallIndex, "CapScreenMode", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapVMarquee プロパティ
		/// </summary>
		public override bool CapVMarquee
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapVMarquee");
                    // Every read is a separate inner call, so two reads in a row can return
                    // different values if the inner service changes the value between them.
                    bool propvalue = m_objInnerService.CapVMarquee;
					m_objHelper.ReturnFunction(lCallIndex, "CapVMarquee", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// BlinkRate プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int BlinkRate
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "BlinkRate");
                    // Getter and setter each draw their own index, so a read followed by a write
                    // shows up as two separate calls to the helper.
                    int propvalue = m_objInnerService.BlinkRate;
					m_objHelper.ReturnFunction(lCallIndex, "BlinkRate", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					// The requested value reaches the helper before the assignment. A value the
					// inner service rejects is therefore still passed to the helper, followed by
					// the exception through ThrowException.
					m_objHelper.CallSetProperty(lCallIndex, "BlinkRate", value);
                    m_objInnerService.BlinkRate = value;
					// A setter has no result, so false and null are passed to mark a completed
					// write.
					m_objHelper.ReturnFunction(lCallIndex, "BlinkRate", false, null);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CharacterSet プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int CharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSet");
                    // The character set number is passed through as an int. No mapping or
                    // validation against CharacterSetList happens in this wrapper.
                    int propvalue = m_objInnerService.CharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					// The new character set is forwarded as given. Whether it appears in
					// CharacterSetList is for the inner service to decide.
					m_objHelper.CallSetProperty(lCallIndex, "CharacterSet", value);
                    m_objInnerService.CharacterSet = value;
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CharacterSetList プロパティ
		/// </summary>
		/// <value><c>int[] (int[])</c>の値</value>
		public override int[] CharacterSetList
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSetList");
                    // The wrapper passes the same array reference to the helper and to the caller
                    // without copying it.
                    int[] propvalue = m_objInnerService.CharacterSetList;
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSetList", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// Columns プロパティ
		/// </summary>
		public override int Columns
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Columns");
                    // Columns is read live from the inner service each time. The wrapper keeps no
                    // copy after CurrentWindow changes.
                    int propvalue = m_objInnerService.Columns;
					m_objHelper.ReturnFunction(lCallIndex, "Columns", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CurrentWindow プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int CurrentWindow
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CurrentWindow");
                    // The selected window is held by the inner service alone. A get after a set
                    // reads it back from there.
                    int propvalue = m_objInnerService.CurrentWindow;
					m_objHelper.ReturnFunction(lCallIndex, "CurrentWindow", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CurrentWindow", value);
                    // The value is assigned without a range check. Selecting a window that does
                    // not exist fails, if at all, inside the inner service, and that failure comes
                    // back through the catch.
                    m_objInnerService.CurrentWindow = value;
					m_objHelper.ReturnFunction(lCallIndex, "CurrentWindow", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CursorColumn プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int CursorColumn
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorColumn");
                    // The cursor position is read from the inner service on each call.
                    int propvalue = m_objInnerService.CursorColumn;
					m_objHelper.ReturnFunction(lCallIndex, "CursorColumn", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CursorColumn", value);
                    // No bounds check against Columns happens here, so an out-of-range column
                    // reaches the inner service unchanged.
                    m_objInnerService.CursorColumn = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorColumn", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CursorRow プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int CursorRow
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorRow");
                    int propvalue = m_objInnerService.CursorRow;
					m_objHelper.ReturnFunction(lCallIndex, "CursorRow", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CursorRow", value);
                    // Same as CursorColumn: the row is forwarded as given, with no comparison to
                    // Rows.
                    m_objInnerService.CursorRow = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorRow", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CursorType プロパティ
		/// </summary>
		/// <value><c>DisplayCursors (DisplayCursors)</c>の値</value>
		public override DisplayCursors CursorType
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorType");
                    // The current cursor kind is read from the inner service.
                    DisplayCursors propvalue = m_objInnerService.CursorType;
					m_objHelper.ReturnFunction(lCallIndex, "CursorType", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CursorType", value);
                    // The requested DisplayCursors value is forwarded without being checked
                    // against CapCursorType.
                    m_objInnerService.CursorType = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorType", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CursorUpdate プロパティ
		/// </summary>
		/// <value><c>bool (bool)</c>の値</value>
		public override bool CursorUpdate
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorUpdate");
                    bool propvalue = m_objInnerService.CursorUpdate;
					m_objHelper.ReturnFunction(lCallIndex, "CursorUpdate", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CursorUpdate", value);
                    // The flag is forwarded as given; the wrapper does not move the cursor itself.
                    m_objInnerService.CursorUpdate = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorUpdate", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CustomGlyphList プロパティ
		/// </summary>
		/// <value><c>RangeOfCharacters[] (RangeOfCharacters[])</c>の値</value>
		public override RangeOfCharacters[] CustomGlyphList
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CustomGlyphList");
                    // Like CharacterSetList, the same array reference goes to the helper and to
                    // the caller.
                    RangeOfCharacters[] propvalue = m_objInnerService.CustomGlyphList;
					m_objHelper.ReturnFunction(lCallIndex, "CustomGlyphList", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceBrightness プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int DeviceBrightness
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceBrightness");
                    // The brightness value is read from the inner service on each call.
                    int propvalue = m_objInnerService.DeviceBrightness;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceBrightness", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "DeviceBrightness", value);
                    // The brightness is forwarded without clamping; range checks, if any, happen
                    // in the inner service.
                    m_objInnerService.DeviceBrightness = value;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceBrightness", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceColumns プロパティ
		/// </summary>
		public override int DeviceColumns
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceColumns");
                    // The physical column count is distinct from Columns, which the inner service
                    // may report for the current window.
                    int propvalue = m_objInnerService.DeviceColumns;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceColumns", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceDescriptors プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int DeviceDescriptors
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescriptors");
                    // DeviceDescriptors is read as an int and is not used by SetDescriptor in this
                    // class.
                    int propvalue = m_objInnerService.DeviceDescriptors;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescriptors", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceRows プロパティ
		/// </summary>
		public override int DeviceRows
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceRows");
                    // The physical row count is forwarded unchanged.
                    int propvalue = m_objInnerService.DeviceRows;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceRows", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceWindows プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int DeviceWindows
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceWindows");
                    // The window count is not used by CreateWindow or CurrentWindow here.
                    int propvalue = m_objInnerService.DeviceWindows;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceWindows", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// GlyphHeight プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int GlyphHeight
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "GlyphHeight");
                    // Glyph dimensions come from the inner service. DefineGlyph does not check its
                    // byte array against them.
                    int propvalue = m_objInnerService.GlyphHeight;
					m_objHelper.ReturnFunction(lCallIndex, "GlyphHeight", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// GlyphWidth プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int GlyphWidth
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "GlyphWidth");
                    // Forwarded unchanged, like GlyphHeight.
                    int propvalue = m_objInnerService.GlyphWidth;
					m_objHelper.ReturnFunction(lCallIndex, "GlyphWidth", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// InterCharacterWait プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int InterCharacterWait
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "InterCharacterWait");
                    int propvalue = m_objInnerService.InterCharacterWait;
					m_objHelper.ReturnFunction(lCallIndex, "InterCharacterWait", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "InterCharacterWait", value);
                    // The wait value is forwarded as given; the wrapper itself never sleeps or
                    // delays output.
                    m_objInnerService.InterCharacterWait = value;
					m_objHelper.ReturnFunction(lCallIndex, "InterCharacterWait", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// MapCharacterSet プロパティ
		/// </summary>
		/// <value><c>bool (bool)</c>の値</value>
		public override bool MapCharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MapCharacterSet");
                    bool propvalue = m_objInnerService.MapCharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MapCharacterSet", value);
                    // Whether text is mapped is decided by the inner service. DisplayText forwards
                    // its string unchanged whatever this flag holds.
                    m_objInnerService.MapCharacterSet = value;
					m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// MarqueeFormat プロパティ
		/// </summary>
		/// <value><c>DisplayMarqueeFormat (DisplayMarqueeFormat)</c>の値</value>
		public override DisplayMarqueeFormat MarqueeFormat
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeFormat");
                    DisplayMarqueeFormat propvalue = m_objInnerService.MarqueeFormat;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeFormat", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeFormat", value);
                    // The marquee format enum is forwarded without validation.
                    m_objInnerService.MarqueeFormat = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeFormat", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// MarqueeRepeatWait プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int MarqueeRepeatWait
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeRepeatWait");
                    int propvalue = m_objInnerService.MarqueeRepeatWait;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeRepeatWait", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeRepeatWait", value);
                    // The wait is an int forwarded unchanged.
                    m_objInnerService.MarqueeRepeatWait = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeRepeatWait", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// MarqueeType プロパティ
		/// </summary>
		/// <value><c>DisplayMarqueeType (DisplayMarqueeType)</c>の値</value>
		public override DisplayMarqueeType MarqueeType
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeType");
                    DisplayMarqueeType propvalue = m_objInnerService.MarqueeType;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeType", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeType", value);
                    // Forwarded without checking CapHMarquee or CapVMarquee.
                    m_objInnerService.MarqueeType = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeType", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// MarqueeUnitWait プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int MarqueeUnitWait
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeUnitWait");
                    int propvalue = m_objInnerService.MarqueeUnitWait;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeUnitWait", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeUnitWait", value);
                    // Forwarded unchanged, like MarqueeRepeatWait.
                    m_objInnerService.MarqueeUnitWait = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeUnitWait", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// MaximumX プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int MaximumX
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MaximumX");
                    // The bitmap limits are read from the inner service. SetBitmap and
                    // DisplayBitmap do not compare their alignment arguments with these limits.
                    int propvalue = m_objInnerService.MaximumX;
					m_objHelper.ReturnFunction(lCallIndex, "MaximumX", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// MaximumY プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int MaximumY
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MaximumY");
                    int propvalue = m_objInnerService.MaximumY;
					m_objHelper.ReturnFunction(lCallIndex, "MaximumY", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// Rows プロパティ
		/// </summary>
		public override int Rows
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Rows");
                    // The row count is read live from the inner service each time.
                    int propvalue = m_objInnerService.Rows;
					m_objHelper.ReturnFunction(lCallIndex, "Rows", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// ScreenMode プロパティ
		/// </summary>
		/// <value><c>int (int)</c>の値</value>
		public override int ScreenMode
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ScreenMode");
                    // The current screen mode number is read from the inner service.
                    int propvalue = m_objInnerService.ScreenMode;
					m_objHelper.ReturnFunction(lCallIndex, "ScreenMode", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "ScreenMode", value);
                    // The mode number is forwarded without being looked up in ScreenModeList.
                    m_objInnerService.ScreenMode = value;
					m_objHelper.ReturnFunction(lCallIndex, "ScreenMode", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// ScreenModeList プロパティ
		/// </summary>
		/// <value><c>DisplayScreenMode[] (DisplayScreenMode[])</c>の値</value>
		public override DisplayScreenMode[] ScreenModeList
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ScreenModeList");
                    // The array reference from the inner service goes to the helper and to the
                    // caller without copying.
                    DisplayScreenMode[] propvalue = m_objInnerService.ScreenModeList;
					m_objHelper.ReturnFunction(lCallIndex, "ScreenModeList", true, propvalue);
                    return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapPowerReporting プロパティ
		/// </summary>
		public override PowerReporting CapPowerReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					// The power reporting capability is forwarded unchanged. PowerNotify below
					// accepts a value regardless of it.
					PowerReporting propvalue = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapStatisticsReporting プロパティ
		/// </summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
					// The statistics capability flags are forwarded. The statistics methods below
					// call the inner service whatever these flags say.
					bool propvalue = m_objInnerService.CapStatisticsReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CapUpdateStatistics プロパティ
		/// </summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
					bool propvalue = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CheckHealthText プロパティ
		/// </summary>
		/// <value><c>string (string)</c>の値</value>
		public override string CheckHealthText
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
					// The text is read from the inner service. CheckHealth further down is the
					// call that updates it there.
					string propvalue = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// Claimed プロパティ
		/// </summary>
		public override bool Claimed
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Claimed");
					// The claim state belongs to the inner service. Claim and Release here only
					// forward.
					bool propvalue = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceDescription プロパティ
		/// </summary>
		/// <value><c>string (string)</c>の値</value>
		public override string DeviceDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
					// The string is returned exactly as the inner service gives it, including
					// null.
					string propvalue = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceEnabled プロパティ
		/// </summary>
		/// <value><c>bool (bool)</c>の値</value>
		public override bool DeviceEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
					// The enabled state is read from the inner service.
					bool propvalue = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
					// Enabling or disabling passes straight through. Nothing here checks Open or
					// Claim state first, so any ordering rule is enforced by the inner service.
					m_objInnerService.DeviceEnabled = value;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// DeviceName プロパティ
		/// </summary>
		/// <value><c>string (string)</c>の値</value>
		public override string DeviceName
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
					// The name comes from the inner service. It is separate from m_strDeviceName,
					// which only goes to the helper during Open.
					string propvalue = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// FreezeEvents プロパティ
		/// </summary>
		/// <value><c>bool (bool)</c>の値</value>
		public override bool FreezeEvents
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
					// The flag is kept by the inner service.
					bool propvalue = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
					// The relay handlers further down never read this flag. Whether events are
					// held while frozen therefore depends on the inner service raising them.
					m_objInnerService.FreezeEvents = value;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// PowerNotify プロパティ
		/// </summary>
		/// <value><c>PowerNotification (PowerNotification)</c>の値</value>
		public override PowerNotification PowerNotify
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					PowerNotification propvalue = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
					// The notification mode is forwarded without checking CapPowerReporting.
					m_objInnerService.PowerNotify = value;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);

				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// PowerState プロパティ
		/// </summary>
		/// <value><c>PowerState (PowerState)</c>の値</value>
		public override PowerState PowerState
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					// This property has only a getter; the power state is reported by the inner
					// service.
					PowerState propvalue = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// ServiceObjectDescription プロパティ
		/// </summary>
		/// <value><c>string (string)</c>の値</value>
		public override string ServiceObjectDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
					// This describes the inner service object and is returned unchanged, not
					// replaced with text about this wrapper.
					string propvalue = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// ServiceObjectVersion プロパティ
		/// </summary>
		public override System.Version ServiceObjectVersion
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
					// The version reference comes from the inner service unchanged, so callers see
					// the inner service's version rather than one for this wrapper.
					System.Version propvalue = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// State プロパティ
		/// </summary>
		/// <value><c>ControlState (ControlState)</c>の値</value>
		public override ControlState State
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "State");
					// The control state is read from the inner service; this class keeps no state
					// of its own for Open or Close.
					ControlState propvalue = m_objInnerService.State;
					m_objHelper.ReturnFunction(lCallIndex, "State", true, propvalue);
					return (propvalue);
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex,ex);
					throw ex;
				}
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// SetBitmap メソッド
		/// </summary>
		/// <param name="bitmapNumber"><c>int (int)</c>の値</param>
		/// <param name="fileName"><c>string (string)</c>の値</param>
		/// <param name="alignmentX"><c>int (int)</c>の値</param>
		/// <param name="alignmentY"><c>int (int)</c>の値</param>
		public override void SetBitmap(int bitmapNumber, string fileName, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // The arguments are listed for the helper in the order they are forwarded. Both
                // SetBitmap overloads pass the same name, so only the argument count tells them
                // apart.
                m_objHelper.CallMethod(lCallIndex, "SetBitmap", 
            	        bitmapNumber, 
            	        fileName, 
            	        alignmentX, 
            	        alignmentY);
                // No file existence or range checks happen here; all validation is left to the
                // inner service.
                m_objInnerService.SetBitmap(bitmapNumber, fileName, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// SetBitmap メソッド
		/// </summary>
		/// <param name="bitmapNumber"><c>int (int)</c>の値</param>
		/// <param name="fileName"><c>string (string)</c>の値</param>
		/// <param name="width"><c>int (int)</c>の値</param>
		/// <param name="alignmentX"><c>int (int)</c>の値</param>
		/// <param name="alignmentY"><c>int (int)</c>の値</param>
		public override void SetBitmap(int bitmapNumber, string fileName, int width, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // This overload adds width. It shares the same index and helper sequence as the
                // four-argument overload.
                m_objHelper.CallMethod(lCallIndex, "SetBitmap", 
            	        bitmapNumber, 
            	        fileName, 
            	        width, 
            	        alignmentX, 
            	        alignmentY);
                m_objInnerService.SetBitmap(bitmapNumber, fileName, width, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DisplayBitmap メソッド
		/// </summary>
		/// <param name="fileName"><c>string (string)</c>の値</param>
		/// <param name="alignmentX"><c>int (int)</c>の値</param>
		/// <param name="alignmentY"><c>int (int)</c>の値</param>
		public override void DisplayBitmap(string fileName, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // The file name is forwarded as given, including null or an empty string.
                m_objHelper.CallMethod(lCallIndex, "DisplayBitmap", 
            	        fileName, 
            	        alignmentX, 
            	        alignmentY);
                m_objInnerService.DisplayBitmap(fileName, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayBitmap", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DisplayBitmap メソッド
		/// </summary>
		/// <param name="fileName"><c>string (string)</c>の値</param>
		/// <param name="width"><c>int (int)</c>の値</param>
		/// <param name="alignmentX"><c>int (int)</c>の値</param>
		/// <param name="alignmentY"><c>int (int)</c>の値</param>
		public override void DisplayBitmap(string fileName, int width, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // This is the width overload of DisplayBitmap. Its helper notice also carries the
                // name DisplayBitmap.
                m_objHelper.CallMethod(lCallIndex, "DisplayBitmap", 
            	        fileName, 
            	        width, 
            	        alignmentX, 
            	        alignmentY);
                m_objInnerService.DisplayBitmap(fileName, width, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayBitmap", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ReadCharacterAtCursor メソッド
		/// </summary>
		/// <returns><c>int (int)</c>の値</returns>
		public override int ReadCharacterAtCursor()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // null is passed in place of an argument list, as in every parameterless method of
                // this class.
                m_objHelper.CallMethod(lCallIndex, "ReadCharacterAtCursor", null);
                int retvalue = m_objInnerService.ReadCharacterAtCursor();
				// The character code from the inner service goes to the helper with true and is
				// then returned unchanged.
				m_objHelper.ReturnFunction(lCallIndex, "ReadCharacterAtCursor", true, retvalue);
                return (retvalue);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DefineGlyph メソッド
		/// </summary>
		/// <param name="glyphCode"><c>int (int)</c>の値</param>
		/// <param name="glyph"><c>byte[] (byte[])</c>の値</param>
		public override void DefineGlyph(int glyphCode, byte[] glyph)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // The wrapper passes the same glyph array reference to the helper and to the inner
                // service without copying it.
                m_objHelper.CallMethod(lCallIndex, "DefineGlyph", 
            	        glyphCode, 
            	        glyph);
                m_objInnerService.DefineGlyph(glyphCode, glyph);
				m_objHelper.ReturnFunction(lCallIndex, "DefineGlyph", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// RefreshWindow メソッド
		/// </summary>
		/// <param name="window"><c>int (int)</c>の値</param>
		public override void RefreshWindow(int window)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "RefreshWindow", 
            	        window);
                // The window number is forwarded without comparing it to DeviceWindows.
                m_objInnerService.RefreshWindow(window);
				m_objHelper.ReturnFunction(lCallIndex, "RefreshWindow", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DestroyWindow メソッド
		/// </summary>
		public override void DestroyWindow()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "DestroyWindow", null);
                // The window to destroy is chosen by the inner service; this method passes no
                // argument.
                m_objInnerService.DestroyWindow();
				m_objHelper.ReturnFunction(lCallIndex, "DestroyWindow", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// CreateWindow メソッド
		/// </summary>
		/// <param name="viewportRow"><c>int (int)</c>の値</param>
		/// <param name="viewportColumn"><c>int (int)</c>の値</param>
		/// <param name="viewportHeight"><c>int (int)</c>の値</param>
		/// <param name="viewportWidth"><c>int (int)</c>の値</param>
		/// <param name="windowHeight"><c>int (int)</c>の値</param>
		/// <param name="windowWidth"><c>int (int)</c>の値</param>
		public override void CreateWindow(int viewportRow, int viewportColumn, int viewportHeight, int viewportWidth, int windowHeight, int windowWidth)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // The six sizes go to the helper and to the inner service in one fixed order:
                // viewport row, column, height and width, then window height and width. Swapping
                // them in one call but not the other would make the helper's arguments disagree
                // with the values actually used.
                m_objHelper.CallMethod(lCallIndex, "CreateWindow", 
            	        viewportRow, 
            	        viewportColumn, 
            	        viewportHeight, 
            	        viewportWidth, 
            	        windowHeight, 
            	        windowWidth);
                m_objInnerService.CreateWindow(viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight, windowWidth);
				m_objHelper.ReturnFunction(lCallIndex, "CreateWindow", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// SetDescriptor メソッド
		/// </summary>
		/// <param name="descriptor"><c>int (int)</c>の値</param>
		/// <param name="attribute"><c>DisplaySetDescriptor (DisplaySetDescriptor)</c>の値</param>
		public override void SetDescriptor(int descriptor, DisplaySetDescriptor attribute)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "SetDescriptor", 
            	        descriptor, 
            	        attribute);
                // The descriptor number and attribute are forwarded unchanged.
                m_objInnerService.SetDescriptor(descriptor, attribute);
				m_objHelper.ReturnFunction(lCallIndex, "SetDescriptor", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ClearDescriptors メソッド
		/// </summary>
		public override void ClearDescriptors()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "ClearDescriptors", null);
                // Clearing is done entirely by the inner service.
                m_objInnerService.ClearDescriptors();
				m_objHelper.ReturnFunction(lCallIndex, "ClearDescriptors", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ScrollText メソッド
		/// </summary>
		/// <param name="direction"><c>DisplayScrollText (DisplayScrollText)</c>の値</param>
		/// <param name="units"><c>int (int)</c>の値</param>
		public override void ScrollText(DisplayScrollText direction, int units)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "ScrollText", 
            	        direction, 
            	        units);
                // The direction and unit count are forwarded; the wrapper does not scroll or keep
                // any text.
                m_objInnerService.ScrollText(direction, units);
				m_objHelper.ReturnFunction(lCallIndex, "ScrollText", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DisplayTextAt メソッド
		/// </summary>
		/// <param name="row"><c>int (int)</c>の値</param>
		/// <param name="column"><c>int (int)</c>の値</param>
		/// <param name="data"><c>string (string)</c>の値</param>
		public override void DisplayTextAt(int row, int column, string data)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "DisplayTextAt", 
            	        row, 
            	        column, 
            	        data);
                // The row and column are not checked against Rows or Columns here.
                m_objInnerService.DisplayTextAt(row, column, data);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayTextAt", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DisplayTextAt メソッド
		/// </summary>
		/// <param name="row"><c>int (int)</c>の値</param>
		/// <param name="column"><c>int (int)</c>の値</param>
		/// <param name="data"><c>string (string)</c>の値</param>
		/// <param name="attribute"><c>DisplayTextMode (DisplayTextMode)</c>の値</param>
		public override void DisplayTextAt(int row, int column, string data, DisplayTextMode attribute)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                // The attribute overload of DisplayTextAt. Its helper notice carries the same name
                // as the overload without an attribute.
                m_objHelper.CallMethod(lCallIndex, "DisplayTextAt", 
            	        row, 
            	        column, 
            	        data, 
            	        attribute);
                m_objInnerService.DisplayTextAt(row, column, data, attribute);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayTextAt", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DisplayText メソッド
		/// </summary>
		/// <param name="data"><c>string (string)</c>の値</param>
		public override void DisplayText(string data)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "DisplayText", 
            	        data);
                // The string is forwarded as given; no escape processing or character set mapping
                // happens in the wrapper.
                m_objInnerService.DisplayText(data);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayText", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DisplayText メソッド
		/// </summary>
		/// <param name="data"><c>string (string)</c>の値</param>
		/// <param name="attribute"><c>DisplayTextMode (DisplayTextMode)</c>の値</param>
		public override void DisplayText(string data, DisplayTextMode attribute)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "DisplayText", 
            	        data, 
            	        attribute);
                // The attribute is forwarded with the text, unchecked against CapBlink or
                // CapReverse.
                m_objInnerService.DisplayText(data, attribute);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayText", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ClearText メソッド
		/// </summary>
		public override void ClearText()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "ClearText", null);
                // Clears through the inner service only.
                m_objInnerService.ClearText();
				m_objHelper.ReturnFunction(lCallIndex, "ClearText", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// UpdateStatistics メソッド
		/// </summary>
		public override void UpdateStatistics(StatisticCategories statistics, object value)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", 
            	        statistics, 
            	        value);
                // A category and a value are forwarded; the object value is passed through without
                // any type check.
                m_objInnerService.UpdateStatistics(statistics, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// UpdateStatistics メソッド
		/// </summary>
		public override void UpdateStatistics(Statistic[] statistics)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", 
            	        statistics);
                // The array reference is forwarded to both the helper and the inner service.
                m_objInnerService.UpdateStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// UpdateStatistic メソッド
		/// </summary>
		public override void UpdateStatistic(string name, object value)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", 
            	        name, 
            	        value);
                // The statistic name and value are forwarded unchanged.
                m_objInnerService.UpdateStatistic(name, value);
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// RetrieveStatistic メソッド
		/// </summary>
		/// <param name="statistic"><c>string (string)</c>の値</param>
		public override string RetrieveStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", 
            	        statistic);
                // The statistics text from the inner service goes to the helper and back to the
                // caller unchanged.
                string retvalue = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, retvalue);
                return (retvalue);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// RetrieveStatistics メソッド
		/// </summary>
		/// <param name="statistics"><c>string[] (string[])</c>の値</param>
		public override string RetrieveStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", 
            	        statistics);
                // Same as RetrieveStatistic but for a list of names; the array reference is
                // forwarded as given.
                string retvalue = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, retvalue);
                return (retvalue);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// RetrieveStatistics メソッド
		/// </summary>
		/// <param name="statistics"><c>StatisticCategories (StatisticCategories)</c>の値</param>
		public override string RetrieveStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", 
            	        statistics);
                // This overload selects statistics by category instead of by name.
                string retvalue = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, retvalue);
                return (retvalue);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// RetrieveStatistics メソッド
		/// </summary>
		public override string RetrieveStatistics()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
                // The parameterless overload passes null as the argument list and forwards to the
                // parameterless inner call.
                string retvalue = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, retvalue);
                return (retvalue);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ResetStatistic メソッド
		/// </summary>
		/// <param name="statistic"><c>string (string)</c>の値</param>
		public override void ResetStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "ResetStatistic", 
            	        statistic);
                // Reset is forwarded by name; nothing is returned.
                m_objInnerService.ResetStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ResetStatistics メソッド
		/// </summary>
		/// <param name="statistics"><c>string[] (string[])</c>の値</param>
		public override void ResetStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", 
            	        statistics);
                // A reset by name list; the array reference is forwarded as given.
                m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ResetStatistics メソッド
		/// </summary>
		/// <param name="statistics"><c>StatisticCategories (StatisticCategories)</c>の値</param>
		public override void ResetStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", 
            	        statistics);
                // A reset by category.
                m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// ResetStatistics メソッド
		/// </summary>
		public override void ResetStatistics()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
                // The parameterless reset is forwarded.
                m_objInnerService.ResetStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// Release メソッド
		/// </summary>
		public override void Release()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "Release", null);
                // Release does not call EndTrace; calls after it still go through the helper until
                // Close.
                m_objInnerService.Release();
				m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// DirectIO メソッド
		/// </summary>
		/// <param name="command"><c>int (int)</c>の値</param>
		/// <param name="data"><c>int (int)</c>の値</param>
		/// <param name="obj"><c>object (object)</c>の値</param>
		public override DirectIOData DirectIO(int command, int data, object obj)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "DirectIO", 
            	        command, 
            	        data, 
            	        obj);
                // The command and data are forwarded unchanged, so their meaning is defined only
                // by the inner service. The returned DirectIOData goes to the helper with true and
                // then to the caller.
                DirectIOData retvalue = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, retvalue);
                return (retvalue);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// Open メソッド
		/// </summary>
		public override void Open()
		{
			// The three trace settings come from the service object's configuration. The null
			// checks below treat a null result as an absent setting.
			string mivolix_trace_file = GetConfigurationProperty("mivolix.trace.file");
			string mivolix_trace_max_size = GetConfigurationProperty("mivolix.trace.max.size");
			string mivolix_tracing = GetConfigurationProperty("mivolix.tracing");

			// These defaults stay in effect when any setting is missing, so StartTrace then
			// receives false and a size of 0.
			int iTraceSize = 0;
			bool bTracing = false;

			// Tracing can be switched on only when all three settings are present. If any is null,
			// the parse block is skipped, but StartTrace is still called, with the file value as
			// it stands, which may be null.
			if (mivolix_trace_file != null && mivolix_tracing != null &&
				 mivolix_trace_max_size != null)
			{
				// MaxKByte -> Byte に変換する
				try 
				{
					// The size is given in kilobytes and becomes bytes: "512" gives 524288. A
					// non-numeric value such as "abc" throws FormatException, which is caught
					// below. A value above 2097151 goes past int range when multiplied by 1024; in
					// an unchecked context that wraps silently instead of throwing.
					iTraceSize=int.Parse(mivolix_trace_max_size) * 1024;	
					// bool.Parse accepts only true or false, in any letter case and with
					// surrounding white space; "1" or "yes" throws FormatException.
					bTracing=bool.Parse(mivolix_tracing);
				} catch {
					// Any parse failure turns tracing off. If the size parsed but the flag did
					// not, iTraceSize keeps the parsed byte count while tracing stays off: size
					// "10" with flag "on" gives 10240 and false.
					bTracing = false;
				} 
			}
			// The logical name is read whether or not the trace settings exist, and may be null.
			string sLogicalName = null;
			sLogicalName = GetConfigurationProperty("LogicalName");

			// m_strDeviceName is passed as it stands at this moment. This class never assigns it,
			// so it is null unless set before Open runs.
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, sLogicalName);
			// TraceModeが設定されていない場合、オブジェクトを初期化しない
			m_objHelper.StartTrace(bTracing, mivolix_trace_file, iTraceSize);

            // Open takes its index only after StartTrace, so the index reflects the trace mode
            // StartTrace leaves in the helper rather than the mode before Open.
            long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "Open", null);
                // The inner service is opened only after the helper has been set up, so the helper
                // has been given the device details and trace settings before the device is
                // touched.
                m_objInnerService.Open();
				m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				// EndTrace follows ThrowException, matching the StartTrace above when the inner
				// Open fails. After a successful Open, EndTrace waits until Close.
				m_objHelper.EndTrace();
				throw ex;
			}
		}

		/// <summary>
		/// Close メソッド
		/// </summary>
		public override void Close()
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "Close", null);
                m_objInnerService.Close();
				m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
				// EndTrace runs after ReturnFunction, so the helper gets the Close result before
				// tracing ends. If the inner Close throws, control jumps to the catch and EndTrace
				// is not called.
				m_objHelper.EndTrace();
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// Claim メソッド
		/// </summary>
		/// <param name="timeout"><c>int (int)</c>の値</param>
		public override void Claim(int timeout)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "Claim", 
            	        timeout);
                // The timeout is forwarded unchanged; the wrapper itself never waits.
                m_objInnerService.Claim(timeout);
				m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		/// <summary>
		/// CheckHealth メソッド
		/// </summary>
		/// <param name="level"><c>HealthCheckLevel (HealthCheckLevel)</c>の値</param>
		public override String CheckHealth(HealthCheckLevel level)
		{
			long lCallIndex = GetCallIndex();

			try
			{
                m_objHelper.CallMethod(lCallIndex, "CheckHealth", 
            	        level);
                // The health text from the inner service goes to the helper with true and is
                // returned as given.
                String retvalue = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, retvalue);
                return (retvalue);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex,ex);
				throw ex;
			}
		}

		#endregion

		#region Device common events

		/// <summary>
		/// DirectIOEventハンドラ
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent
		{
			add
			{
				// The relay is attached to the inner service only when the first outside handler
				// arrives. Adding a second handler therefore does not add a second relay
				// registration.
				if (null == TraceDirectIOEvent)
				{
					// A new delegate is built here. The removal below can still detach it, because
					// delegates with the same target and method compare equal.
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				// The handler is added after the relay is attached, so an event raised by the
				// inner service finds the handler already registered.
				TraceDirectIOEvent += value;
			}
			remove
			{
				// The handler is removed first, so the null check sees the list without it.
				// Removing a handler that was never added leaves the list unchanged.
				TraceDirectIOEvent -= value;
				if (null == TraceDirectIOEvent)
				{
					// Once the last outside handler is gone, the relay is detached, so the inner
					// service no longer calls into this wrapper for this event.
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
        }

        /// <summary>
        /// このクラスのDirectIOEventです。
        /// </summary>
        private event DirectIOEventHandler TraceDirectIOEvent;

		/// <summary>
		/// 内部クラスのDirectIOEventハンドラ
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">DirectIOEventHandlerのパラメータ</param>
		private void m_objInnerService_DirectIOEvent(Object sender, DirectIOEventArgs e)
		{
			// Each raised event gets its own index, drawn from the same shared counter as property
			// and method calls.
			long lCallIndex = GetCallIndex();

			try
			{
				// The helper is told about the event before any subscriber runs, and EndEvent runs
				// after all of them return. A subscriber that throws skips EndEvent and goes to
				// the catch.
				m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
				// Checked because invoking an event with no subscribers would throw
				// NullReferenceException; this covers a raise that arrives after the last handler
				// was removed.
				if (null != TraceDirectIOEvent)
				{
					// The sender given to subscribers is the one the inner service supplied, not
					// this wrapper.
					TraceDirectIOEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				// The exception is rethrown into whatever code in the inner service raised the
				// event.
				throw ex;
			}
		}

		/// <summary>
		/// StatusUpdateEventハンドラ
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
		{
			add
			{
				// Works the same way as DirectIOEvent: one relay registration on the inner service
				// while at least one outside handler exists.
				if (null == TraceStatusUpdateEvent)
				{
					m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
				TraceStatusUpdateEvent += value;
			}
			remove
			{
				TraceStatusUpdateEvent -= value;
				// After the removal, an empty list means the relay is detached from the inner
				// service.
				if (null == TraceStatusUpdateEvent)
				{
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
        }

        /// <summary>
        /// このクラスのStatusUpdateEventです。
        /// </summary>
        private event StatusUpdateEventHandler TraceStatusUpdateEvent;

		/// <summary>
		/// 内部クラスのStatusUpdateEventハンドラ
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">StatusUpdateEventHandlerのパラメータ</param>
		private void m_objInnerService_StatusUpdateEvent(Object sender, StatusUpdateEventArgs e)
		{
			// Status events take an index from the same shared counter, so they interleave with
			// method indexes in one sequence.
			long lCallIndex = GetCallIndex();

			try
			{
				// FireEvent and EndEvent bracket delivery to every subscriber, with the status
				// arguments passed unchanged.
				m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
				if (null != TraceStatusUpdateEvent)
				{
					// Subscribers receive the inner service's sender and the original event
					// arguments.
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				// A subscriber exception goes to the helper and is then rethrown into the raising
				// code.
				throw ex;
			}
		}

		#endregion

		#region FirmwareUpdatable

		/// <summary>
		/// CapCompareFirmwareVersion プロパティ
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					bool ret = m_objInnerService.CapCompareFirmwareVersion;
					// The capability is turned into text, "True" or "False", before it reaches the
					// helper, unlike the other capability getters, which pass the bool. The caller
					// still receives the bool.
					String prop = ret.ToString();
					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, prop);
					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}
		/// <summary>
		/// CapUpdateFirmware プロパティ
		/// </summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				long lCallIndex = GetCallIndex();

				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					bool ret = m_objInnerService.CapUpdateFirmware;
					// Same conversion as CapCompareFirmwareVersion; only the helper receives the
					// text.
					String prop = ret.ToString();
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, prop);
					return ret;
				}
				catch (Exception ex)
				{
					m_objHelper.ThrowException(lCallIndex, ex);
					throw ex;
				}
			}
		}

		/// <summary>
		/// CompareFirmwareVersion メソッド
		/// </summary>
		/// <param name="firmwareFileName">ファームウェアファイル</param>
		/// <returns>ファームウェアの比較結果</returns>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
				CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// Completion is passed to CallEndMethod with both the file name and the comparison
				// result, instead of to ReturnFunction.
				m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, ret);
				return ret;
			}
			catch (Exception ex)
			{
				m_objHelper.ThrowException(lCallIndex, ex);
				throw ex;
			}
		}

		/// <summary>
		/// UpdateFirmware メソッド
		/// </summary>
		/// <param name="firmwareFileName">ファームウェアファイル</param>
		public override void UpdateFirmware(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();

			try
			{
				m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
				m_objInnerService.UpdateFirmware(firmwareFileName);
				// CallEndMethod receives only the file name, because this method has no result. If
				// the inner update throws, CallEndMethod is skipped and the exception goes to
				// ThrowException.
				m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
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
