/*
 * Wraps another LineDisplay service object and records every property access, method call and
 * event that passes through it, while callers see the wrapped object's own results. Each member
 * takes a call index from a counter shared by all instances, hands the name and arguments to the
 * trace helper, forwards to m_objInnerService, then logs the result, or logs the exception and
 * rethrows it. Open reads the trace settings from configuration and starts the trace before it
 * forwards, and Close ends the trace after the wrapped Close succeeds. The two events are
 * re-raised through private events, so the wrapper subscribes to the wrapped service only while at
 * least one outside handler is attached.
 */
using System;
using jp.co.mivolix.upos.trace;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.disp
{
/// <summary>
/// Because the class is abstract, a derived type has to assign m_objInnerService (and, if wanted,
/// m_strDeviceName) before any member is used. No member here checks for null; a null inner service
/// turns every call into a NullReferenceException that is logged and rethrown.
/// </summary>
public abstract class CommonLineDisplayTraceService : Microsoft.PointOfService.LineDisplay
{
	/// <summary>
	/// Target of every forwarded call. It starts null and is assigned nowhere in this class, so a
	/// derived type must set it before the first property read, method call or event subscription.
	/// </summary>
	protected Microsoft.PointOfService.LineDisplay		m_objInnerService = null;
	/// <summary>
	/// Receives every trace record: call, set, return, exception and event entries. It is created
	/// in the constructor and is used by every member, so it must stay non-null for the object's
	/// whole working life.
	/// </summary>
	protected CommonTraceServiceHelper	m_objHelper = null;

	/// <summary>
	/// Fixed to "LineDisplay" by the constructor and passed, with the device name and logical name,
	/// to InitializeDeviceInformation in Open.
	/// </summary>
	protected string					m_strDeviceCategory = null;
	/// <summary>
	/// Never assigned in this class, so Open passes null for it unless a derived type sets it
	/// first.
	/// </summary>
	protected string					m_strDeviceName = null;

	/// <summary>
	/// Static, so one sequence is shared by every instance of every derived class in the process.
	/// It only grows, which keeps records from different devices distinguishable in a shared trace.
	/// </summary>
	protected static long	g_lCallIndex = 0;
	/// <summary>
	/// Guards g_lCallIndex. It is static for the same reason the counter is: all instances must
	/// serialize on the same lock.
	/// </summary>
	protected static object g_objCountLock = new object();
	
public CommonLineDisplayTraceService()
{

	// The helper exists before anything else runs, so even a call made before Open reaches a valid
	// helper and only IsTraceMode decides whether it gets an index.
	m_objHelper = new CommonTraceServiceHelper();
	m_strDeviceCategory = "LineDisplay";

}

/// <summary>
/// The finalizer only drops the two references. It calls neither Close nor EndTrace, so a trace
/// that Close never ended is not ended here.
/// </summary>
~CommonLineDisplayTraceService()
{

	m_objInnerService   = null;
	m_objHelper         = null;

}

	// <summary>
	// 一意に増えるCallIndexを取得する静的メソッド。
	// </summary>
	// <returns>一意になるインデックス</returns>
	protected static long GetCallIndexCount()
	{
		long		rtnIndex = 0;

		// Incrementing and reading inside one lock means two threads can never get the same value.
		// For example, with the counter at 4, two threads racing here receive 5 and 6 in some
		// order, never 5 and 5.
		lock( g_objCountLock ){
			g_lCallIndex++;
			rtnIndex             = g_lCallIndex;
		}
		return rtnIndex;
	}

	// <summary>
	// トレースモードがパススルー以外の場合のみ、一意に増えるCallIndexを取得する。
	// </summary>
	// <returns>一意になるインデックス（0はパススルー時のみ有り得る）</returns>
	protected long GetCallIndex()
	{
		long	rtnIndex =0;

		// When trace mode is off, the result is 0 and the shared counter does not advance. Every
		// pass-through call therefore carries index 0, and once tracing is on the numbering
		// continues from where it last stopped rather than restarting.
		if( m_objHelper.IsTraceMode() ){
			rtnIndex = CommonLineDisplayTraceService.GetCallIndexCount();
		}

		return rtnIndex;
	}

#region プロパティ(LineDisplay.Capabilitiesに相当) ReadOnly

/// <summary>DisplayBlink</summary>
public override Microsoft.PointOfService.DisplayBlink CapBlink
{
    // Every getter follows this shape. It takes one index, logs the access, reads the inner value,
    // logs the return with the flag true and the value, and then returns that same value. All
    // records for one access share the index, so the trace can pair the call with its result or
    // exception.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			// The access is logged before the inner service is touched, so the trace shows the
			// attempt even when the inner read throws and no return record follows.
			m_objHelper.CallGetProperty( lCallIndex, "CapBlink" );
			Microsoft.PointOfService.DisplayBlink	objRetValue = m_objInnerService.CapBlink;
			m_objHelper.ReturnFunction( lCallIndex, "CapBlink", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			// The catch also covers failures from the helper itself, so an exception thrown inside
			// CallGetProperty or ReturnFunction is recorded and rethrown just as an inner-service
			// failure would be.
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapBitmap
{
    // Same shape as CapBlink. The caller gets exactly the value that was logged, because the value
    // is read from the inner service only once.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapBitmap" );
			bool	objRetValue = m_objInnerService.CapBitmap;
			m_objHelper.ReturnFunction( lCallIndex, "CapBitmap", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapBlinkRate
{
    // The value is read once per access and is not cached, so each read reaches the inner service
    // and produces its own pair of trace records.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapBlinkRate" );
			bool	objRetValue = m_objInnerService.CapBlinkRate;
			m_objHelper.ReturnFunction( lCallIndex, "CapBlinkRate", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapBrightness
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapBrightness" );
			bool	objRetValue = m_objInnerService.CapBrightness;
			m_objHelper.ReturnFunction( lCallIndex, "CapBrightness", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>CharacterSetCapability</summary>
public override Microsoft.PointOfService.CharacterSetCapability CapCharacterSet
{
    // The enum value is passed to ReturnFunction unchanged; how it appears in the trace depends on
    // the helper's formatting.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapCharacterSet" );
			Microsoft.PointOfService.CharacterSetCapability	objRetValue = m_objInnerService.CapCharacterSet;
			m_objHelper.ReturnFunction( lCallIndex, "CapCharacterSet", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>DisplayCursors</summary>
public override Microsoft.PointOfService.DisplayCursors CapCursorType
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapCursorType" );
			Microsoft.PointOfService.DisplayCursors	objRetValue = m_objInnerService.CapCursorType;
			m_objHelper.ReturnFunction( lCallIndex, "CapCursorType", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapCustomGlyph
{
    // A pure pass-through with no fallback: if the inner service throws, for example because the
    // device is not open, the caller receives that same exception after it is logged.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapCustomGlyph" );
			bool	objRetValue = m_objInnerService.CapCustomGlyph;
			m_objHelper.ReturnFunction( lCallIndex, "CapCustomGlyph", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapDescriptors
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapDescriptors" );
			bool	objRetValue = m_objInnerService.CapDescriptors;
			m_objHelper.ReturnFunction( lCallIndex, "CapDescriptors", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapHMarquee
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapHMarquee" );
			bool	objRetValue = m_objInnerService.CapHMarquee;
			m_objHelper.ReturnFunction( lCallIndex, "CapHMarquee", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapICharWait
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapICharWait" );
			bool	objRetValue = m_objInnerService.CapICharWait;
			m_objHelper.ReturnFunction( lCallIndex, "CapICharWait", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapMapCharacterSet
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapMapCharacterSet" );
			bool	objRetValue = m_objInnerService.CapMapCharacterSet;
			m_objHelper.ReturnFunction( lCallIndex, "CapMapCharacterSet", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>DisplayReadBack</summary>
public override Microsoft.PointOfService.DisplayReadBack CapReadBack
{
    // Same getter shape; the enum returned by the inner service goes to the caller unchanged.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapReadBack" );
			Microsoft.PointOfService.DisplayReadBack	objRetValue = m_objInnerService.CapReadBack;
			m_objHelper.ReturnFunction( lCallIndex, "CapReadBack", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>DisplayReverse</summary>
public override Microsoft.PointOfService.DisplayReverse CapReverse
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapReverse" );
			Microsoft.PointOfService.DisplayReverse	objRetValue = m_objInnerService.CapReverse;
			m_objHelper.ReturnFunction( lCallIndex, "CapReverse", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapScreenMode
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapScreenMode" );
			bool	objRetValue = m_objInnerService.CapScreenMode;
			m_objHelper.ReturnFunction( lCallIndex, "CapScreenMode", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CapVMarquee
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapVMarquee" );
			bool	objRetValue = m_objInnerService.CapVMarquee;
			m_objHelper.ReturnFunction( lCallIndex, "CapVMarquee", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

#endregion

#region プロパティ(LineDisplay.Capabilitiesに相当) Read/Write

/// <summary>int</summary>
public override int BlinkRate
{
    // BlinkRate is the first read/write property, and its getter works exactly like the read-only
    // ones.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "BlinkRate" );
			int	objRetValue = m_objInnerService.BlinkRate;
			m_objHelper.ReturnFunction( lCallIndex, "BlinkRate", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// Every setter follows this shape. It logs the new value with CallSetProperty before assigning
	// it, forwards the assignment, and then logs a return with the flag false and a null value
	// because a setter produces nothing. If the inner service rejects the value, there is an
	// exception record and no return record.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "BlinkRate", value );
			// The value is forwarded untouched, with no range check here, so any validation or
			// rejection comes only from the inner service.
			m_objInnerService.BlinkRate = value;
			m_objHelper.ReturnFunction( lCallIndex, "BlinkRate", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int CharacterSet
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CharacterSet" );
			int	objRetValue = m_objInnerService.CharacterSet;
			m_objHelper.ReturnFunction( lCallIndex, "CharacterSet", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// Same setter shape; the character set number is forwarded as given.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "CharacterSet", value );
			m_objInnerService.CharacterSet = value;
			m_objHelper.ReturnFunction( lCallIndex, "CharacterSet", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int[]</summary>
public override int[] CharacterSetList
{
    // The array reference read from the inner service is logged and returned as it is, and this
    // wrapper makes no copy of it.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CharacterSetList" );
			int[]	objRetValue = m_objInnerService.CharacterSetList;
			m_objHelper.ReturnFunction( lCallIndex, "CharacterSetList", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int Columns
{
    // Read-only, so only a getter is overridden; an attempt to set it is a compile-time error on
    // this type, not a traced call.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "Columns" );
			int	objRetValue = m_objInnerService.Columns;
			m_objHelper.ReturnFunction( lCallIndex, "Columns", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int CurrentWindow
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CurrentWindow" );
			int	objRetValue = m_objInnerService.CurrentWindow;
			m_objHelper.ReturnFunction( lCallIndex, "CurrentWindow", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// The window number is forwarded unchanged, and the getter afterwards reads from the inner
	// service rather than from any value kept here, so the two stay consistent.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "CurrentWindow", value );
			m_objInnerService.CurrentWindow = value;
			m_objHelper.ReturnFunction( lCallIndex, "CurrentWindow", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int CursorColumn
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CursorColumn" );
			int	objRetValue = m_objInnerService.CursorColumn;
			m_objHelper.ReturnFunction( lCallIndex, "CursorColumn", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// Cursor position setters are independent calls, so moving to a new row and column produces
	// two separate index-numbered records.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "CursorColumn", value );
			m_objInnerService.CursorColumn = value;
			m_objHelper.ReturnFunction( lCallIndex, "CursorColumn", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int CursorRow
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CursorRow" );
			int	objRetValue = m_objInnerService.CursorRow;
			m_objHelper.ReturnFunction( lCallIndex, "CursorRow", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "CursorRow", value );
			m_objInnerService.CursorRow = value;
			m_objHelper.ReturnFunction( lCallIndex, "CursorRow", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>DisplayCursors</summary>
public override Microsoft.PointOfService.DisplayCursors CursorType
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CursorType" );
			Microsoft.PointOfService.DisplayCursors	objRetValue = m_objInnerService.CursorType;
			m_objHelper.ReturnFunction( lCallIndex, "CursorType", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// The enum value is logged before forwarding, so a rejected cursor type still appears in the
	// trace as an attempted set.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "CursorType", value );
			m_objInnerService.CursorType = value;
			m_objHelper.ReturnFunction( lCallIndex, "CursorType", false, null );;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool CursorUpdate
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CursorUpdate" );
			bool	objRetValue = m_objInnerService.CursorUpdate;
			m_objHelper.ReturnFunction( lCallIndex, "CursorUpdate", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "CursorUpdate", value );
			m_objInnerService.CursorUpdate = value;
			m_objHelper.ReturnFunction( lCallIndex, "CursorUpdate", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>RangeOfCharacters[]</summary>
public override Microsoft.PointOfService.RangeOfCharacters[] CustomGlyphList
{
    // Like CharacterSetList, the array is passed through by reference, and the same object is both
    // logged and returned.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CustomGlyphList" );
			Microsoft.PointOfService.RangeOfCharacters[]	objRetValue 
				= m_objInnerService.CustomGlyphList;
			m_objHelper.ReturnFunction( lCallIndex, "CustomGlyphList", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int DeviceBrightness
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceBrightness" );
			int	objRetValue = m_objInnerService.DeviceBrightness;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceBrightness", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// A rejected brightness value is logged as an exception under the same index as its set
	// record.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "DeviceBrightness", value );
			m_objInnerService.DeviceBrightness = value;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceBrightness", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int DeviceColumns
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceColumns" );
			int	objRetValue = m_objInnerService.DeviceColumns;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceColumns", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int DeviceDescriptors
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceDescriptors" );
			int	objRetValue = m_objInnerService.DeviceDescriptors;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceDescriptors", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int DeviceRows
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceRows" );
			int	objRetValue = m_objInnerService.DeviceRows;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceRows", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int DeviceWindows
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceWindows" );
			int	objRetValue = m_objInnerService.DeviceWindows;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceWindows", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int GlyphHeight
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "GlyphHeight" );
			int	objRetValue = m_objInnerService.GlyphHeight;
			m_objHelper.ReturnFunction( lCallIndex, "GlyphHeight", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int GlyphWidth
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "GlyphWidth" );
			int	objRetValue = m_objInnerService.GlyphWidth;
			m_objHelper.ReturnFunction( lCallIndex, "GlyphWidth", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int InterCharacterWait
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "InterCharacterWait" );
			int	objRetValue = m_objInnerService.InterCharacterWait;
			m_objHelper.ReturnFunction( lCallIndex, "InterCharacterWait", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// Wait values are forwarded as given; how negative or zero values are treated is up to the
	// inner service.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "InterCharacterWait", value );
			m_objInnerService.InterCharacterWait = value;
			m_objHelper.ReturnFunction( lCallIndex, "InterCharacterWait", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>bool</summary>
public override bool MapCharacterSet
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "MapCharacterSet" );
			bool	objRetValue = m_objInnerService.MapCharacterSet;
			m_objHelper.ReturnFunction( lCallIndex, "MapCharacterSet", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// Same setter shape; the extra empty statement after ReturnFunction has no effect.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "MapCharacterSet", value );
			m_objInnerService.MapCharacterSet = value;
			m_objHelper.ReturnFunction( lCallIndex, "MapCharacterSet", false, null );;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>DisplayMarqueeFormat</summary>
public override Microsoft.PointOfService.DisplayMarqueeFormat MarqueeFormat
{
    // Each of the four marquee properties is traced on its own, so configuring a marquee typically
    // yields one set record per property written.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "MarqueeFormat" );
			Microsoft.PointOfService.DisplayMarqueeFormat	objRetValue = m_objInnerService.MarqueeFormat;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeFormat", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "MarqueeFormat", value );
			m_objInnerService.MarqueeFormat = value;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeFormat", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int MarqueeRepeatWait
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "MarqueeRepeatWait" );
			int	objRetValue = m_objInnerService.MarqueeRepeatWait;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeRepeatWait", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "MarqueeRepeatWait", value );
			m_objInnerService.MarqueeRepeatWait = value;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeRepeatWait", false, null );;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>DisplayMarqueeType</summary>
public override Microsoft.PointOfService.DisplayMarqueeType MarqueeType
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "MarqueeType" );
			Microsoft.PointOfService.DisplayMarqueeType	objRetValue = m_objInnerService.MarqueeType;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeType", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "MarqueeType", value );
			m_objInnerService.MarqueeType = value;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeType", false, null );;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int MarqueeUnitWait
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "MarqueeUnitWait" );
			int	objRetValue = m_objInnerService.MarqueeUnitWait;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeUnitWait", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "MarqueeUnitWait", value );
			m_objInnerService.MarqueeUnitWait = value;
			m_objHelper.ReturnFunction( lCallIndex, "MarqueeUnitWait", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int MaximumX
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "MaximumX" );
			int	objRetValue = m_objInnerService.MaximumX;
			m_objHelper.ReturnFunction( lCallIndex, "MaximumX", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int MaximumY
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "MaximumY" );
			int	objRetValue = m_objInnerService.MaximumY;
			m_objHelper.ReturnFunction( lCallIndex, "MaximumY", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int Rows
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "Rows" );
			int	objRetValue = m_objInnerService.Rows;
			m_objHelper.ReturnFunction( lCallIndex, "Rows", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>int</summary>
public override int ScreenMode
{
    // Both the getter and the setter go to the inner service, so the setter's result can be
    // checked by reading this property back.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "ScreenMode" );
			int	objRetValue = m_objInnerService.ScreenMode;
			m_objHelper.ReturnFunction( lCallIndex, "ScreenMode", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "ScreenMode", value );
			m_objInnerService.ScreenMode = value;
			m_objHelper.ReturnFunction( lCallIndex, "ScreenMode", false, null );;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>DisplayScreenMode[]</summary>
public override Microsoft.PointOfService.DisplayScreenMode[] ScreenModeList
{
    // The array of screen modes is handed over by reference, as with the other array-valued
    // properties.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "ScreenModeList" );
			Microsoft.PointOfService.DisplayScreenMode[]	objRetValue 
				= m_objInnerService.ScreenModeList;
			m_objHelper.ReturnFunction( lCallIndex, "ScreenModeList", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

#endregion

#region プロパティ(PosCommon に相当) ReadOnly

/// <summary>PowerReporting</summary>
public override Microsoft.PointOfService.PowerReporting CapPowerReporting
{
	// The common service properties follow the same getter shape as the display-specific ones, so
	// the trace treats both groups alike.
	get
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapPowerReporting" );
			Microsoft.PointOfService.PowerReporting	objRetValue 
				= m_objInnerService.CapPowerReporting;
			m_objHelper.ReturnFunction( lCallIndex, "CapPowerReporting", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>boolean</summary>
public override bool CapStatisticsReporting
{
	get
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapStatisticsReporting" );
			bool	objRetValue = m_objInnerService.CapStatisticsReporting;
			m_objHelper.ReturnFunction( lCallIndex, "CapStatisticsReporting", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>boolean</summary>
public override bool CapUpdateStatistics
{
	get
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapUpdateStatistics" );
			bool	objRetValue = m_objInnerService.CapUpdateStatistics;
			m_objHelper.ReturnFunction( lCallIndex, "CapUpdateStatistics", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>String</summary>
public override string CheckHealthText
{
    // A null string from the inner service is logged and returned as null; nothing here replaces
    // it.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CheckHealthText" );
			string	objRetValue = m_objInnerService.CheckHealthText;
			m_objHelper.ReturnFunction( lCallIndex, "CheckHealthText", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>Boolean</summary>
public override bool Claimed
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "Claimed" );
			bool	objRetValue = m_objInnerService.Claimed;
			m_objHelper.ReturnFunction( lCallIndex, "Claimed", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>String</summary>
public override string DeviceDescription
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceDescription" );
			string	objRetValue = m_objInnerService.DeviceDescription;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceDescription", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>Boolean</summary>
public override bool DeviceEnabled
{
    // Reading the enabled state is traced too, so frequent polling adds one call and one return
    // record per read.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceEnabled" );
			bool	objRetValue = m_objInnerService.DeviceEnabled;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceEnabled", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// Enabling or disabling is forwarded like any other set; if the inner service throws here, the
	// exception record is the only sign of the failed change.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "DeviceEnabled", value );
			m_objInnerService.DeviceEnabled = value;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceEnabled", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>String</summary>
public override string DeviceName
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "DeviceName" );
			string	objRetValue = m_objInnerService.DeviceName;
			m_objHelper.ReturnFunction( lCallIndex, "DeviceName", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>Boolean</summary>
public override bool FreezeEvents
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "FreezeEvents" );
			bool	objRetValue = m_objInnerService.FreezeEvents;
			m_objHelper.ReturnFunction( lCallIndex, "FreezeEvents", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// Only the inner service's event freezing is changed here; the re-raise handlers below still
	// forward whatever the inner service raises.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "FreezeEvents", value );
			m_objInnerService.FreezeEvents = value;
			m_objHelper.ReturnFunction( lCallIndex, "FreezeEvents", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>PowerNotification</summary>
public override Microsoft.PointOfService.PowerNotification PowerNotify
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "PowerNotify" );
			Microsoft.PointOfService.PowerNotification	objRetValue 
				= m_objInnerService.PowerNotify;
			m_objHelper.ReturnFunction( lCallIndex, "PowerNotify", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}

	// The notification setting is logged before it is assigned, so a rejected setting still
	// appears as an attempt.
	set
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallSetProperty( lCallIndex, "PowerNotify", value );
			m_objInnerService.PowerNotify = value;
			m_objHelper.ReturnFunction( lCallIndex, "PowerNotify", false, null );
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>PowerState</summary>
public override Microsoft.PointOfService.PowerState PowerState
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "PowerState" );
			Microsoft.PointOfService.PowerState	objRetValue 
				= m_objInnerService.PowerState;
			m_objHelper.ReturnFunction( lCallIndex, "PowerState", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>String</summary>
public override string ServiceObjectDescription
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "ServiceObjectDescription" );
			string	objRetValue = m_objInnerService.ServiceObjectDescription;
			m_objHelper.ReturnFunction( lCallIndex, "ServiceObjectDescription", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>Version</summary>
public override Version ServiceObjectVersion
{
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "ServiceObjectVersion" );
			Version	objRetValue = m_objInnerService.ServiceObjectVersion;
			m_objHelper.ReturnFunction( lCallIndex, "ServiceObjectVersion", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>ControlState</summary>
public override Microsoft.PointOfService.ControlState State
{
    // The control state is read from the inner service on every access, so it reflects the wrapped
    // object's current state and not a copy kept by this wrapper.
    get
    {
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "State" );
			Microsoft.PointOfService.ControlState	objRetValue 
				= m_objInnerService.State;
			m_objHelper.ReturnFunction( lCallIndex, "State", true, objRetValue );
			return objRetValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}


#endregion

#region メソッド(Pos LineDisplay) 

/// <summary>void</summary>
public override void SetBitmap(
	int			bitmapNumber, 
	string			fileName, 
	int 	alignmentX, 
	int 	alignmentY)
{
	// Every method follows this shape. CallMethod logs the arguments in the order they are
	// forwarded, the inner method runs, and a void method logs a return with the flag false and a
	// null value.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "SetBitmap", bitmapNumber, fileName, alignmentX, alignmentY );
		m_objInnerService.SetBitmap(
			bitmapNumber, 
			fileName, 
			alignmentX, 
			alignmentY );
		m_objHelper.ReturnFunction( lCallIndex, "SetBitmap", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void SetBitmap(
	int			bitmapNumber, 
	string			fileName, 
	int			width, 
	int 	alignmentX, 
	int 	alignmentY)
{
	// Both SetBitmap overloads are logged under the same name, so in the trace they differ only by
	// the number of arguments, five here against four.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "SetBitmap", bitmapNumber, fileName, width, alignmentX, alignmentY );
		m_objInnerService.SetBitmap(
			bitmapNumber, 
			fileName, 
			width, 
			alignmentX, 
			alignmentY );
		m_objHelper.ReturnFunction( lCallIndex, "SetBitmap", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DisplayBitmap(
	string			fileName, 
	int 	alignmentX,
	int 	alignmentY)
{
	// Same method shape; the file name is passed through unchecked, so a bad path fails only
	// inside the inner service.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DisplayBitmap", fileName, alignmentX, alignmentY );
		m_objInnerService.DisplayBitmap(
			fileName, 
			alignmentX, 
			alignmentY);
		m_objHelper.ReturnFunction( lCallIndex, "DisplayBitmap", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DisplayBitmap(
	string			fileName, 
	int			width, 
	int 	alignmentX,
	int 	alignmentY)
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DisplayBitmap", fileName, width, alignmentX, alignmentY );
		m_objInnerService.DisplayBitmap(
			fileName, 
			width, 
			alignmentX, 
			alignmentY);
		m_objHelper.ReturnFunction( lCallIndex, "DisplayBitmap", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>int</summary>
public override int ReadCharacterAtCursor()
{
	long	lCallIndex = GetCallIndex();
	try{
		// For methods without parameters a single null is passed; by C# rules a lone null for a
		// params array is taken as the array itself, so no arguments are recorded rather than one
		// null argument.
		m_objHelper.CallMethod( lCallIndex, "ReadCharacterAtCursor", null );
		int	objRetValue = m_objInnerService.ReadCharacterAtCursor();
		m_objHelper.ReturnFunction( lCallIndex, "ReadCharacterAtCursor", true, objRetValue );
		return objRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DefineGlyph(
	int			glyphCode, 
	byte[] 	glyph)
{
	long	lCallIndex = GetCallIndex();
	try{
		// The glyph byte array is logged and forwarded as the same reference, without being copied
		// or checked for length.
		m_objHelper.CallMethod( lCallIndex, "DefineGlyph", glyphCode, glyph );
		m_objInnerService.DefineGlyph(
			glyphCode, 
			glyph);
		m_objHelper.ReturnFunction( lCallIndex, "DefineGlyph", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void RefreshWindow(
	int			window)
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "RefreshWindow", window );
		m_objInnerService.RefreshWindow(window);
		m_objHelper.ReturnFunction( lCallIndex, "RefreshWindow", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DestroyWindow()
{
	// A void method with no arguments gets a call record and a return record but no arguments.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DestroyWindow", null );
		m_objInnerService.DestroyWindow();
		m_objHelper.ReturnFunction( lCallIndex, "DestroyWindow", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void CreateWindow(
	int			viewportRow, 
	int			viewportColumn, 
	int			viewportHeight, 
	int			viewportWidth, 
	int			windowHeight, 
	int			windowWidth)
{
	long	lCallIndex = GetCallIndex();
	try{
		// All six arguments are logged in declaration order, viewport values first and window size
		// last, which matches the order they are forwarded.
		m_objHelper.CallMethod( lCallIndex, "CreateWindow",
			viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight, windowWidth );
		m_objInnerService.CreateWindow(
			viewportRow, 
			viewportColumn, 
			viewportHeight, 
			viewportWidth, 
			windowHeight, 
			windowWidth);
		m_objHelper.ReturnFunction( lCallIndex, "CreateWindow", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void SetDescriptor(
	int			descriptor, 
	Microsoft.PointOfService.DisplaySetDescriptor attribute)
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "SetDescriptor", descriptor, attribute );
		m_objInnerService.SetDescriptor(
			descriptor, 
			attribute);
		m_objHelper.ReturnFunction( lCallIndex, "SetDescriptor", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void ClearDescriptors()
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "ClearDescriptors", null );
		m_objInnerService.ClearDescriptors();
		m_objHelper.ReturnFunction( lCallIndex, "ClearDescriptors", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void ScrollText(
	Microsoft.PointOfService.DisplayScrollText direction, 
	int 	units)
{
	// The direction enum and the unit count are forwarded unchanged; a count of zero or less is
	// left to the inner service.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "ScrollText", direction, units );
		m_objInnerService.ScrollText(
			direction, 
			units);
		m_objHelper.ReturnFunction( lCallIndex, "ScrollText", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DisplayTextAt(
	int			row, 
	int 	column, 
	string			data)
{
	// The row, column and text are logged before display, so the trace shows text that was
	// attempted even if the inner call throws.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DisplayTextAt", row, column, data );
		m_objInnerService.DisplayTextAt(
			row, 
			column, 
			data);
		m_objHelper.ReturnFunction( lCallIndex, "DisplayTextAt", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DisplayTextAt(
	int			row, 
	int 	column, 
	string			data, 
	Microsoft.PointOfService.DisplayTextMode attribute)
{
	// The overload with a text mode logs one more argument than the plain overload, under the same
	// name.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DisplayTextAt", row, column, data, attribute );
		m_objInnerService.DisplayTextAt(
			row, 
			column, 
			data, 
			attribute);
		m_objHelper.ReturnFunction( lCallIndex, "DisplayTextAt", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DisplayText(
	string			data)
{
	// A null or empty string is forwarded as given.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DisplayText", data );
		m_objInnerService.DisplayText(data);
		m_objHelper.ReturnFunction( lCallIndex, "DisplayText", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void DisplayText(
	string			data, 
	Microsoft.PointOfService.DisplayTextMode attribute)
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DisplayText", data, attribute );
		m_objInnerService.DisplayText(
			data, 
			attribute);
		m_objHelper.ReturnFunction( lCallIndex, "DisplayText", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void ClearText()
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "ClearText", null );
		m_objInnerService.ClearText();
		m_objHelper.ReturnFunction( lCallIndex, "ClearText", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

#endregion

#region メソッド(PosCommon に相当)

/// <summary>void</summary>
public override void UpdateStatistics(
	Microsoft.PointOfService.StatisticCategories statistics, 
	object 				value)
{
	// The category enum and the value object are logged as two separate arguments.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "UpdateStatistics", statistics, value );
		m_objInnerService.UpdateStatistics(
			statistics, 
			value);
		m_objHelper.ReturnFunction( lCallIndex, "UpdateStatistics", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics)
{
	long	lCallIndex = GetCallIndex();
	try{
		// The array is wrapped in a new object array on purpose. A Statistic array converts to an
		// object array, so passing it bare would bind it as the params array itself and log each
		// statistic as a separate argument.
		m_objHelper.CallMethod( lCallIndex, "UpdateStatistics", new object[] { statistics } );
		m_objInnerService.UpdateStatistics(statistics);
		m_objHelper.ReturnFunction( lCallIndex, "UpdateStatistics", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void UpdateStatistic(String name, object value)
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "UpdateStatistic", name, value );
		m_objInnerService.UpdateStatistic(name, value);
		m_objHelper.ReturnFunction( lCallIndex, "UpdateStatistic", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>String</summary>
public override string RetrieveStatistic(String statistic)
{
	// The returned string is logged with the flag true before it goes back to the caller.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "RetrieveStatistic", statistic );
		string	objRetValue = m_objInnerService.RetrieveStatistic(statistic);
		m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistic", true, objRetValue );
		return objRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>String</summary>
public override String RetrieveStatistics(String[] statistics)
{
	long	lCallIndex = GetCallIndex();
	try{
		// The string array is wrapped for the same reason as in UpdateStatistics, so it is logged
		// as one argument and not spread into several.
		m_objHelper.CallMethod( lCallIndex, "RetrieveStatistics", new object[] { statistics } );
		string	objRetValue = m_objInnerService.RetrieveStatistics(statistics);
		m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistics", true, objRetValue );
		return objRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>String</summary>
public override String RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statistics)
{
	long	lCallIndex = GetCallIndex();
	try{
		// An enum is a single value and needs no wrapping; it is logged as one argument.
		m_objHelper.CallMethod( lCallIndex, "RetrieveStatistics", statistics );
		string	objRetValue = m_objInnerService.RetrieveStatistics(statistics);
		m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistics", true, objRetValue );
		return objRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>String</summary>
public override String RetrieveStatistics()
{
	long	lCallIndex = GetCallIndex();
	try{
		// This overload and the two above share one logged name, so the argument count is what
		// shows which one ran.
		m_objHelper.CallMethod( lCallIndex, "RetrieveStatistics", null );
		string	objRetValue = m_objInnerService.RetrieveStatistics();
		m_objHelper.ReturnFunction( lCallIndex, "RetrieveStatistics", true, objRetValue );
		return objRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void ResetStatistic(String statistic)
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "ResetStatistic", statistic );
		m_objInnerService.ResetStatistic(statistic);
		m_objHelper.ReturnFunction( lCallIndex, "ResetStatistic", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void ResetStatistics(String[] statistics)
{
	long	lCallIndex = GetCallIndex();
	try{
		// The wrap keeps the array of names as a single logged argument, matching how
		// RetrieveStatistics logs its array.
		m_objHelper.CallMethod( lCallIndex, "ResetStatistics", new object[] { statistics } );
		m_objInnerService.ResetStatistics(statistics);
		m_objHelper.ReturnFunction( lCallIndex, "ResetStatistics", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void ResetStatistics(Microsoft.PointOfService.StatisticCategories statistics)
{
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "ResetStatistics", statistics );
		m_objInnerService.ResetStatistics(statistics);
		m_objHelper.ReturnFunction( lCallIndex, "ResetStatistics", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void ResetStatistics()
{
	// With no arguments the lone null again stands for an empty argument list.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "ResetStatistics", null );
		m_objInnerService.ResetStatistics();
		m_objHelper.ReturnFunction( lCallIndex, "ResetStatistics", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void Release()
{
	// Release is traced like any other method; only Open and Close start or end the trace.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "Release", null );
		m_objInnerService.Release();
		m_objHelper.ReturnFunction( lCallIndex, "Release", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>DirectIOData</summary>
public override Microsoft.PointOfService.DirectIOData DirectIO(int command, int data, object obj)
{
	// The command, data and object are logged before forwarding, and the DirectIOData the inner
	// service returns is logged and handed back as the same reference.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "DirectIO", command, data, obj );
		Microsoft.PointOfService.DirectIOData	objRetValue = m_objInnerService.DirectIO(command, data, obj);
		m_objHelper.ReturnFunction( lCallIndex, "DirectIO", true, objRetValue );
		return objRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void Open()
{
	// load configuration
	String		tracefile		= GetConfigurationProperty("mivolix.trace.file");
	// The trace file, the maximum size and the tracing flag come from three configuration
	// properties, and all three must be present for tracing to be considered.
	string		tracemaxsize	= GetConfigurationProperty("mivolix.trace.max.size");
	string		tracing			= GetConfigurationProperty("mivolix.tracing");

	// These defaults mean tracing stays off with a size of 0 whenever a setting is missing or
	// cannot be parsed.
	int maxSize	= 0;
	bool enable	= false;

	// If any of the three properties is null, parsing is skipped entirely and tracing stays
	// disabled.
	if( ( tracefile != null ) && ( tracemaxsize != null ) && ( tracing != null ) ){
		try{
			// The configured size is multiplied by 1024, so a setting of "512" gives 524288. If
			// this parse fails, maxSize stays 0; if only the bool parse below fails, maxSize keeps
			// its parsed value while enable stays false.
			maxSize	= (int.Parse( tracemaxsize ) * 1024);
			// bool.Parse accepts only "true" or "false", ignoring case and surrounding white
			// space. Any other text, such as "1" or "yes", throws and leads to the catch.
			enable	= bool.Parse( tracing );
		}
		catch{
			// A parse failure is swallowed here, so bad trace settings never stop Open; they only
			// leave tracing off.
			enable = false;
		}
	}
	string logicalname  = null;
	// The logical name is read separately and is not part of the null check above, so it may be
	// null when passed on.
	logicalname = GetConfigurationProperty("LogicalName");
	// The device information is handed over before StartTrace so that it is already present when
	// the trace begins.
	m_objHelper.InitializeDeviceInformation( m_strDeviceCategory, m_strDeviceName, logicalname );

	m_objHelper.StartTrace( enable, tracefile, maxSize );

	// The index is taken only after StartTrace, so IsTraceMode is evaluated with this open's
	// settings already applied.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "Open", null );
		m_objInnerService.Open();
		m_objHelper.ReturnFunction( lCallIndex, "Open", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		// A failed open ends the trace that was just started, after the exception record has been
		// written into it, so the failure is the last entry.
		m_objHelper.EndTrace();
		throw exp;
	}
}

/// <summary>void</summary>
public override void Close()
{
	// Close has no matching configuration step; it uses the trace that Open started.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "Close", null );
		m_objInnerService.Close();
		m_objHelper.ReturnFunction( lCallIndex, "Close", false, null );

		// The trace is ended only after the inner Close succeeds and its return is logged. If the
		// inner Close throws, EndTrace is skipped and the trace stays active.
		m_objHelper.EndTrace();
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>void</summary>
public override void Claim(int timeout)
{
	// The timeout is forwarded unchanged, so any meaning of special values such as 0 or negative
	// numbers comes from the inner service.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "Claim", timeout );
		m_objInnerService.Claim(timeout);
		m_objHelper.ReturnFunction( lCallIndex, "Claim", false, null );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>String</summary>
public override string CheckHealth(Microsoft.PointOfService.HealthCheckLevel level)
{
	// The health level is logged as the argument and the result text as the return value, both
	// under one index.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "CheckHealth", level );
		string	objRetValue = m_objInnerService.CheckHealth(level);
		m_objHelper.ReturnFunction( lCallIndex, "CheckHealth", true, objRetValue );
		return objRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

#endregion

#region イベント(PosCommon)

// DirectIOEvent
public override event Microsoft.PointOfService.DirectIOEventHandler DirectIOEvent
{
	// The wrapper attaches to the inner service only when the first outside handler arrives, when
	// the private event is still null. Later handlers join the private event without a second
	// inner subscription, so each inner event is traced once, however many handlers there are.
	add{
		if( this.TraceDirectIOEvent == null ){
			m_objInnerService.DirectIOEvent += new Microsoft.PointOfService.DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
		}
		this.TraceDirectIOEvent += value;
	}

	remove{
		// After removal, an empty private event means no outside handler is left, so the inner
		// subscription is dropped too. A new delegate built from the same target and method
		// compares equal, which is why removing it this way detaches the one that add created.
		this.TraceDirectIOEvent -= value;
		if( this.TraceDirectIOEvent == null ){
			m_objInnerService.DirectIOEvent -= new Microsoft.PointOfService.DirectIOEventHandler(this.m_objInnerService_DirectIOEvent);
		}
	}
}

/// <summary>
/// The private event holds the outside handlers, which keeps them apart from the single handler
/// registered on the inner service.
/// </summary>
private event Microsoft.PointOfService.DirectIOEventHandler TraceDirectIOEvent ;

private void m_objInnerService_DirectIOEvent(object sender, Microsoft.PointOfService.DirectIOEventArgs e)
{
	// An event gets its own call index from the same counter as calls, so its records interleave
	// with call records in one numbered sequence.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.FireEvent( lCallIndex, "DirectIOEvent", e );
		// The null check covers the case where the last outside handler was removed after the
		// inner service had already started raising this event.
		if( this.TraceDirectIOEvent != null ){
			this.TraceDirectIOEvent(sender, e);
		}
		// EndEvent runs only after every handler has returned, so the pair of records brackets the
		// time spent in outside code.
		m_objHelper.EndEvent( lCallIndex, "DirectIOEvent", e );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		// An exception from an outside handler is logged and then rethrown into the inner
		// service's code that raised the event, and EndEvent is skipped.
		throw exp;
	}
}

// StatusUpdateEvent
public override event Microsoft.PointOfService.StatusUpdateEventHandler StatusUpdateEvent
{
	add{
		// Same attach-on-first-handler rule as DirectIOEvent, so there is at most one inner
		// subscription for status updates.
		if( this.TraceStatusUpdateEvent == null ){
			m_objInnerService.StatusUpdateEvent += new Microsoft.PointOfService.StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
		}
		this.TraceStatusUpdateEvent += value;
	}

	remove{
		this.TraceStatusUpdateEvent -= value;
		// The inner subscription is dropped once the last outside handler for status updates is
		// removed.
		if( this.TraceStatusUpdateEvent == null ){
			m_objInnerService.StatusUpdateEvent -= new Microsoft.PointOfService.StatusUpdateEventHandler(this.m_objInnerService_StatusUpdateEvent);
		}
	}
}

private event Microsoft.PointOfService.StatusUpdateEventHandler TraceStatusUpdateEvent ;

private void m_objInnerService_StatusUpdateEvent(object sender, Microsoft.PointOfService.StatusUpdateEventArgs e)
{
	// Status updates are bracketed by FireEvent and EndEvent records that share one index, as
	// direct I/O events are.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.FireEvent( lCallIndex, "StatusUpdateEvent", e );
		if( this.TraceStatusUpdateEvent != null ){
			this.TraceStatusUpdateEvent(sender, e);
		}
		m_objHelper.EndEvent( lCallIndex, "StatusUpdateEvent", e );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

#endregion

#region プロパティ(ファームウェア関連) ReadOnly

/// <summary>必須オーバーライドプロパティ</summary>
public override bool CapCompareFirmwareVersion
{
	// Unlike the other getters, this one logs the boolean as text made by ToString, "True" or
	// "False", while the caller still receives the bool itself.
	get
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapCompareFirmwareVersion" );
			bool            bValue = m_objInnerService.CapCompareFirmwareVersion;
			string          strRetValue = bValue.ToString();
			m_objHelper.ReturnFunction( lCallIndex, "CapCompareFirmwareVersion", true, strRetValue ); 
			return bValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

/// <summary>必須オーバーライドプロパティ</summary>
public override bool CapUpdateFirmware
{
	// As with CapCompareFirmwareVersion, the trace gets the text form and the caller gets the
	// original bool.
	get
	{
		long	lCallIndex = GetCallIndex();
		try{
			m_objHelper.CallGetProperty( lCallIndex, "CapUpdateFirmware" );
			bool            bValue = m_objInnerService.CapUpdateFirmware;
			string          strRetValue = bValue.ToString();
			m_objHelper.ReturnFunction( lCallIndex, "CapUpdateFirmware", true, strRetValue ); 
			return bValue;
		}
		catch (Exception exp){
			m_objHelper.ThrowException( lCallIndex, exp );
			throw exp;
		}
	}
}

#endregion

#region メソッド(ファームウェア関連)

/// <summary>必須オーバーライドメソッド</summary>
public override Microsoft.PointOfService.CompareFirmwareResult CompareFirmwareVersion(
    string firmwareFileName)
{
	// The result is logged with CallEndMethod, not ReturnFunction, and the file name is passed
	// again with the enum result so the completion record carries both.
	long	    lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "CompareFirmwareVersion", firmwareFileName );
		Microsoft.PointOfService.CompareFirmwareResult    enumRetValue 
			= m_objInnerService.CompareFirmwareVersion( firmwareFileName );
		m_objHelper.CallEndMethod( lCallIndex, "CompareFirmwareVersion", firmwareFileName, enumRetValue );
		return enumRetValue;
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

/// <summary>必須オーバーライドメソッド</summary>
public override void UpdateFirmware(
    string firmwareFileName)
{
	// Completion is logged with CallEndMethod and the file name. If the inner update throws, only
	// the call record and the exception record appear.
	long	lCallIndex = GetCallIndex();
	try{
		m_objHelper.CallMethod( lCallIndex, "UpdateFirmware", firmwareFileName );
		m_objInnerService.UpdateFirmware( firmwareFileName );
		m_objHelper.CallEndMethod( lCallIndex, "UpdateFirmware", firmwareFileName );
	}
	catch (Exception exp){
		m_objHelper.ThrowException( lCallIndex, exp );
		throw exp;
	}
}

#endregion

}
}
