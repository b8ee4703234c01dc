using System;
using System.IO;
using Microsoft.PointOfService;
using System.Drawing;
using System.Diagnostics;
using jp.co.mivolix.upos.trace.core.v1_14_0001;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.disp {
	// Abstract common class
	public abstract class CommonLineDisplayTraceService : LineDisplay
	{
		/// <summary>
		/// Inner service's object
		/// </summary>
		protected LineDisplay m_objInnerService;
		/// <summary>
		/// Trace Service Helper object
		/// </summary>
		protected CommonTraceServiceHelper m_objHelper;
		/// <summary>
		///  A standardized capitalization of your device category
		/// </summary>
		protected string m_strDeviceCategory;
		/// <summary>
		/// A manufacturer-defined name for your device
		/// </summary>
		protected string m_strDeviceName;

		/// <summary>
		/// Call index
		/// When the standard method is called from the outside, add one placed in this static area.
		/// It assigns this value to the call.
		/// </summary>
		protected static long g_lCallIndex = 0;
		/// <summary>
		/// Lock at the time of count up.
		/// </summary>
		protected static Object g_objCountLock;
		/// <summary>
		/// Issue the current call index value.
		/// For the call of each method
		///  + 1 is necessary
		/// </summary>
		/// <returns>Current call index value</returns>
		protected static long GetCallIndexCount() {
			// The lock makes the increment and the read one step, so two threads never get the
			// same index. The counter is static, so all instances of this class share one
			// sequence.
			lock (g_objCountLock) {
				// A long counter does not overflow in practice, so indices only grow for the life
				// of the process.
				g_lCallIndex++;
				return g_lCallIndex;
			}
		}
		/// <summary>
		/// static constructor
		/// </summary>
		static CommonLineDisplayTraceService(){
			// The lock object is created here, before any instance exists, so GetCallIndexCount
			// never locks on null.
			g_objCountLock = new Object();
		}
		/// <summary>
		/// Constructer
		/// initialize related class
		/// </summary>
		public CommonLineDisplayTraceService() {
			// Only the helper is created here. m_objInnerService stays null until a derived class
			// assigns it, and every member below assumes it has been set before use.
			m_objHelper = new CommonTraceServiceHelper();
			// This is the category passed to the helper in Open. m_strDeviceName is left for the
			// derived class to fill in before Open.
			m_strDeviceCategory = "LineDisplay";
		}
		/// <summary>
		/// Destructer
		/// </summary>
		~CommonLineDisplayTraceService() {
			// release the instance
			m_objInnerService = null;
			// cleanup object
			m_objHelper = null;
		}

		/// <summary>
		/// Call index value acquisition
		/// 0 when trace mode is off
		/// </summary>
		/// <returns>Call index value</returns>
		protected long GetCallIndex() {
			// With trace mode off, every call is tagged 0 and the shared counter does not advance.
			// The indices therefore count only traced calls.
			long lcallindex = 0;
			// The index is taken before the call is forwarded, so calls nested inside the inner
			// service get higher numbers than their caller.
			if (m_objHelper.IsTraceMode()) {
				lcallindex = GetCallIndexCount();
			}
			// Zero is never returned while tracing is on, because the counter is incremented
			// before it is read.
			return lcallindex;
		}

		#region Property
		/// <summary>
		/// The CapBlink property indicates whether the display unit supports text blinking.
		/// <p>See standard document</p>
		/// </summary>
		public override DisplayBlink CapBlink {
			get {
				// Every wrapped property follows the same steps: take an index, record the read,
				// read from the inner service, record the value, return it. Any exception is
				// recorded under the same index and rethrown.
				long lCallIndex = GetCallIndex();
				// Failures in the helper's own recording are also caught here, so a tracing fault
				// surfaces to the caller as an exception.
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapBlink");
					// Get property value from inner service 
					DisplayBlink val = m_objInnerService.CapBlink;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapBlink", true, val);
					// The value returned is the one that was recorded, so the trace matches
					// exactly what the caller saw.
					return val;
				} catch (Exception e) {
					// The exception record shares the index of the failed read, which links it to
					// its start record.
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapBitmap property indicates whether the display unit supports the DisplayBitmap method. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapBitmap {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapBitmap");
					// Get property value from inner service 
					bool val = m_objInnerService.CapBitmap;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapBitmap", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapBlinkRate property indicates whether the display unit supports blinking as controlled by the BlinkRate property.
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapBlinkRate {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapBlinkRate");
					// Get property value from inner service 
					bool val = m_objInnerService.CapBlinkRate;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapBlinkRate", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapBrightness property indicates whether the brightness of the display unit's hardware display can be controlled. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapBrightness {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapBrightness");
					// Get property value from inner service 
					bool val = m_objInnerService.CapBrightness;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapBrightness", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapCharacterSet property indicates whether the corresponding line display supports multiple character sets that are manufacturer defined. 
		/// <p>See standard document</p>
		/// </summary>
		public override CharacterSetCapability CapCharacterSet {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapCharacterSet");
					// Get property value from inner service 
					CharacterSetCapability val = m_objInnerService.CapCharacterSet;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapCharacterSet", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapCursorType property indicates whether the display unit supports multiple user-defined cursor types. 
		/// <p>See standard document property</p>
		/// </summary>
		public override DisplayCursors CapCursorType {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapCursorType");
					// Get property value from inner service 
					DisplayCursors val = m_objInnerService.CapCursorType;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapCursorType", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapCustomGlyph property indicates whether the display unit supports custom glyphs. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapCustomGlyph {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapCustomGlyph");
					// Get property value from inner service 
					bool val = m_objInnerService.CapCustomGlyph;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapCustomGlyph", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapDescriptors property indicates whether the corresponding line display supports descriptors. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapDescriptors {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapDescriptors");
					// Get property value from inner service 
					bool val = m_objInnerService.CapDescriptors;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapDescriptors", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapHMarquee property indicates whether the corresponding line display supports horizontal marquee format. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapHMarquee {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapHMarquee");
					// Get property value from inner service 
					bool val = m_objInnerService.CapHMarquee;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapHMarquee", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapICharWait property indicates whether the display unit supports the InterCharacterWait property.
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapICharWait {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapICharWait");
					// Get property value from inner service 
					bool val = m_objInnerService.CapICharWait;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapICharWait", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapMapCharacterSet property indicates whether or not the corresponding line display allows the character set mapping to be enabled or disabled. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapMapCharacterSet {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapMapCharacterSet");
					// Get property value from inner service 
					bool val = m_objInnerService.CapMapCharacterSet;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapMapCharacterSet", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapReadBack property indicates whether or not the display unit supports the ReadCharacterAtCursor.
		/// <p>See standard document</p>
		/// </summary>
		public override DisplayReadBack CapReadBack {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapReadBack");
					// Get property value from inner service 
					DisplayReadBack val = m_objInnerService.CapReadBack;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapReadBack", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapReverse property indicates whether a display unit's hardware supports reverse field display. 
		/// <p>See standard document property</p>
		/// </summary>
		public override DisplayReverse CapReverse {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapReverse");
					// Get property value from inner service 
					DisplayReverse val = m_objInnerService.CapReverse;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapReverse", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapScreenMode property indicates whether the display unit's 2-line (20x2) mode is supported or not. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapScreenMode {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapScreenMode");
					// Get property value from inner service 
					bool val = m_objInnerService.CapScreenMode;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapScreenMode", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapVMarquee property indicates whether the corresponding line display supports vertical marquee format. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapVMarquee {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapVMarquee");
					// Get property value from inner service 
					bool val = m_objInnerService.CapVMarquee;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapVMarquee", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The BlinkRate property specifies the interval at which a display unit's hardware is to overlay the blink attribute on text. 
		/// <p>See standard document</p>
		/// </summary>
		public override int BlinkRate {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "BlinkRate");
					// Get property value from inner service 
					int val = m_objInnerService.BlinkRate;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "BlinkRate", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			// Setters record the new value before forwarding it. A rejected value therefore still
			// appears in the trace, followed by an exception record.
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "BlinkRate", value);
					// Set property value for inner service
					m_objInnerService.BlinkRate = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "BlinkRate", false, null);
				} catch (Exception e) {
					// The set failed in the inner service or in the helper. The exception is
					// recorded under the same index and then rethrown.
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CharacterSet property indicates or specifies the code page of the current character set. 
		/// <p>See standard document</p>
		/// </summary>
		public override int CharacterSet {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSet");
					// Get property value from inner service 
					int val = m_objInnerService.CharacterSet;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "CharacterSet", value);
					// Set property value for inner service
					m_objInnerService.CharacterSet = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CharacterSetList property indicates the supported character set values. 
		/// <p>See standard document</p>
		/// </summary>
		public override int[] CharacterSetList {
			// The array reference from the inner service is both recorded and returned. No copy is
			// made here.
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CharacterSetList");
					// Get property value from inner service 
					int[] val = m_objInnerService.CharacterSetList;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CharacterSetList", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The Columns property specifies the maximum number of characters that can be displayed per row on the current display window. 
		/// <p>See standard document</p>
		/// </summary>
		public override int Columns {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "Columns");
					// Get property value from inner service 
					int val = m_objInnerService.Columns;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "Columns", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CurrentWindow property specifies or indicates the current window. 
		/// <p>See standard document</p>
		/// </summary>
		public override int CurrentWindow {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CurrentWindow");
					// Get property value from inner service 
					int val = m_objInnerService.CurrentWindow;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CurrentWindow", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "CurrentWindow", value);
					// Set property value for inner service
					m_objInnerService.CurrentWindow = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "CurrentWindow", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CursorColumn property specifies or indicates the current text-entry cursor column position within the current window. 
		/// <p>See standard document</p>
		/// </summary>
		public override int CursorColumn {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CursorColumn");
					// Get property value from inner service 
					int val = m_objInnerService.CursorColumn;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CursorColumn", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "CursorColumn", value);
					// Set property value for inner service
					m_objInnerService.CursorColumn = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "CursorColumn", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CursorRow property specifies or indicates the current cursor row position within the current window. 
		/// 'See standard document
		/// </summary>
		public override int CursorRow {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CursorRow");
					// Get property value from inner service 
					int val = m_objInnerService.CursorRow;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CursorRow", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "CursorRow", value);
					// Set property value for inner service
					m_objInnerService.CursorRow = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "CursorRow", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CursorType property specifies or indicates the cursor type on the display unit 
		/// <p>See standard document</p>
		/// </summary>
		public override DisplayCursors CursorType {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CursorType");
					// Get property value from inner service 
					DisplayCursors val = m_objInnerService.CursorType;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CursorType", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "CursorType", value);
					// Set property value for inner service
					m_objInnerService.CursorType = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "CursorType", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CursorUpdate property indicates or specifies the movement of the cursor as the display unit updates the position of the user defined cursor. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CursorUpdate {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CursorUpdate");
					// Get property value from inner service 
					bool val = m_objInnerService.CursorUpdate;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CursorUpdate", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "CursorUpdate", value);
					// Set property value for inner service
					m_objInnerService.CursorUpdate = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "CursorUpdate", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CustomGlyphList property indicates the supported custom glyph range values.  
		/// <p>See standard document property</p>
		/// </summary>
		public override RangeOfCharacters[] CustomGlyphList {
			// The array of ranges is recorded and returned as the same reference.
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CustomGlyphList");
					// Get property value from inner service 
					RangeOfCharacters[] val = m_objInnerService.CustomGlyphList;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CustomGlyphList", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The DeviceBrightness property specifies or indicates the current display brightness setting. 
		/// <p>See standard document</p>
		/// </summary>
		public override int DeviceBrightness {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceBrightness");
					// Get property value from inner service 
					int val = m_objInnerService.DeviceBrightness;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceBrightness", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "DeviceBrightness", value);
					// Set property value for inner service
					m_objInnerService.DeviceBrightness = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "DeviceBrightness", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The DeviceColumns property indicates the maximum number of characters that can be displayed per row on a line or window. 
		/// 'See standard document
		/// </summary>
		public override int DeviceColumns {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceColumns");
					// Get property value from inner service 
					int val = m_objInnerService.DeviceColumns;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceColumns", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The DeviceDescriptors property indicates the number of descriptors available on a display device. 
		/// <p>See standard document</p>
		/// </summary>
		public override int DeviceDescriptors {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescriptors");
					// Get property value from inner service 
					int val = m_objInnerService.DeviceDescriptors;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescriptors", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The DeviceRows property indicates the number of user-displayable rows that the display device contains. 
		/// <p>See standard document</p>
		/// </summary>
		public override int DeviceRows {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceRows");
					// Get property value from inner service 
					int val = m_objInnerService.DeviceRows;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceRows", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The DeviceWindows property indicates the number of windows that the display device can support. 
		/// <p>See standard document</p>
		/// </summary>
		public override int DeviceWindows {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceWindows");
					// Get property value from inner service 
					int val = m_objInnerService.DeviceWindows;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceWindows", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The GlyphHeight property specifies the height in pixels of a custom glyph character that the display unit can display. 
		/// 'See standard document
		/// </summary>
		public override int GlyphHeight {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "GlyphHeight");
					// Get property value from inner service 
					int val = m_objInnerService.GlyphHeight;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "GlyphHeight", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The GlyphWidth property specifies the width in pixels of a custom glyph character that the display unit can display. 
		/// 'See standard document
		/// </summary>
		public override int GlyphWidth {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "GlyphWidth");
					// Get property value from inner service 
					int val = m_objInnerService.GlyphWidth;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "GlyphWidth", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The InterCharacterWait property specifies/indicates the wait time in milliseconds between the visual indication of successive characters' contained in the DisplayText method. 
		/// <p>See standard document</p>
		/// </summary>
		public override int InterCharacterWait {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "InterCharacterWait");
					// Get property value from inner service 
					int val = m_objInnerService.InterCharacterWait;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "InterCharacterWait", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "InterCharacterWait", value);
					// Set property value for inner service
					m_objInnerService.InterCharacterWait = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "InterCharacterWait", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The MapCharacterSet property specifies/indicates whether character set mapping should be enabled. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool MapCharacterSet {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "MapCharacterSet");
					// Get property value from inner service 
					bool val = m_objInnerService.MapCharacterSet;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "MapCharacterSet", value);
					// Set property value for inner service
					m_objInnerService.MapCharacterSet = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The MarqueeFormat property specifies/indicates the method of marquee control used to move data onto or within the display unit. 
		/// <p>See standard document</p>
		/// </summary>
		public override DisplayMarqueeFormat MarqueeFormat {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeFormat");
					// Get property value from inner service 
					DisplayMarqueeFormat val = m_objInnerService.MarqueeFormat;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeFormat", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeFormat", value);
					// Set property value for inner service
					m_objInnerService.MarqueeFormat = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeFormat", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The MarqueeRepeatWait property specifies/indicates the marquee repeat rate. 
		/// <p>See standard document</p>
		/// </summary>
		public override int MarqueeRepeatWait {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeRepeatWait");
					// Get property value from inner service 
					int val = m_objInnerService.MarqueeRepeatWait;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeRepeatWait", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeRepeatWait", value);
					// Set property value for inner service
					m_objInnerService.MarqueeRepeatWait = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeRepeatWait", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The MarqueeType property specifies/indicates the type of marquee used by the line display. 
		/// <p>See standard document</p>
		/// </summary>
		public override DisplayMarqueeType MarqueeType {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeType");
					// Get property value from inner service 
					DisplayMarqueeType val = m_objInnerService.MarqueeType;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeType", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeType", value);
					// Set property value for inner service
					m_objInnerService.MarqueeType = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeType", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The MarqueeUnitWait property specifies/indicates the wait time in milliseconds between the visual indication of successive unit steps in marquee units. 
		/// <p>See standard document</p>
		/// </summary>
		public override int MarqueeUnitWait {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "MarqueeUnitWait");
					// Get property value from inner service 
					int val = m_objInnerService.MarqueeUnitWait;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeUnitWait", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "MarqueeUnitWait", value);
					// Set property value for inner service
					m_objInnerService.MarqueeUnitWait = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "MarqueeUnitWait", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The MaximumX property indicates the maximum width in pixels supported by a bit mapped line display device. 
		/// <p>See standard document</p>
		/// </summary>
		public override int MaximumX {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "MaximumX");
					// Get property value from inner service 
					int val = m_objInnerService.MaximumX;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "MaximumX", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The MaximumY property indicates the maximum height in pixels supported by a bit-mapped line display device. 
		/// 'See standard document
		/// </summary>
		public override int MaximumY {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "MaximumY");
					// Get property value from inner service 
					int val = m_objInnerService.MaximumY;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "MaximumY", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The Rows property specifies the number of text rows supported by the current display window. 
		/// <p>See standard document</p>
		/// </summary>
		public override int Rows {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "Rows");
					// Get property value from inner service 
					int val = m_objInnerService.Rows;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "Rows", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The ScreenMode property specifies/indicates the screen mode.
		/// <p>See standard document</p>
		/// </summary>
		public override int ScreenMode {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "ScreenMode");
					// Get property value from inner service 
					int val = m_objInnerService.ScreenMode;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "ScreenMode", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "ScreenMode", value);
					// Set property value for inner service
					m_objInnerService.ScreenMode = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "ScreenMode", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The ScreenModeList property indicates the supported screen mode values. 
		/// <p>See standard document</p>
		/// </summary>
		public override DisplayScreenMode[] ScreenModeList {
			// The screen mode array is recorded and returned as the same reference.
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "ScreenModeList");
					// Get property value from inner service 
					DisplayScreenMode[] val = m_objInnerService.ScreenModeList;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "ScreenModeList", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CapPowerReporting property indicates the types of power reporting this device or Service Object supports. 
		/// <p>See standard document</p>
		/// </summary>
		public override PowerReporting CapPowerReporting {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
					// Get property value from inner service 
					PowerReporting val = m_objInnerService.CapPowerReporting;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates whether this display unit provides support for statistics. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapStatisticsReporting {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapStatisticsReporting");
					// Get property value from inner service 
					bool val = m_objInnerService.CapStatisticsReporting;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates whether this display unit supports updating statistics. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool CapUpdateStatistics {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateStatistics");
					// Get property value from inner service 
					bool val = m_objInnerService.CapUpdateStatistics;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// The CheckHealthText property indicates the results of the last CheckHealth() call.  
		/// <p>See standard document</p>
		/// </summary>
		public override string CheckHealthText {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "CheckHealthText");
					// Get property value from inner service 
					string val = m_objInnerService.CheckHealthText;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates whether the application has claimed the device for exclusive use. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool Claimed {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "Claimed");
					// Get property value from inner service 
					bool val = m_objInnerService.Claimed;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates the characteristics of this Service Object product. 
		/// <p>See standard document</p>
		/// </summary>
		public override string DeviceDescription {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceDescription");
					// Get property value from inner service 
					string val = m_objInnerService.DeviceDescription;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates whether this device is online(enable) or offline(disable). 
		/// <p>See standard document</p>
		/// </summary>
		public override bool DeviceEnabled {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceEnabled");
					// Get property value from inner service 
					bool val = m_objInnerService.DeviceEnabled;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			// Enabling or disabling is recorded before the inner service acts on it, so a failed
			// enable appears as a set record followed by an exception record.
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
					// Set property value for inner service
					m_objInnerService.DeviceEnabled = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates device name. 
		/// <p>See standard document</p>
		/// </summary>
		public override string DeviceName {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "DeviceName");
					// Get property value from inner service 
					string val = m_objInnerService.DeviceName;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates whether the delivery of events is held back. 
		/// <p>See standard document</p>
		/// </summary>
		public override bool FreezeEvents {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
					// Get property value from inner service 
					bool val = m_objInnerService.FreezeEvents;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			// Changes to event freezing are traced. This helps explain gaps in event records that
			// follow.
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
					// Set property value for inner service
					m_objInnerService.FreezeEvents = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property specifies or indicates whether or not the Service Object is to report power state changes. 
		/// <p>See standard document</p>
		/// </summary>
		public override PowerNotification PowerNotify {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
					// Get property value from inner service 
					PowerNotification val = m_objInnerService.PowerNotify;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
			set {
				long lCallIndex = GetCallIndex();
				try {
					// Before setting a property value,
					m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
					// Set property value for inner service
					m_objInnerService.PowerNotify = value;
					// Trace of ending of method
					m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates the current power state of the device, as known by the Service Object.
		/// <p>See standard document</p>
		/// </summary>
		public override PowerState PowerState {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "PowerState");
					// Get property value from inner service 
					PowerState val = m_objInnerService.PowerState;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates the characteristics of this Service Object. 
		/// <p>See standard document</p>
		/// </summary>
		public override string ServiceObjectDescription {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectDescription");
					// Get property value from inner service 
					string val = m_objInnerService.ServiceObjectDescription;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates the UnifiedPOS version which this Service Object complies with. 
		/// <p>See standard document property</p>
		/// </summary>
		public override Version ServiceObjectVersion {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "ServiceObjectVersion");
					// Get property value from inner service 
					Version val = m_objInnerService.ServiceObjectVersion;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}
		/// <summary>
		/// This property indicates the state of Service Object. 
		/// <p>See standard document</p>
		/// </summary>
		public override ControlState State {
			get {
				long lCallIndex = GetCallIndex();
				try {
					// Before getting a property value,
					m_objHelper.CallGetProperty(lCallIndex, "State");
					// Get property value from inner service 
					ControlState val = m_objInnerService.State;
					// Trace of property value of inner service 
					m_objHelper.ReturnFunction(lCallIndex, "State", true, val);
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}

		#endregion
		#region Method
		/// <summary>
		/// This method saves information about a bitmap for later display.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="bitmapNumber">Bitmap number</param>
		/// <param name="fileName">Bitmap file name</param>
		/// <param name="alignmentX">Horizontal alignment</param>
		/// <param name="alignmentY">Vertical alignment</param>
		public override void SetBitmap(int bitmapNumber, String fileName, int alignmentX, int alignmentY) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// Methods follow the same pattern as properties. CallMethod records the arguments, the
			// inner method runs, and ReturnFunction records completion. For a void method it is
			// passed false and null.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "SetBitmap", bitmapNumber, fileName, alignmentX, alignmentY);
				// call a method of inner service
				m_objInnerService.SetBitmap(bitmapNumber, fileName, alignmentX, alignmentY);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method saves information about a bitmap for later display.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="bitmapNumber">Bitmap number</param>
		/// <param name="fileName">Bitmap file name</param>
		/// <param name="width">Width</param>
		/// <param name="alignmentX">Horizontal alignment</param>
		/// <param name="alignmentY">Vertical alignment</param>
		public override void SetBitmap(int bitmapNumber, String fileName, int width, int alignmentX, int alignmentY) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "SetBitmap", bitmapNumber, fileName, width, alignmentX, alignmentY);
				// call a method of inner service
				m_objInnerService.SetBitmap(bitmapNumber, fileName, width, alignmentX, alignmentY);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method displays a bitmap on the display.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="alignmentX">Horizontal alignment</param>
		/// <param name="alignmentY">Vertical alignment</param>
		public override void DisplayBitmap(String fileName, int alignmentX, int alignmentY) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DisplayBitmap", fileName, alignmentX, alignmentY);
				// call a method of inner service
				m_objInnerService.DisplayBitmap(fileName, alignmentX, alignmentY);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DisplayBitmap", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method displays a bitmap on the display.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="width">Width</param>
		/// <param name="alignmentX">Horizontal alignment</param>
		/// <param name="alignmentY">Vertical alignment</param>
		public override void DisplayBitmap(String fileName, int width, int alignmentX, int alignmentY) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DisplayBitmap", fileName, width, alignmentX, alignmentY);
				// call a method of inner service
				m_objInnerService.DisplayBitmap(fileName, width, alignmentX, alignmentY);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DisplayBitmap", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method reads the character at the cursor position.
		/// <p>See standard document</p>
		/// </summary>
		/// <returns>Character code at the cursor position</returns>
		public override int ReadCharacterAtCursor() {
			// Get method index
			long lCallIndex = GetCallIndex();
			// ReadCharacterAtCursor takes no arguments, so null is passed as the argument list.
			// The returned code is recorded with the flag set to true.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ReadCharacterAtCursor", null);
				// call a method of inner service
				int val = m_objInnerService.ReadCharacterAtCursor();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ReadCharacterAtCursor", true, val);
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method defines a custom glyph.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="glyphCode">Glyph code</param>
		/// <param name="glyph">Code bitmap</param>
		public override void DefineGlyph(int glyphCode, byte[] glyph) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// The glyph byte array is passed to the helper as is and is not copied.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DefineGlyph", glyphCode, glyph);
				// call a method of inner service
				m_objInnerService.DefineGlyph(glyphCode, glyph);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DefineGlyph", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method changes the current window and refreshes its content.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="window">Window number</param>
		public override void RefreshWindow(int window) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "RefreshWindow", window);
				// call a method of inner service
				m_objInnerService.RefreshWindow(window);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "RefreshWindow", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method destroys the current window.
		/// <p>See standard document</p>
		/// </summary>
		public override void DestroyWindow() {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DestroyWindow", null);
				// call a method of inner service
				m_objInnerService.DestroyWindow();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DestroyWindow", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method creates a viewport and a window.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="viewportRow">Viewport beginning row position</param>
		/// <param name="viewportColumn">Viewport starting column position</param>
		/// <param name="viewportHeight">Viewport height</param>
		/// <param name="viewportWidth">Viewport width</param>
		/// <param name="windowHeight">Window height</param>
		/// <param name="windowWidth">Window width</param>
		public override void CreateWindow(int viewportRow, int viewportColumn, int viewportHeight, int viewportWidth,
		        int windowHeight, int windowWidth) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "CreateWindow", viewportRow, viewportColumn, viewportHeight,
				    viewportWidth, windowHeight, windowWidth);
				// call a method of inner service
				m_objInnerService.CreateWindow(viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight,
				    windowWidth);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "CreateWindow", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method sets the state of a descriptor.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="descriptor">Descriptor</param>
		/// <param name="attribute">Attribute</param>
		public override void SetDescriptor(int descriptor, DisplaySetDescriptor attribute) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "SetDescriptor", descriptor, attribute);
				// call a method of inner service
				m_objInnerService.SetDescriptor(descriptor, attribute);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "SetDescriptor", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method turns off all descriptors.
		/// <p>See standard document</p>
		/// </summary>
		public override void ClearDescriptors() {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ClearDescriptors", null);
				// call a method of inner service
				m_objInnerService.ClearDescriptors();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ClearDescriptors", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method scrolls the text in the current window.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="direction">Scroll direction</param>
		/// <param name="units">Number of unit steps</param>
		public override void ScrollText(DisplayScrollText direction, int units) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ScrollText", direction, units);
				// call a method of inner service
				m_objInnerService.ScrollText(direction, units);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ScrollText", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method displays text at the specified position of the current window.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="row">Text output row</param>
		/// <param name="column">Text output column</param>
		/// <param name="data">Display text</param>
		public override void DisplayTextAt(int row, int column, String data) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DisplayTextAt", row, column, data);
				// call a method of inner service
				m_objInnerService.DisplayTextAt(row, column, data);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DisplayTextAt", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method displays text at the specified position of the current window.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="row">Text output row</param>
		/// <param name="column">Text output column</param>
		/// <param name="data">Display text data</param>
		/// <param name="attribute">Display Text mode</param>
		public override void DisplayTextAt(int row, int column, String data, DisplayTextMode attribute) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DisplayTextAt", row, column, data, attribute);
				// call a method of inner service
				m_objInnerService.DisplayTextAt(row, column, data, attribute);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DisplayTextAt", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method displays text at the current cursor position.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="data">Display text</param>
		public override void DisplayText(String data) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DisplayText", data);
				// call a method of inner service
				m_objInnerService.DisplayText(data);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DisplayText", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method displays text at the current cursor position.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="data">Display text</param>
		/// <param name="attribute">Display Text mode</param>
		public override void DisplayText(String data, DisplayTextMode attribute) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DisplayText", data, attribute);
				// call a method of inner service
				m_objInnerService.DisplayText(data, attribute);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DisplayText", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method clears the current window.
		/// <p>See standard document</p>
		/// </summary>
		public override void ClearText() {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ClearText", null);
				// call a method of inner service
				m_objInnerService.ClearText();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ClearText", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method will update the specified statistic. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistics">Statistic category to be updated</param>
		/// <param name="value">Statistic value</param>
		public override void UpdateStatistics(StatisticCategories statistics, object value) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// Casting value to object keeps it as one argument in the recorded list, whatever its
			// runtime type.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
				// call a method of inner service
				m_objInnerService.UpdateStatistics(statistics, value);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method will update the set of statistics indicated by the Statistic structure array. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistics">A Statistic structure array</param>
		public override void UpdateStatistics(Statistic[] statistics) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// The array is wrapped in a new object[]. Without that, it would be spread into
			// separate arguments instead of being recorded as one.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });
				// call a method of inner service
				m_objInnerService.UpdateStatistics(statistics);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method will update the specified statistic.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="name">Name of the statistic to be updated</param>
		/// <param name="value">Statistic value</param>
		public override void UpdateStatistic(string name, object value) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
				// call a method of inner service
				m_objInnerService.UpdateStatistic(name, value);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This mehtod retrieves the specified statistics.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistic">Statistic to be retrieved</param>
		/// <returns>Statistic information.</returns>
		public override string RetrieveStatistic(string statistic) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
				// call a method of inner service
				string val = m_objInnerService.RetrieveStatistic(statistic);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, val);
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method retrieves the set of statistics indicated by the Statistics array. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistics">An array of statistics to be retrieved</param>
		/// <returns> Statistics based upon the state of the Claimed property of the Service Object requested. </returns>
		public override string RetrieveStatistics(string[] statistics) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// The name array is wrapped so it is recorded as a single argument.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
				// call a method of inner service
				string val = m_objInnerService.RetrieveStatistics(statistics);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, val);
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method retrieves the set of requested statistics, indicated via an enumeration value.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistics">Statistic categories to be retrieved</param>
		/// <returns>Statistics based upon the state of the Claimed property of the Service Object requested.</returns>
		public override string RetrieveStatistics(StatisticCategories statistics) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
				// call a method of inner service
				string val = m_objInnerService.RetrieveStatistics(statistics);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, val);
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method retrieves all statistics of this device.
		/// <p>See standard document</p>
		/// </summary>
		/// <remarks>RetrieveStatistics without parameters is OPOS and UnifiedPOS  compatible.</remarks>
		/// <returns>Statistics based upon the state of the Claimed property of the Service Object requested.</returns>
		public override string RetrieveStatistics() {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
				// call a method of inner service
				string val = m_objInnerService.RetrieveStatistics();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, val);
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method will reset the specified statistic. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistic">The statistic to be reset</param>
		public override void ResetStatistic(string statistic) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
				// call a method of inner service
				m_objInnerService.ResetStatistic(statistic);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method will reset the set of statistics specified by the Statistics array. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistics">Statistics to be reset</param>
		public override void ResetStatistics(string[] statistics) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// The name array is wrapped so it is recorded as a single argument.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
				// call a method of inner service
				m_objInnerService.ResetStatistics(statistics);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method will reset the specified statistics. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="statistics">Statistics to be reset</param>
		public override void ResetStatistics(StatisticCategories statistics) {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
				// call a method of inner service
				m_objInnerService.ResetStatistics(statistics);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method will reset all statistics for this device.
		/// <p>See standard document</p>
		/// </summary>
		/// <remarks>ResetStatistics() without parameters is OPOS and UnifiedPOS compatible.</remarks>
		public override void ResetStatistics() {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
				// call a method of inner service
				m_objInnerService.ResetStatistics();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method releases exclusive access to the device.
		/// <p>See standard document</p>
		/// </summary>
		public override void Release() {
			// Get method index
			long lCallIndex = GetCallIndex();
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "Release", null);
				// call a method of inner service
				m_objInnerService.Release();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method provides an extension mechanism to the set of standard Service Object methods. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="command">control command</param>
		/// <param name="data">control data</param>
		/// <param name="obj">A reference to a control-dependent object containing command's input or out of the data</param>
		/// <returns>DirectIO Data</returns>
		public override DirectIOData DirectIO(int command, int data, Object obj) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// The DirectIO result object is recorded before it is returned.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
				// call a method of inner service
				DirectIOData val = m_objInnerService.DirectIO(command, data, obj);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, val);
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method is a common method used for initializing the specified device category.
		/// <p>See standard document</p>
		/// </summary>
		public override void Open() {
			// -----   Create a start tag of trace -----
			// mivolix.trace.file : set
			// mivolix.trace.max.size : set
			// mivolix.tracing : set
			String arg_path = GetConfigurationProperty("mivolix.trace.file");
			// The size is given in kilobytes; it is multiplied into bytes below.
			String arg_size = GetConfigurationProperty("mivolix.trace.max.size");
			// The value must parse with bool.Parse, which accepts "true" or "false" in any letter
			// case. Anything else turns tracing off.
			String arg_mode = GetConfigurationProperty("mivolix.tracing");
			// These defaults apply when any of the three settings is missing: tracing off, size 0.
			int nSize = 0;
			bool bMode = false;
			// All three settings must be present for tracing to be considered. If any one is
			// missing, the path, size and mode are ignored together.
			if ((arg_path != null) && (arg_size != null) && (arg_mode != null)) {
				// conversion of maxsize from K byte to byte
				try {
					// Example: a setting of "512" gives 512 * 1024 = 524288 bytes. If the text is
					// not an integer, the catch below runs and bool.Parse is never reached.
					nSize = int.Parse(arg_size) * 1024;
					// The size is parsed before the mode. If the mode text is bad, nSize keeps its
					// parsed value, but bMode ends up false.
					bMode = bool.Parse(arg_mode);
				} catch {
					// If it is not numerical value
					bMode = false;
				}
			}
			// Acquiring LogicalName
			String strLogicalName = null;
			// The logical name goes to the helper together with the category and device name, so
			// trace output can tell devices apart.
			strLogicalName = GetConfigurationProperty("LogicalName");

			// setting an instance
			// setting device category and device name
			m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);
			// starting the output of trace 
			m_objHelper.StartTrace(bMode, arg_path, nSize);
			// ----------
			// Get method index
			long lCallIndex = GetCallIndex();
			// The helper must be initialized and StartTrace called before this point. If
			// StartTrace switches trace mode on, the Open call itself then gets a non-zero index
			// and is recorded.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "Open", null);
				// call a method of inner service
				m_objInnerService.Open();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
			} catch (Exception e) {
				// A failed Open is recorded first. After that the trace is closed here, because
				// Close may never be called after a failed Open.
				m_objHelper.ThrowException(lCallIndex, e);
				// -----   Trace end tag processing  -----
				// forcing EndTrace (for the recovery of error, when Close processing considers to fail)
				//         EndTrace do necessary release
				m_objHelper.EndTrace();
				// ----------
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method is a common method used for Finalizing the specified device category.
		/// <p>See standard document</p>
		/// </summary>
		public override void Close() {
			// Get method index
			long lCallIndex = GetCallIndex();
			// EndTrace runs only when the inner Close succeeds. If Close throws, the exception is
			// recorded and the trace stays open.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "Close", null);
				// call a method of inner service
				m_objInnerService.Close();
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
				// -----   Trace end tag processing -----
				// Trace end processing
				m_objHelper.EndTrace();
				// ----------
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method is a common method is used for getting exclusive control of the device.
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="timeout">Timeout</param>
		public override void Claim(int timeout) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// The timeout is recorded as given. Waiting happens inside the inner service, so the
			// time between the start and end records includes it.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
				// call a method of inner service
				m_objInnerService.Claim(timeout);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		/// <summary>
		/// This method requests that the Service Object perform a device specific internal health check. 
		/// <p>See standard document</p>
		/// </summary>
		/// <param name="level">Health check level</param>
		/// <returns>String that contains a Health Check Report </returns>
		public override String CheckHealth(HealthCheckLevel level) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// The health report string is both recorded and returned.
			try {
				// Before calling a method
				m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
				// call a method of inner service
				String val = m_objInnerService.CheckHealth(level);
				// Processing after a call method
				m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, val);
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		#endregion
		#region UnifiedPOS 1.11 or later
		/// <summary>
		/// Called during the processing of a DirectIO method.
		/// </summary>
		public override event DirectIOEventHandler DirectIOEvent {
			// The wrapper subscribes to the inner service only when the first application handler
			// is added, so the inner event holds this class's sink at most once.
			add {
				// The check must come before the += below. Once a handler has been added, the
				// field is no longer null and the inner subscription would be skipped.
				if (TraceDirectIOEvent == null) {
					//If there is no event sink in a trace class, 
					//the trace event sink is registered in the inner class.
					//Because DirectIOEventHandler is already set in the TraceDirectIOEvent member field,
					//Don't operate a field.
					m_objInnerService.DirectIOEvent += m_objInnerService_DirectIOEvent;
				}
				// Application handlers are kept in the private event, not on the inner service.
				// That is how each firing passes through the tracing sink.
				TraceDirectIOEvent += value;
			}
			// Removing a handler that was never added leaves the list unchanged. If the list is
			// then empty, the inner unsubscribe runs anyway; removing a delegate that is not
			// attached has no effect.
			remove {
				// Removal happens before the null check, so removing the last handler detaches the
				// wrapper from the inner service.
				TraceDirectIOEvent -= value;
				// Once the list is empty, the inner service stops calling into this class.
				if (TraceDirectIOEvent == null) {
					//If the event sink is lost by removing event sinks,
					// An event sink is removed from an inner class.
					m_objInnerService.DirectIOEvent -= m_objInnerService_DirectIOEvent;
				}
			}
		}
		/// <summary>
		/// Event sinks of the application for DirectIOEvent
		/// </summary>
		private event DirectIOEventHandler TraceDirectIOEvent;
		/// <summary>
		/// An event sink of m_objInnerService.DirectIOEvent (target of the addition / removal) object
		/// </summary>
		/// <remarks>
		/// This event sink inputs a trace processing and calls the event sink of the direction of the application. 
		/// When the event processing ends, it outputs End information on an event.
		/// </remarks>
		private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// Each event firing takes its own index, separate from the call that caused it.
			try {
				// fire event
				m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
				//event sink of application
				if (TraceDirectIOEvent != null) {
					// Application handlers run between the start and end records. The end record
					// therefore marks when the application finished handling the event.
					TraceDirectIOEvent(sender, e);
				}
				// The event processing Trace End Tag
				m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);

			} catch (Exception ex) {
				// If an application handler throws, EndEvent is skipped. The exception is recorded
				// and then passed back to the inner service that raised the event.
				m_objHelper.ThrowException(lCallIndex, ex);
				// Re-throw
				throw (ex);
			}
		}

		/// <summary>
		/// Called when the status of the device changes.
		/// </summary>
		public override event StatusUpdateEventHandler StatusUpdateEvent {
			// Same single-subscription rule as DirectIOEvent: the inner service is only hooked
			// when the first application handler arrives.
			add {
				// This check must stay before the += below, for the same reason as in
				// DirectIOEvent.
				if (TraceStatusUpdateEvent == null) {
					//If there is no event sink, an event sink is added.
					//Because StatusUpdateHandler is already set in the TraceStatusUpdateEvent,Don't operate a field.
					m_objInnerService.StatusUpdateEvent += m_objInnerService_StatusUpdateEvent;
				}
				// Handlers are stored here so each status update passes through the tracing sink
				// before it reaches the application.
				TraceStatusUpdateEvent += value;
			}
			// The inner subscription is dropped when the last application handler is removed.
			remove {
				// The handler is removed first, so the null check below sees the list as it is
				// after removal.
				TraceStatusUpdateEvent -= value;
				if (TraceStatusUpdateEvent == null) {
					// Since all the event sinks were deleted, the event sink of the inner class is removed.
					m_objInnerService.StatusUpdateEvent -= m_objInnerService_StatusUpdateEvent;
				}
			}
		}
		/// <summary>
		/// Event sinks of the application for StatusUpdateEvent
		/// </summary>
		private event StatusUpdateEventHandler TraceStatusUpdateEvent;
		/// <summary>
		/// An event sink of m_objInnerService.StatusUpdateEvent (target of the addition / removal) object
		/// </summary>
		/// <remarks>
		/// This event sink sets the trace processing and calls the event sink of the direction of the application. 
		/// <br>When the event processing ends, 
		/// <br>            it outputs End information on an event.
		/// </remarks>
		private void m_objInnerService_StatusUpdateEvent(object sender, StatusUpdateEventArgs e) {
			// Get method index
			long lCallIndex = GetCallIndex();
			// Status events are numbered from the same shared counter as method calls, so events
			// and calls interleave in one sequence.
			try {
				// fire event
				m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
				//event sink of application
				if (TraceStatusUpdateEvent != null) {
					// The start record is written before the application handlers run, and the end
					// record after them.
					TraceStatusUpdateEvent(sender, e);
				}
				// Trace End Tag processing
				m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);

			} catch (Exception ex) {
				// An exception from a handler, or from the helper's own recording, is logged with
				// this event's index and then rethrown to the raiser.
				m_objHelper.ThrowException(lCallIndex, ex);
				// Re-throw
				throw (ex);
			}
		}
		/// <summary>
		/// This property indicates whether or not the Service Object supports a way for the application to compare the firmware
		/// version of a device with the firmware version in a firmware binary file for this device.
		/// </summary>
		public override bool CapCompareFirmwareVersion {
			get {
				// Calling index number acquisition 
				long lCallIndex = GetCallIndex();
				// Unlike the older properties, this one records the value as text
				// (val.ToString()), not as the boolean itself.
				try {
					// Trace information before acquiring a Property value
					m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
					// Property value acquisition from an internal service
					bool val = m_objInnerService.CapCompareFirmwareVersion;
					// Internal service Property value Trace information
					m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, val.ToString());
					// return value
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}

		/// <summary>
		/// This property indicates whether the Service Object provides UpdateFirmware
		/// to allow firmware to be downloaded into a device.
		/// </summary>
		public override bool CapUpdateFirmware {
			get {
				// Calling index number acquisition 
				long lCallIndex = GetCallIndex();
				// The value is recorded as text, as in CapCompareFirmwareVersion.
				try {
					// Trace information before acquiring a Property value
					m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
					// Property value acquisition from an internal service
					bool val = m_objInnerService.CapUpdateFirmware;
					// Internal service Property value Trace information
					m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, val.ToString());
					// return value
					return val;
				} catch (Exception e) {
					m_objHelper.ThrowException(lCallIndex, e);
					// Re-throw
					throw (e);
				}
			}
		}

		/// <summary>
		/// This method allows an application to compare the firmware version number of the actual device
		/// with the information in a firmware binary file for this device.
		/// </summary>
		/// <param name="firmwareFileName">The fully-qualified path name of the firmware file to be compared. 
		/// </param>
		/// <returns>This method returns the result of the firmware version compared</returns>
		public override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName) {
			// The firmware methods record their end with CallEndMethod, not ReturnFunction. The
			// file name is repeated there so the result can be matched to its input.
			long lCallIndex = GetCallIndex();
			// If the inner call throws, CallEndMethod is never reached and only the exception
			// record is written.
			try {
				// Calling method before processing
				m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
				// method call of an internal service
				CompareFirmwareResult val = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
				// Calling method end processing
				m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, val);
				// return value
				return val;
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}

		/// <summary>
		/// This method allows an application to provide a firmware binary image for this device and to update
		/// the device's firmware with it.
		/// </summary>
		/// <param name="firmwareFileName">The fully-qualified path name of the firmware file to be used to update a 
		/// device</param>
		public override void UpdateFirmware(string firmwareFileName) {
			// This method has no return value, so CallEndMethod gets only the file name.
			long lCallIndex = GetCallIndex();
			// If the update fails, only the start record and the exception record appear for this
			// index.
			try {
				// Calling method before processing
				m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
				// method call of an internal service
				m_objInnerService.UpdateFirmware(firmwareFileName);
				// Calling method end processing
				m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
			} catch (Exception e) {
				m_objHelper.ThrowException(lCallIndex, e);
				// Re-throw
				throw (e);
			}
		}
		#endregion
	}
}
