/*
 * Wraps another LineDisplay service held in m_objInnerService and forwards each overridden
 * property, method and event to it, recording the call through a CommonTraceServiceHelper. A
 * forwarded member takes a sequence number from GetCallIndex, reports the call and its arguments,
 * calls the inner service, reports completion or the result, and on an exception reports it and
 * rethrows the same object. Open reads trace settings from configuration and starts the helper's
 * trace before opening the inner service. Close ends the trace after the inner Close succeeds.
 * Inner events are relayed through private events that stay hooked to the inner service only while
 * outer handlers exist.
 */
using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.disp
{
	/// <summary>
	/// Abstract, so a derived class has to supply the inner service in m_objInnerService and the
	/// device name in m_strDeviceName. No code in this class assigns either one, and the forwarding
	/// members dereference m_objInnerService directly, so it must be set before the first property,
	/// method or event subscription is used.
	/// </summary>
	public abstract class CommonLineDisplayTraceService : LineDisplay
	{
		// インナサービスの処理を行うシステム
		protected LineDisplay m_objInnerService;
		/// <summary>
		/// Receives every trace entry this wrapper produces. In this class it is assigned only in
		/// the constructor and cleared only by the finalizer.
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper;
		/// <summary>
		/// Category label handed to the helper in Open. The constructor fixes it to "LineDisplay"
		/// for every instance.
		/// </summary>
		protected string m_strDeviceCategory;
		/// <summary>
		/// Passed with the category and logical name to InitializeDeviceInformation in Open. It is
		/// still null at that point unless a derived class has set it beforehand.
		/// </summary>
		protected string m_strDeviceName;
		/// <summary>
		/// Static, so it is one counter shared by every instance of this class and of its derived
		/// classes in the process. It changes only inside GetCallIndexCount while g_objCountLock is
		/// held.
		/// </summary>
		protected static long g_lCallIndex;
		/// <summary>
		/// Lock object that serialises access to g_lCallIndex. It is created once by the static
		/// constructor.
		/// </summary>
		protected static object g_objCountLock;

		/// <summary>
		/// The runtime runs this before any instance is created or any static member is used, so
		/// the lock object exists before GetCallIndexCount can lock on it.
		/// </summary>
		static CommonLineDisplayTraceService()
		{
			g_objCountLock = new object();
		}

		/// <summary>
		/// Hands out the next number in the process-wide sequence. The first call returns 1, the
		/// second returns 2, and so on, regardless of which instance asks.
		/// </summary>
		protected static long GetCallIndexCount()
		{
			long lCallIndex;
			lock (g_objCountLock)
			{
				g_lCallIndex++;
				// The value is copied while the lock is still held. Reading g_lCallIndex after
				// leaving the lock could return a number another thread had already advanced to,
				// so two calls could end up tagged alike.
				lCallIndex = g_lCallIndex;
			}
			return lCallIndex;
		}

		/// <summary>
		/// Each wrapper creates its own helper object, while call numbering stays shared through
		/// the static counter.
		/// </summary>
		public CommonLineDisplayTraceService()
		{
			m_objHelper = new CommonTraceServiceHelper();
			m_strDeviceCategory = "LineDisplay";
		}

		/// <summary>
		/// Only drops the two references. It does not call Close, EndTrace or anything on the inner
		/// service.
		/// </summary>
		~CommonLineDisplayTraceService()
		{
			m_objInnerService = null;
			m_objHelper = null;
		}

		/// <summary>
		/// Returns 0 whenever the helper reports trace mode off, so the shared counter advances
		/// only for calls made while tracing. For example, with tracing on in two wrappers,
		/// interleaved calls are numbered 1, 2, 3 across both wrappers rather than separately per
		/// wrapper.
		/// </summary>
		protected long GetCallIndex()
		{
			long lCallIndex = 0;
			if ( m_objHelper.IsTraceMode() == true )
			{
				lCallIndex = GetCallIndexCount();
			}
			return lCallIndex;
		}

		// LineDisplay インナーサービスとのデリゲート
		public override DisplayBlink CapBlink
		{
			// The getters below follow this shape: log the read, fetch the value from the inner
			// service, log it with the true flag, and return that same value. The two firmware
			// capability getters near the end are the exception, because they log a string form of
			// the value instead.
			get
			{
				// Taken before the try block so the catch block can tag the exception entry with
				// the same number as the call entry.
				long lCallIndex = GetCallIndex();
				try
				{
					// Logged before the inner read, so the trace shows the attempt even when the
					// inner getter throws.
					m_objHelper.CallGetProperty(lCallIndex, "CapBlink");
					DisplayBlink local = m_objInnerService.CapBlink;
					// The true flag marks that a return value accompanies the entry. Setters and
					// void methods pass false with null instead.
					m_objHelper.ReturnFunction(lCallIndex, "CapBlink", true, local);
					return local;
				}
				catch (Exception e)
				{
					// The exception is recorded against this call's number. The same exception
					// object is then thrown on, so the caller sees the inner service's exception
					// type and not a wrapped one.
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapBitmap
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapBitmap");
					// Nothing is cached in the wrapper, so each read of a capability reaches the
					// inner service again.
					bool local = m_objInnerService.CapBitmap;
					m_objHelper.ReturnFunction(lCallIndex, "CapBitmap", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapBlinkRate
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// The literal name is the only thing in the trace that identifies the member,
					// so renaming the property does not change what is logged.
					m_objHelper.CallGetProperty(lCallIndex, "CapBlinkRate");
					bool local = m_objInnerService.CapBlinkRate;
					m_objHelper.ReturnFunction(lCallIndex, "CapBlinkRate", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapBrightness
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapBrightness");
					bool local = m_objInnerService.CapBrightness;
					m_objHelper.ReturnFunction(lCallIndex, "CapBrightness", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override CharacterSetCapability CapCharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCharacterSet");
					// The enum value read from the inner service is passed on unchanged, both to
					// the helper and to the caller.
					CharacterSetCapability local = m_objInnerService.CapCharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "CapCharacterSet", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override DisplayCursors CapCursorType
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCursorType");
					DisplayCursors local = m_objInnerService.CapCursorType;
					m_objHelper.ReturnFunction(lCallIndex, "CapCursorType", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapCustomGlyph
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCustomGlyph");
					bool local = m_objInnerService.CapCustomGlyph;
					m_objHelper.ReturnFunction(lCallIndex, "CapCustomGlyph", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapDescriptors
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapDescriptors");
					bool local = m_objInnerService.CapDescriptors;
					m_objHelper.ReturnFunction(lCallIndex, "CapDescriptors", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapHMarquee
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapHMarquee");
					// As with the other capability getters, whatever the inner service reports is
					// logged and returned without any check against other capabilities.
					bool local = m_objInnerService.CapHMarquee;
					m_objHelper.ReturnFunction(lCallIndex, "CapHMarquee", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapICharWait
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapICharWait");
					bool local = m_objInnerService.CapICharWait;
					m_objHelper.ReturnFunction(lCallIndex, "CapICharWait", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapMapCharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapMapCharacterSet");
					bool local = m_objInnerService.CapMapCharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "CapMapCharacterSet", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override DisplayReadBack CapReadBack
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapReadBack");
					DisplayReadBack local = m_objInnerService.CapReadBack;
					m_objHelper.ReturnFunction(lCallIndex, "CapReadBack", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override DisplayReverse CapReverse
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapReverse");
					// The inner service decides the reverse-video capability. This wrapper neither
					// adjusts nor validates the value it reports.
					DisplayReverse local = m_objInnerService.CapReverse;
					m_objHelper.ReturnFunction(lCallIndex, "CapReverse", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapScreenMode
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapScreenMode");
					bool local = m_objInnerService.CapScreenMode;
					m_objHelper.ReturnFunction(lCallIndex, "CapScreenMode", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapVMarquee
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapVMarquee");
					bool local = m_objInnerService.CapVMarquee;
					m_objHelper.ReturnFunction(lCallIndex, "CapVMarquee", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int BlinkRate
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "BlinkRate");
					int local = m_objInnerService.BlinkRate;
					m_objHelper.ReturnFunction(lCallIndex, "BlinkRate", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			// The setters below follow this shape: log the new value, assign it to the inner
			// service, then log completion with false and null, since nothing is returned.
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// The value is logged before the inner service sees it. A value the inner
					// service rejects therefore still appears in the trace, followed by its
					// exception entry.
					m_objHelper.CallSetProperty(lCallIndex, "BlinkRate", value);
					m_objInnerService.BlinkRate = value;
					// Reached only when the inner assignment did not throw. A rejected value
					// leaves no completion entry, only the exception entry.
					m_objHelper.ReturnFunction(lCallIndex, "BlinkRate", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int CharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSet");
					int local = m_objInnerService.CharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CharacterSet", value);
					// No range check happens here. Validation of the character set number is left
					// to the inner service, and its exception passes through the catch below.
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

		public override int[] CharacterSetList
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSetList");
					// The array reference obtained from the inner service is both logged and
					// returned. This wrapper makes no copy of it.
					int[] local = m_objInnerService.CharacterSetList;
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSetList", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int Columns
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Columns");
					int local = m_objInnerService.Columns;
					m_objHelper.ReturnFunction(lCallIndex, "Columns", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int CurrentWindow
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CurrentWindow");
					int local = m_objInnerService.CurrentWindow;
					m_objHelper.ReturnFunction(lCallIndex, "CurrentWindow", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CurrentWindow", value);
					// The wrapper keeps no window state of its own. CurrentWindow therefore
					// reflects only what the inner service holds after CreateWindow or
					// DestroyWindow.
					m_objInnerService.CurrentWindow = value;
					m_objHelper.ReturnFunction(lCallIndex, "CurrentWindow", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int CursorColumn
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorColumn");
					int local = m_objInnerService.CursorColumn;
					m_objHelper.ReturnFunction(lCallIndex, "CursorColumn", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CursorColumn", value);
					// Cursor column and row are forwarded separately. Moving the cursor takes two
					// setter calls, each with its own call number and trace entries.
					m_objInnerService.CursorColumn = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorColumn", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int CursorRow
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorRow");
					int local = m_objInnerService.CursorRow;
					m_objHelper.ReturnFunction(lCallIndex, "CursorRow", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CursorRow", value);
					m_objInnerService.CursorRow = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorRow", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override DisplayCursors CursorType
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorType");
					DisplayCursors local = m_objInnerService.CursorType;
					m_objHelper.ReturnFunction(lCallIndex, "CursorType", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					// The cursor style value is passed through as given, without checking it
					// against CapCursorType.
					m_objHelper.CallSetProperty(lCallIndex, "CursorType", value);
					m_objInnerService.CursorType = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorType", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CursorUpdate
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CursorUpdate");
					bool local = m_objInnerService.CursorUpdate;
					m_objHelper.ReturnFunction(lCallIndex, "CursorUpdate", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "CursorUpdate", value);
					// Forwarded unchanged. Whether the cursor moves after output is decided by the
					// inner service.
					m_objInnerService.CursorUpdate = value;
					m_objHelper.ReturnFunction(lCallIndex, "CursorUpdate", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override RangeOfCharacters[] CustomGlyphList
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CustomGlyphList");
					// As with CharacterSetList, the array reference from the inner service is
					// logged and returned as received.
					RangeOfCharacters[] local = m_objInnerService.CustomGlyphList;
					m_objHelper.ReturnFunction(lCallIndex, "CustomGlyphList", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int DeviceBrightness
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceBrightness");
					int local = m_objInnerService.DeviceBrightness;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceBrightness", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "DeviceBrightness", value);
					// No clamping to any brightness range is done here. An out-of-range value
					// reaches the inner service, and any exception it raises is logged and
					// rethrown.
					m_objInnerService.DeviceBrightness = value;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceBrightness", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int DeviceColumns
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceColumns");
					// Device geometry values come from the inner service on every read. Nothing
					// here relates them to Columns or Rows.
					int local = m_objInnerService.DeviceColumns;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceColumns", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int DeviceDescriptors
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescriptors");
					int local = m_objInnerService.DeviceDescriptors;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescriptors", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int DeviceRows
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceRows");
					int local = m_objInnerService.DeviceRows;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceRows", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int DeviceWindows
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceWindows");
					int local = m_objInnerService.DeviceWindows;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceWindows", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int GlyphHeight
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "GlyphHeight");
					int local = m_objInnerService.GlyphHeight;
					m_objHelper.ReturnFunction(lCallIndex, "GlyphHeight", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int GlyphWidth
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "GlyphWidth");
					int local = m_objInnerService.GlyphWidth;
					m_objHelper.ReturnFunction(lCallIndex, "GlyphWidth", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int InterCharacterWait
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "InterCharacterWait");
					int local = m_objInnerService.InterCharacterWait;
					m_objHelper.ReturnFunction(lCallIndex, "InterCharacterWait", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "InterCharacterWait", value);
					// The wait value is logged, then forwarded. This wrapper applies no wait or
					// delay of its own.
					m_objInnerService.InterCharacterWait = value;
					m_objHelper.ReturnFunction(lCallIndex, "InterCharacterWait", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool MapCharacterSet
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MapCharacterSet");
					bool local = m_objInnerService.MapCharacterSet;
					m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MapCharacterSet", value);
					// Only the flag is forwarded. Any character mapping happens inside the inner
					// service when text is displayed.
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

		public override DisplayMarqueeFormat MarqueeFormat
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeFormat");
					DisplayMarqueeFormat local = m_objInnerService.MarqueeFormat;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeFormat", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeFormat", value);
					// The marquee settings here and in the next three properties are independent
					// pass-throughs. Setting them in any order is forwarded in that order, with no
					// combined validation in this wrapper.
					m_objInnerService.MarqueeFormat = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeFormat", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int MarqueeRepeatWait
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeRepeatWait");
					int local = m_objInnerService.MarqueeRepeatWait;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeRepeatWait", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeRepeatWait", value);
					m_objInnerService.MarqueeRepeatWait = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeRepeatWait", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override DisplayMarqueeType MarqueeType
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeType");
					DisplayMarqueeType local = m_objInnerService.MarqueeType;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeType", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeType", value);
					// The marquee type is logged and assigned like the other setters. Starting or
					// stopping a marquee is left entirely to the inner service.
					m_objInnerService.MarqueeType = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeType", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int MarqueeUnitWait
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeUnitWait");
					int local = m_objInnerService.MarqueeUnitWait;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeUnitWait", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeUnitWait", value);
					m_objInnerService.MarqueeUnitWait = value;
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeUnitWait", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int MaximumX
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MaximumX");
					// Bitmap coordinate limits are read from the inner service and not stored, so
					// they can change between reads if the inner service changes them.
					int local = m_objInnerService.MaximumX;
					m_objHelper.ReturnFunction(lCallIndex, "MaximumX", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int MaximumY
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "MaximumY");
					int local = m_objInnerService.MaximumY;
					m_objHelper.ReturnFunction(lCallIndex, "MaximumY", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int Rows
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Rows");
					int local = m_objInnerService.Rows;
					m_objHelper.ReturnFunction(lCallIndex, "Rows", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override int ScreenMode
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ScreenMode");
					int local = m_objInnerService.ScreenMode;
					m_objHelper.ReturnFunction(lCallIndex, "ScreenMode", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "ScreenMode", value);
					// Forwarded without checking DeviceEnabled or ScreenModeList. Any state
					// precondition for changing the mode is enforced by the inner service, if at
					// all.
					m_objInnerService.ScreenMode = value;
					m_objHelper.ReturnFunction(lCallIndex, "ScreenMode", false, null);
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override DisplayScreenMode[] ScreenModeList
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ScreenModeList");
					// The list of modes is logged and returned as the same array reference the
					// inner service gave.
					DisplayScreenMode[] local = m_objInnerService.ScreenModeList;
					m_objHelper.ReturnFunction(lCallIndex, "ScreenModeList", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override PowerReporting CapPowerReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					PowerReporting local = m_objInnerService.CapPowerReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapStatisticsReporting
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
					bool local = m_objInnerService.CapStatisticsReporting;
					m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool CapUpdateStatistics
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
					bool local = m_objInnerService.CapUpdateStatistics;
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override string CheckHealthText
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
					// The text is logged and returned exactly as received, null included.
					string local = m_objInnerService.CheckHealthText;
					m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool Claimed
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "Claimed");
					// Ownership state is the inner service's. This wrapper does not track claims
					// itself.
					bool local = m_objInnerService.Claimed;
					m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override string DeviceDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
					string local = m_objInnerService.DeviceDescription;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool DeviceEnabled
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
					bool local = m_objInnerService.DeviceEnabled;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
					// Enabling or disabling is delegated entirely. The trace shows the requested
					// value first, then either completion or the exception from the inner service.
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

		public override string DeviceName
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
					// Read from the inner service and not from m_strDeviceName, so the reported
					// name and the name handed to the helper in Open can differ.
					string local = m_objInnerService.DeviceName;
					m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override bool FreezeEvents
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
					bool local = m_objInnerService.FreezeEvents;
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
					// The relay handlers further down have no freeze logic of their own. They
					// trace whatever the inner service actually raises.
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

		public override PowerNotification PowerNotify
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					PowerNotification local = m_objInnerService.PowerNotify;
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
			set
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
					// Power notification setting is forwarded as given. Any resulting status
					// events arrive through the StatusUpdateEvent relay below.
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

		public override PowerState PowerState
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					PowerState local = m_objInnerService.PowerState;
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override string ServiceObjectDescription
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
					string local = m_objInnerService.ServiceObjectDescription;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override Version ServiceObjectVersion
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
					// The version reported is the inner service's, not anything belonging to this
					// wrapper.
					Version local = m_objInnerService.ServiceObjectVersion;
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		public override ControlState State
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "State");
					// Comes from the inner service, so it reflects the inner Open, Claim and Close
					// state, not whether this wrapper's trace has been started.
					ControlState local = m_objInnerService.State;
					m_objHelper.ReturnFunction(lCallIndex, "State", true, local);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		// インナーサービスのメソッドをコールします
		public override void SetBitmap(int bitmapNumber, string fileName, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The methods below log all arguments in declaration order, call the inner method
				// with the same arguments, and log completion with false and null when nothing is
				// returned.
				m_objHelper.CallMethod(lCallIndex, "SetBitmap", bitmapNumber, fileName, alignmentX, alignmentY);
				m_objInnerService.SetBitmap(bitmapNumber, fileName, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void SetBitmap(int bitmapNumber, string fileName, int width, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// This overload logs width as an extra argument between fileName and alignmentX.
				// The two SetBitmap overloads share one name in the trace and are distinguished
				// only by the number of logged arguments.
				m_objHelper.CallMethod(lCallIndex, "SetBitmap", bitmapNumber, fileName, width, alignmentX, alignmentY);
				m_objInnerService.SetBitmap(bitmapNumber, fileName, width, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DisplayBitmap(string fileName, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The file name is forwarded without checking that the file exists. Loading and
				// any failure belong to the inner service.
				m_objHelper.CallMethod(lCallIndex, "DisplayBitmap", fileName, alignmentX, alignmentY);
				m_objInnerService.DisplayBitmap(fileName, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayBitmap", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DisplayBitmap(string fileName, int width, int alignmentX, int alignmentY)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// Same pattern as the three-argument overload, with width logged and forwarded
				// between fileName and alignmentX.
				m_objHelper.CallMethod(lCallIndex, "DisplayBitmap", fileName, width, alignmentX, alignmentY);
				m_objInnerService.DisplayBitmap(fileName, width, alignmentX, alignmentY);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayBitmap", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override int ReadCharacterAtCursor()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The method takes no arguments, so null is passed where an argument list would
				// go.
				m_objHelper.CallMethod(lCallIndex, "ReadCharacterAtCursor", null);
				int local = m_objInnerService.ReadCharacterAtCursor();
				// Logged with the true flag because this method, unlike the surrounding display
				// methods, returns a value.
				m_objHelper.ReturnFunction(lCallIndex, "ReadCharacterAtCursor", true, local);
				return local;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DefineGlyph(int glyphCode, byte[] glyph)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The same glyph byte array reference goes to the helper and then to the inner
				// service. Its contents are not inspected here.
				m_objHelper.CallMethod(lCallIndex, "DefineGlyph", glyphCode, glyph);
				m_objInnerService.DefineGlyph(glyphCode, glyph);
				m_objHelper.ReturnFunction(lCallIndex, "DefineGlyph", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void RefreshWindow(int window)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RefreshWindow", window);
				// The window number is forwarded unchecked, so an invalid window is reported only
				// by the inner service's exception.
				m_objInnerService.RefreshWindow(window);
				m_objHelper.ReturnFunction(lCallIndex, "RefreshWindow", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DestroyWindow()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "DestroyWindow", null);
				// Destroys whichever window the inner service currently has selected. The wrapper
				// holds no window list to update.
				m_objInnerService.DestroyWindow();
				m_objHelper.ReturnFunction(lCallIndex, "DestroyWindow", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void CreateWindow(int viewportRow, int viewportColumn, int viewportHeight, int viewportWidth, int windowHeight, int windowWidth)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// All six geometry values are logged before the inner service validates them, so a
				// rejected window shape can be read back from the trace together with its
				// exception entry.
				m_objHelper.CallMethod(lCallIndex, "CreateWindow", viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight, windowWidth);
				m_objInnerService.CreateWindow(viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight, windowWidth);
				m_objHelper.ReturnFunction(lCallIndex, "CreateWindow", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void SetDescriptor(int descriptor, DisplaySetDescriptor attribute)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "SetDescriptor", descriptor, attribute);
				// The descriptor number and attribute are forwarded as given, with no check
				// against DeviceDescriptors.
				m_objInnerService.SetDescriptor(descriptor, attribute);
				m_objHelper.ReturnFunction(lCallIndex, "SetDescriptor", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void ClearDescriptors()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ClearDescriptors", null);
				m_objInnerService.ClearDescriptors();
				m_objHelper.ReturnFunction(lCallIndex, "ClearDescriptors", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void ScrollText(DisplayScrollText direction, int units)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ScrollText", direction, units);
				// The direction and unit count are logged, then forwarded. A count of zero or a
				// negative count is passed through for the inner service to handle.
				m_objInnerService.ScrollText(direction, units);
				m_objHelper.ReturnFunction(lCallIndex, "ScrollText", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DisplayTextAt(int row, int column, string data)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "DisplayTextAt", row, column, data);
				// The data string is forwarded unaltered. No length check against Columns or Rows
				// is made here.
				m_objInnerService.DisplayTextAt(row, column, data);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayTextAt", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DisplayTextAt(int row, int column, string data, DisplayTextMode attribute)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "DisplayTextAt", row, column, data, attribute);
				// Same as the three-argument overload, with the text attribute logged after the
				// data.
				m_objInnerService.DisplayTextAt(row, column, data, attribute);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayTextAt", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DisplayText(string data)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "DisplayText", data);
				// The output position is decided by the inner service from its own cursor state,
				// since this overload passes no row or column.
				m_objInnerService.DisplayText(data);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayText", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void DisplayText(string data, DisplayTextMode attribute)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "DisplayText", data, attribute);
				m_objInnerService.DisplayText(data, attribute);
				m_objHelper.ReturnFunction(lCallIndex, "DisplayText", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void ClearText()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ClearText", null);
				// Clearing is done entirely by the inner service. The wrapper keeps no text buffer
				// to reset.
				m_objInnerService.ClearText();
				m_objHelper.ReturnFunction(lCallIndex, "ClearText", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void UpdateStatistics(StatisticCategories statistics, object value)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// value is an object, so whatever the caller passes, null included, is logged and
				// forwarded without conversion.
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

		// インナーサービスのメソッドをコールします
		public override void UpdateStatistics(Statistic[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The statistics array is forwarded as the same reference the caller passed.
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

		// インナーサービスのメソッドをコールします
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

		// インナーサービスのメソッドをコールします
		public override string RetrieveStatistic(string statistic)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
				// Logged with the true flag and returned unchanged, so callers receive the inner
				// service's string as is.
				string local = m_objInnerService.RetrieveStatistic(statistic);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, local);
				return local;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override string RetrieveStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// This overload and the category overload below both log under
				// "RetrieveStatistics", so only the logged argument shows which one ran.
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				string local = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, local);
				return local;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override string RetrieveStatistics(StatisticCategories statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				string local = m_objInnerService.RetrieveStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, local);
				return local;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override string RetrieveStatistics()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The no-argument overload passes null as its argument list, like the other
				// parameterless methods.
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
				string local = m_objInnerService.RetrieveStatistics();
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, local);
				return local;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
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

		// インナーサービスのメソッドをコールします
		public override void ResetStatistics(string[] statistics)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
				// The reset overloads each forward to the matching inner overload. Their trace
				// entries share one name and differ only in the logged argument.
				m_objInnerService.ResetStatistics(statistics);
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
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

		// インナーサービスのメソッドをコールします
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

		// インナーサービスのメソッドをコールします
		public override void Release()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "Release", null);
				// Release does not end the trace. Only Close, and an Open that fails, call
				// EndTrace.
				m_objInnerService.Release();
				m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override DirectIOData DirectIO(int command, int data, object obj)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// command, data and obj are logged before the inner call. The DirectIOData
				// returned by the inner service is logged with the true flag and handed back
				// unchanged.
				m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
				DirectIOData local = m_objInnerService.DirectIO(command, data, obj);
				m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, local);
				return local;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void Open()
		{
			// トレースフラグをセットする
			String fileName = GetConfigurationProperty("mivolix.trace.file");
			// The trace file name, the maximum size and the on/off switch all come from the
			// device's configuration properties.
			String strFileSize = GetConfigurationProperty("mivolix.trace.max.size");
			String strTrace = GetConfigurationProperty("mivolix.tracing");
			int fileSize = 0;
			Boolean trace = false;
			// Tracing can be switched on only when all three settings are present. If any one is
			// null, trace stays false and fileSize stays 0, although whatever fileName was read is
			// still passed to StartTrace.
			if((fileName != null ) && (strFileSize != null ) && (strTrace != null))
			{
				try{
					// The configured number is multiplied by 1024. For example, "512" gives
					// 524288. A non-numeric value makes Int32.Parse throw, and the catch below
					// then leaves tracing off. The configured number must not exceed 2097151 for
					// the product to fit in an int.
					fileSize = Int32.Parse(strFileSize) * 1024;
					// Boolean.Parse accepts "true" or "false" in any letter case and ignores
					// surrounding whitespace. If the size parsed but this line throws, fileSize
					// keeps the computed product while trace is forced to false.
					trace = Boolean.Parse(strTrace);
				}
				catch( Exception )
				{
					// Any parse failure disables tracing instead of failing Open, so Open
					// continues with trace false.
					trace = false;
				}
			}
			string logicalDeviceName = null;
			// The logical name is read from configuration and handed to the helper together with
			// the category and device name.
			logicalDeviceName = GetConfigurationProperty("LogicalName");
			// Device information is given to the helper before StartTrace, and both happen before
			// the inner Open and before the call number for Open is taken.
			m_objHelper.InitializeDeviceInformation( m_strDeviceCategory, m_strDeviceName, logicalDeviceName );
			m_objHelper.StartTrace(trace, fileName, fileSize);

			// Taken after StartTrace, so whatever trace mode StartTrace leaves in the helper
			// decides whether Open itself receives a nonzero call number.
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "Open", null);
				m_objInnerService.Open();
				m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				// When the inner Open fails, the exception entry is written first and the trace is
				// ended afterwards, before the exception propagates.
				m_objHelper.EndTrace();
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void Close()
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "Close", null);
				m_objInnerService.Close();
				m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
				// Reached only if the inner Close returned normally. If the inner Close throws,
				// EndTrace is not called here and only the exception entry is written.
				m_objHelper.EndTrace();
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		// インナーサービスのメソッドをコールします
		public override void Claim(int timeout)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				// The timeout is forwarded as given. Waiting and the meaning of the value are
				// handled by the inner Claim.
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

		// インナーサービスのメソッドをコールします
		public override string CheckHealth(HealthCheckLevel level)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
				// The health check level is forwarded unchanged. The inner service's result string
				// is logged and returned.
				string local = m_objInnerService.CheckHealth(level);
				m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, local);
				return local;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// Raised when direct IO data is received.
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent
		{
			// The first outer handler hooks the relay method onto the inner service's event. Later
			// handlers are only added to TraceDirectIOEvent, so the inner service holds at most
			// this one subscription from the wrapper while this add/remove pairing is followed.
			add
			{
				// 初めてイベントハンドラが登録された時点
				if (TraceDirectIOEvent == null)
				{
					// インナーサービスのイベントと紐付ける
					m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
				// Added after the inner hook. If hooking the inner event throws, for example
				// because no inner service is set yet, the handler is not recorded.
				TraceDirectIOEvent += value;
			}
			// Unhooking creates a new delegate over the same method and target. Delegate equality
			// matches it to the one added in add, so the inner subscription is removed.
			remove
			{
				// Removing the last handler leaves the private event null, which triggers the
				// inner unsubscription just below.
				TraceDirectIOEvent -= value;

				// イベントハンドラが無い場合
				if (TraceDirectIOEvent == null)
				{
					// インナーサービスのイベントと紐付けを解除する
					m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
				}
			}
		}

		/// <summary>
		/// Holds the outer application's DirectIO handlers. Its null state is what add and remove
		/// use to decide when to hook or unhook the inner event.
		/// </summary>
		private event DirectIOEventHandler TraceDirectIOEvent;

		// インナーサービスのイベントをコールします
		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
		{
			// Event deliveries draw call numbers from the same shared counter as method calls, so
			// events interleave with calls in the numbering.
			long lCallIndex = GetCallIndex();

			try
			{
				// Logged before the outer handlers run, and EndEvent logs after they return, so
				// the two entries bracket the application's handling.
				m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
				// Checked again here because every outer handler may have been removed between the
				// inner event firing and this point.
				if ( TraceDirectIOEvent != null )
				{
					// Outer handlers receive the inner service's sender, not this wrapper, along
					// with the same args object.
					TraceDirectIOEvent(sender, e);
				}
				// EndEvent sees the args object in whatever state the outer handlers left it.
				m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
			}
			catch (Exception x)
			{
				// An exception from an outer handler is logged and then rethrown back into the
				// inner service's event-raising code. EndEvent is skipped in that case.
				m_objHelper.ThrowException(lCallIndex, x);
				throw x;
			}
		}

		/// <summary>
		/// Raised when a status update event is received from the Control.
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent
		{
			// Same hook-on-first-handler scheme as DirectIOEvent, applied to status updates from
			// the inner service.
			add
			{
				// 初めてイベントハンドラが登録された時点
				if (TraceStatusUpdateEvent == null)
				{
					// インナーサービスのイベントと紐付ける
					m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
				// Recorded only after the inner hook succeeds, matching the DirectIOEvent add.
				TraceStatusUpdateEvent += value;
			}
			remove
			{
				// Once the last status handler is removed, the inner subscription is dropped
				// below, so the inner service stops calling the relay.
				TraceStatusUpdateEvent -= value;

				// イベントハンドラが無い場合
				if (TraceStatusUpdateEvent == null)
				{
					// インナーサービスのイベントと紐付けを解除する
					m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
				}
			}
		}

		/// <summary>
		/// Holds the outer StatusUpdateEvent handlers, which the relay method below invokes.
		/// </summary>
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;

		// インナーサービスのイベントをコールします
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
		{
			// Status events draw their call numbers from the shared counter, like every other
			// traced entry.
			long lCallIndex = GetCallIndex();

			try
			{
				// The status args are logged before and after the outer handlers, so the trace
				// shows how long the application spent handling each status change.
				m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
				if ( TraceStatusUpdateEvent != null )
				{
					// The inner sender and args are passed through unchanged to the outer
					// handlers.
					TraceStatusUpdateEvent(sender, e);
				}
				m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
			}
			catch (Exception x)
			{
				// A handler's exception is logged under this event's number and then rethrown to
				// the inner service.
				m_objHelper.ThrowException(lCallIndex, x);
				throw x;
			}
		}

		#region ファームウェア更新機能

		/// <summary>
		/// Gets a value indicating whether the capabulity to retrieve firmware version from the device.
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			// Unlike the earlier bool getters, the two firmware capability getters log the value's
			// string form.
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					bool local = m_objInnerService.CapCompareFirmwareVersion;
					// The string is used only for the log entry. The caller still receives the
					// bool itself.
					string val = local.ToString();
					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, val);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the update firmware capability.
		/// </summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				long lCallIndex = GetCallIndex();
				try
				{
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					bool local = m_objInnerService.CapUpdateFirmware;
					// Same conversion as CapCompareFirmwareVersion: "True" or "False" is logged,
					// and the bool is returned.
					string val = local.ToString();
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, val);
					return local;
				}
				catch (Exception e)
				{
					m_objHelper.ThrowException(lCallIndex, e);
					throw e;
				}
			}
		}

		/// <summary>
		/// Compares the firmware version of the connected device with that of the specified firmware file.
		/// </summary>
		/// <param name="firmwareFileName">firmware file name</param>
		/// <returns>the comparison result from the inner service</returns>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod( lCallIndex, "CompareFirmwareVersion", firmwareFileName );
				CompareFirmwareResult result = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				
				// Completion is logged through CallEndMethod with both the file name and the
				// comparison result, instead of through ReturnFunction as the other
				// value-returning methods do.
				m_objHelper.CallEndMethod( lCallIndex, "CompareFirmwareVersion", firmwareFileName, result );
				return result;
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		/// <summary>
		/// Updates the firmware of the device from a firmware file.
		/// </summary>
		/// <param name="firmwareFileName">firmware file name</param>
		public override void UpdateFirmware(string firmwareFileName)
		{
			long lCallIndex = GetCallIndex();
			try
			{
				m_objHelper.CallMethod( lCallIndex, "UpdateFirmware", firmwareFileName );
				m_objInnerService.UpdateFirmware(firmwareFileName);
				
				// Logged through CallEndMethod with only the file name, because the update returns
				// nothing. If the inner update throws, only the exception entry is written.
				m_objHelper.CallEndMethod( lCallIndex, "UpdateFirmware", firmwareFileName );
			}
			catch (Exception e)
			{
				m_objHelper.ThrowException(lCallIndex, e);
				throw e;
			}
		}

		#endregion
	}
}
