/*
 * Holds the shared state of the tracing printer wrapper and forwards the page-mode, firmware,
 * station and output-related PosPrinter members to m_objInnerService. A process-wide counter,
 * guarded by a static lock, numbers each traced call. GetCallIndex returns 0 without touching that
 * counter when the helper is not in trace mode. The constructor creates the helper and sets the
 * device category, but it does not set the inner service that the members forward to. The
 * page-mode and firmware members convert values to strings before logging, and four of the methods
 * report completion through CallEndMethod instead of ReturnFunction.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;
namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.pntr
{
public abstract partial class CommonPosPrinterTraceService:Microsoft.PointOfService.PosPrinter
{
/// <summary>
/// This is the wrapped printer service that the members forward to. The constructor does not set
/// it, so it must be assigned before the first property, method or event add runs; otherwise those
/// calls fail on a null reference.
/// </summary>
protected Microsoft.PointOfService.PosPrinter m_objInnerService;
/// <summary>
/// This object writes the trace. It is created in the constructor, so it exists before Open
/// configures it with InitializeDeviceInformation and StartTrace.
/// </summary>
protected CommonTraceServiceHelper m_objHelper;
/// <summary>
/// The constructor sets this to "PosPrinter", and Open passes it to InitializeDeviceInformation.
/// </summary>
protected string m_strDeviceCategory;
/// <summary>
/// Open passes this to InitializeDeviceInformation next to the category. The constructor does not
/// assign it.
/// </summary>
protected string m_strDeviceName;
/// <summary>
/// The counter is shared by all instances in the process. It starts at 0, so the first traced call
/// gets 1. Calls on two printers share one sequence, so one device may get 5 and the other 6.
/// </summary>
protected static long g_lCallIndex;
/// <summary>
/// This lock object for the counter is static like the counter, so all instances serialize on the
/// same object.
/// </summary>
protected static Object g_objCountLock;
static CommonPosPrinterTraceService()
{
// The static constructor runs once before any instance or static member is used, so the lock
// exists before GetCallIndexCount is first called.
g_objCountLock = new Object();
}
protected static long GetCallIndexCount()
{
lock(g_objCountLock)
{
// Incrementing and reading inside the lock stops two threads from both receiving the same number,
// such as 7. Each caller returns the value it produced.
g_lCallIndex++;
return g_lCallIndex;
}
}
public CommonPosPrinterTraceService()
{
// The helper is created here so that Open can call InitializeDeviceInformation and StartTrace on
// it. No inner service is created here.
m_objHelper = new CommonTraceServiceHelper();
this.m_strDeviceCategory = "PosPrinter";
}
~CommonPosPrinterTraceService()
{
// The finalizer clears both references. It does not call Close or EndTrace.
m_objInnerService = null;
m_objHelper = null;
}
protected long GetCallIndex()
{
// A value of 0 marks an untraced call. The shared counter is left alone in that case, so numbers
// advance only while the helper reports trace mode, and numbering carries on from the last value
// when tracing resumes.
long lCallIndex = 0;
if(m_objHelper.IsTraceMode())
{
lCallIndex = GetCallIndexCount();
}
return lCallIndex;
}
public override bool CapCompareFirmwareVersion
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapCompareFirmwareVersion");
bool ret = m_objInnerService.CapCompareFirmwareVersion;
// The page-mode and firmware getters convert the result to text before logging, so true is
// recorded as "True". The caller still receives the typed value.
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "CapCompareFirmwareVersion", true, strValue);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapConcurrentPageMode
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentPageMode");
// This uses the same text conversion as CapCompareFirmwareVersion. Whether page mode may run
// alongside other output is reported by the inner service and not checked here.
bool ret = m_objInnerService.CapConcurrentPageMode;
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentPageMode", true, strValue);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecPageMode
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecPageMode");
bool ret = m_objInnerService.CapRecPageMode;
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "CapRecPageMode", true, strValue);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpPageMode
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpPageMode");
// The value is converted to text for the log like the other page-mode capability reads, and it is
// read fresh from the inner service each time.
bool ret = m_objInnerService.CapSlpPageMode;
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "CapSlpPageMode", true, strValue);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapUpdateFirmware
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapUpdateFirmware");
// UpdateFirmware further down forwards without consulting this capability, so refusing an update
// is left to the inner service.
bool ret = m_objInnerService.CapUpdateFirmware;
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "CapUpdateFirmware", true, strValue);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override System.Drawing.Point PageModeArea
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PageModeArea");
// Unlike the page-mode getters around it, the Point is logged as the struct itself, boxed, with no
// ToString conversion.
System.Drawing.Point ret = m_objInnerService.PageModeArea;
m_objHelper.ReturnFunction(lCallIndex, "PageModeArea", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PageModeDescriptors PageModeDescriptor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PageModeDescriptor");
Microsoft.PointOfService.PageModeDescriptors ret = m_objInnerService.PageModeDescriptor;
// The enum is logged through its ToString text, which is the member name when the value matches
// one.
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "PageModeDescriptor", true, strValue);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int PageModeHorizontalPosition
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PageModeHorizontalPosition");
int ret = m_objInnerService.PageModeHorizontalPosition;
// The int is logged as decimal text, so 120 becomes "120". CharacterSet, further down, logs its
// int unconverted.
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "PageModeHorizontalPosition", true, strValue);
return ret;
}
catch(Exception e)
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
// The setter also logs the value as text and then assigns it. A value the inner service rejects
// leaves a set record and an exception record but no return record.
m_objHelper.CallSetProperty(lCallIndex, "PageModeHorizontalPosition", value.ToString());
m_objInnerService.PageModeHorizontalPosition = value;
m_objHelper.ReturnFunction(lCallIndex, "PageModeHorizontalPosition", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override System.Drawing.Rectangle PageModePrintArea
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PageModePrintArea");
// The Rectangle is logged as a value rather than as text, and the setter below does the same.
System.Drawing.Rectangle ret = m_objInnerService.PageModePrintArea;
m_objHelper.ReturnFunction(lCallIndex, "PageModePrintArea", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "PageModePrintArea", value);
// The whole Rectangle is passed to the inner service in one assignment. No field of it is checked
// or clipped here.
m_objInnerService.PageModePrintArea = value;
m_objHelper.ReturnFunction(lCallIndex, "PageModePrintArea", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PageModePrintDirection PageModePrintDirection
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PageModePrintDirection");
Microsoft.PointOfService.PageModePrintDirection ret = m_objInnerService.PageModePrintDirection;
// Both accessors convert the enum to text for the log. The typed value is what is returned or
// assigned.
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "PageModePrintDirection", true, strValue);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "PageModePrintDirection", value.ToString());
m_objInnerService.PageModePrintDirection = value;
m_objHelper.ReturnFunction(lCallIndex, "PageModePrintDirection", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterStation PageModeStation
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PageModeStation");
Microsoft.PointOfService.PrinterStation ret = m_objInnerService.PageModeStation;
// ToString is called on an enum value, which cannot be null, so the conversion itself adds no
// failure case.
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "PageModeStation", true, strValue);
return ret;
}
catch(Exception e)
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
// The station chosen here is written to the inner service only. The wrapper keeps no copy to check
// against later page-mode calls.
m_objHelper.CallSetProperty(lCallIndex, "PageModeStation", value.ToString());
m_objInnerService.PageModeStation = value;
m_objHelper.ReturnFunction(lCallIndex, "PageModeStation", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int PageModeVerticalPosition
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PageModeVerticalPosition");
int ret = m_objInnerService.PageModeVerticalPosition;
string strValue = ret.ToString();
m_objHelper.ReturnFunction(lCallIndex, "PageModeVerticalPosition", true, strValue);
return ret;
}
catch(Exception e)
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
// This mirrors PageModeHorizontalPosition: the value is logged as text and then assigned
// unchanged.
m_objHelper.CallSetProperty(lCallIndex, "PageModeVerticalPosition", value.ToString());
m_objInnerService.PageModeVerticalPosition = value;
m_objHelper.ReturnFunction(lCallIndex, "PageModeVerticalPosition", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
//----- Method Start -----
public override void ClearPrintArea()
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "ClearPrintArea", null);
m_objInnerService.ClearPrintArea();
// ClearPrintArea, CompareFirmwareVersion, PageModePrint and UpdateFirmware report completion
// through CallEndMethod rather than ReturnFunction. ClearPrintArea has no arguments, so null is
// passed in both of its records.
m_objHelper.CallEndMethod(lCallIndex, "ClearPrintArea", null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override Microsoft.PointOfService.CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName);
Microsoft.PointOfService.CompareFirmwareResult ret = m_objInnerService.CompareFirmwareVersion(firmwareFileName);
// CallEndMethod receives the file name again together with the result, so the completion record
// carries both the input and the CompareFirmwareResult.
m_objHelper.CallEndMethod(lCallIndex, "CompareFirmwareVersion", firmwareFileName, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void PageModePrint(Microsoft.PointOfService.PageModePrintControl control)
{
long lCallIndex = GetCallIndex();
try
{
// The control value is converted to text for both records, while the typed value goes to the inner
// service.
m_objHelper.CallMethod(lCallIndex, "PageModePrint", control.ToString());
m_objInnerService.PageModePrint(control);
m_objHelper.CallEndMethod(lCallIndex, "PageModePrint", control.ToString());
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void UpdateFirmware(string firmwareFileName)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
m_objInnerService.UpdateFirmware(firmwareFileName);
// This is reached only after the inner UpdateFirmware has returned. If that call throws, only an
// exception record follows the call record.
m_objHelper.CallEndMethod(lCallIndex, "UpdateFirmware", firmwareFileName);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
//----- Method End -----
public override Microsoft.PointOfService.CharacterSetCapability CapCharacterSet
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapCharacterSet");
// From here on, results go to ReturnFunction as raw values without ToString, following the pattern
// of the standard properties.
Microsoft.PointOfService.CharacterSetCapability ret = m_objInnerService.CapCharacterSet;
m_objHelper.ReturnFunction(lCallIndex, "CapCharacterSet", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapConcurrentJrnRec
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentJrnRec");
// Each capability read takes a fresh index. An application that probes many capabilities at
// startup uses one index per read while tracing is on.
bool ret = m_objInnerService.CapConcurrentJrnRec;
m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentJrnRec", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapConcurrentJrnSlp
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentJrnSlp");
bool ret = m_objInnerService.CapConcurrentJrnSlp;
m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentJrnSlp", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapConcurrentRecSlp
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapConcurrentRecSlp");
bool ret = m_objInnerService.CapConcurrentRecSlp;
m_objHelper.ReturnFunction(lCallIndex, "CapConcurrentRecSlp", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapCoverSensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapCoverSensor");
bool ret = m_objInnerService.CapCoverSensor;
m_objHelper.ReturnFunction(lCallIndex, "CapCoverSensor", true, ret);
return ret;
}
catch(Exception e)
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
bool ret = m_objInnerService.CapMapCharacterSet;
m_objHelper.ReturnFunction(lCallIndex, "CapMapCharacterSet", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapTransaction
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapTransaction");
// TransactionPrint forwards without consulting this capability, so the inner service decides
// whether transactions are accepted.
bool ret = m_objInnerService.CapTransaction;
m_objHelper.ReturnFunction(lCallIndex, "CapTransaction", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnPresent
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnPresent");
// Values are not cached. Each read goes back to the inner service, so the result follows whatever
// it reports at that moment.
bool ret = m_objInnerService.CapJrnPresent;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnPresent", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrn2Color
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrn2Color");
bool ret = m_objInnerService.CapJrn2Color;
m_objHelper.ReturnFunction(lCallIndex, "CapJrn2Color", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnBold
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnBold");
bool ret = m_objInnerService.CapJrnBold;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnBold", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnDHigh
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnDHigh");
bool ret = m_objInnerService.CapJrnDHigh;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnDHigh", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnDWide
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnDWide");
bool ret = m_objInnerService.CapJrnDWide;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnDWide", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnDWideDHigh
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnDWideDHigh");
bool ret = m_objInnerService.CapJrnDWideDHigh;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnDWideDHigh", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnEmptySensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnEmptySensor");
bool ret = m_objInnerService.CapJrnEmptySensor;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnEmptySensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnItalic
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnItalic");
bool ret = m_objInnerService.CapJrnItalic;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnItalic", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnNearEndSensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnNearEndSensor");
bool ret = m_objInnerService.CapJrnNearEndSensor;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnNearEndSensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapJrnUnderline
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnUnderline");
bool ret = m_objInnerService.CapJrnUnderline;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnUnderline", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterCartridgeSensors CapJrnCartridgeSensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnCartridgeSensor");
// The sensor flags reach the helper as the boxed enum value, so no conversion to text happens
// here.
Microsoft.PointOfService.PrinterCartridgeSensors ret = m_objInnerService.CapJrnCartridgeSensor;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnCartridgeSensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterColors CapJrnColor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapJrnColor");
Microsoft.PointOfService.PrinterColors ret = m_objInnerService.CapJrnColor;
m_objHelper.ReturnFunction(lCallIndex, "CapJrnColor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecPresent
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecPresent");
bool ret = m_objInnerService.CapRecPresent;
m_objHelper.ReturnFunction(lCallIndex, "CapRecPresent", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRec2Color
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRec2Color");
bool ret = m_objInnerService.CapRec2Color;
m_objHelper.ReturnFunction(lCallIndex, "CapRec2Color", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecBarCode
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecBarCode");
// PrintBarCode forwards without consulting this capability. Refusing a barcode on an unsupported
// station is left to the inner service.
bool ret = m_objInnerService.CapRecBarCode;
m_objHelper.ReturnFunction(lCallIndex, "CapRecBarCode", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecBitmap
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecBitmap");
bool ret = m_objInnerService.CapRecBitmap;
m_objHelper.ReturnFunction(lCallIndex, "CapRecBitmap", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecBold
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecBold");
bool ret = m_objInnerService.CapRecBold;
m_objHelper.ReturnFunction(lCallIndex, "CapRecBold", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecDHigh
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecDHigh");
bool ret = m_objInnerService.CapRecDHigh;
m_objHelper.ReturnFunction(lCallIndex, "CapRecDHigh", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecDWide
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecDWide");
bool ret = m_objInnerService.CapRecDWide;
m_objHelper.ReturnFunction(lCallIndex, "CapRecDWide", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecDWideDHigh
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecDWideDHigh");
bool ret = m_objInnerService.CapRecDWideDHigh;
m_objHelper.ReturnFunction(lCallIndex, "CapRecDWideDHigh", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecEmptySensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecEmptySensor");
bool ret = m_objInnerService.CapRecEmptySensor;
m_objHelper.ReturnFunction(lCallIndex, "CapRecEmptySensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecItalic
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecItalic");
bool ret = m_objInnerService.CapRecItalic;
m_objHelper.ReturnFunction(lCallIndex, "CapRecItalic", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecLeft90
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecLeft90");
// RotatePrint and RotateSpecial forward without reading the rotation capabilities, so this value
// is only reported.
bool ret = m_objInnerService.CapRecLeft90;
m_objHelper.ReturnFunction(lCallIndex, "CapRecLeft90", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecNearEndSensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecNearEndSensor");
bool ret = m_objInnerService.CapRecNearEndSensor;
m_objHelper.ReturnFunction(lCallIndex, "CapRecNearEndSensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecPaperCut
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecPaperCut");
// CutPaper forwards its percentage without reading this capability, so a cut on a station without
// the cutter fails inside the inner service.
bool ret = m_objInnerService.CapRecPaperCut;
m_objHelper.ReturnFunction(lCallIndex, "CapRecPaperCut", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecRight90
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecRight90");
bool ret = m_objInnerService.CapRecRight90;
m_objHelper.ReturnFunction(lCallIndex, "CapRecRight90", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecRotate180
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecRotate180");
bool ret = m_objInnerService.CapRecRotate180;
m_objHelper.ReturnFunction(lCallIndex, "CapRecRotate180", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecStamp
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecStamp");
bool ret = m_objInnerService.CapRecStamp;
m_objHelper.ReturnFunction(lCallIndex, "CapRecStamp", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapRecUnderline
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecUnderline");
bool ret = m_objInnerService.CapRecUnderline;
m_objHelper.ReturnFunction(lCallIndex, "CapRecUnderline", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterCartridgeSensors CapRecCartridgeSensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecCartridgeSensor");
Microsoft.PointOfService.PrinterCartridgeSensors ret = m_objInnerService.CapRecCartridgeSensor;
m_objHelper.ReturnFunction(lCallIndex, "CapRecCartridgeSensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterColors CapRecColor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecColor");
Microsoft.PointOfService.PrinterColors ret = m_objInnerService.CapRecColor;
m_objHelper.ReturnFunction(lCallIndex, "CapRecColor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterMarkFeeds CapRecMarkFeed
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecMarkFeed");
// MarkFeed forwards its type as given. This flags value is only reported, not used to check the
// argument.
Microsoft.PointOfService.PrinterMarkFeeds ret = m_objInnerService.CapRecMarkFeed;
m_objHelper.ReturnFunction(lCallIndex, "CapRecMarkFeed", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.LineDirection CapRecRuledLine
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapRecRuledLine");
// DrawRuledLine forwards its direction without comparing it to this value.
Microsoft.PointOfService.LineDirection ret = m_objInnerService.CapRecRuledLine;
m_objHelper.ReturnFunction(lCallIndex, "CapRecRuledLine", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpPresent
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpPresent");
bool ret = m_objInnerService.CapSlpPresent;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpPresent", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpFullSlip
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpFullSlip");
bool ret = m_objInnerService.CapSlpFullSlip;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpFullSlip", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlp2Color
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlp2Color");
bool ret = m_objInnerService.CapSlp2Color;
m_objHelper.ReturnFunction(lCallIndex, "CapSlp2Color", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpBarCode
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpBarCode");
bool ret = m_objInnerService.CapSlpBarCode;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpBarCode", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpBitmap
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpBitmap");
bool ret = m_objInnerService.CapSlpBitmap;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpBitmap", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpBold
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpBold");
bool ret = m_objInnerService.CapSlpBold;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpBold", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpDHigh
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpDHigh");
bool ret = m_objInnerService.CapSlpDHigh;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpDHigh", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpDWide
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpDWide");
bool ret = m_objInnerService.CapSlpDWide;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpDWide", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpDWideDHigh
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpDWideDHigh");
bool ret = m_objInnerService.CapSlpDWideDHigh;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpDWideDHigh", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpEmptySensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpEmptySensor");
bool ret = m_objInnerService.CapSlpEmptySensor;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpEmptySensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpItalic
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpItalic");
bool ret = m_objInnerService.CapSlpItalic;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpItalic", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpLeft90
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpLeft90");
bool ret = m_objInnerService.CapSlpLeft90;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpLeft90", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpNearEndSensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpNearEndSensor");
bool ret = m_objInnerService.CapSlpNearEndSensor;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpNearEndSensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpRight90
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpRight90");
bool ret = m_objInnerService.CapSlpRight90;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpRight90", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpRotate180
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpRotate180");
bool ret = m_objInnerService.CapSlpRotate180;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpRotate180", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpUnderline
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpUnderline");
bool ret = m_objInnerService.CapSlpUnderline;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpUnderline", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CapSlpBothSidesPrint
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpBothSidesPrint");
// ChangePrintSide forwards without reading this capability, so which sides are allowed is decided
// by the inner service.
bool ret = m_objInnerService.CapSlpBothSidesPrint;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpBothSidesPrint", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterCartridgeSensors CapSlpCartridgeSensor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpCartridgeSensor");
Microsoft.PointOfService.PrinterCartridgeSensors ret = m_objInnerService.CapSlpCartridgeSensor;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpCartridgeSensor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterColors CapSlpColor
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpColor");
Microsoft.PointOfService.PrinterColors ret = m_objInnerService.CapSlpColor;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpColor", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.LineDirection CapSlpRuledLine
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapSlpRuledLine");
Microsoft.PointOfService.LineDirection ret = m_objInnerService.CapSlpRuledLine;
m_objHelper.ReturnFunction(lCallIndex, "CapSlpRuledLine", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool AsyncMode
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "AsyncMode");
// The getter logs the current flag as a raw bool.
bool ret = m_objInnerService.AsyncMode;
m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", true, ret);
return ret;
}
catch(Exception e)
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
// This switches the mode only in the inner service. Print calls here still log a return record as
// soon as the inner call returns, and completion of asynchronous output arrives later through the
// OutputCompleteEvent relay.
m_objHelper.CallSetProperty(lCallIndex, "AsyncMode", value);
m_objInnerService.AsyncMode = value;
m_objHelper.ReturnFunction(lCallIndex, "AsyncMode", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterCartridgeNotify CartridgeNotify
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CartridgeNotify");
Microsoft.PointOfService.PrinterCartridgeNotify ret = m_objInnerService.CartridgeNotify;
m_objHelper.ReturnFunction(lCallIndex, "CartridgeNotify", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "CartridgeNotify", value);
// Cartridge notifications that the inner service raises as status updates reach the application
// through the StatusUpdateEvent relay. The wrapper adds no filtering.
m_objInnerService.CartridgeNotify = value;
m_objHelper.ReturnFunction(lCallIndex, "CartridgeNotify", false, null);
}
catch(Exception e)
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
int ret = m_objInnerService.CharacterSet;
m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", true, ret);
return ret;
}
catch(Exception e)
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
// The int is logged unconverted and passed through. No check against CharacterSetList is made
// here.
m_objHelper.CallSetProperty(lCallIndex, "CharacterSet", value);
m_objInnerService.CharacterSet = value;
m_objHelper.ReturnFunction(lCallIndex, "CharacterSet", false, null);
}
catch(Exception e)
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
// The array returned by the inner service is logged and then returned as the same instance, with
// no copy in between.
int[] ret = m_objInnerService.CharacterSetList;
m_objHelper.ReturnFunction(lCallIndex, "CharacterSetList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool CoverOpen
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CoverOpen");
bool ret = m_objInnerService.CoverOpen;
m_objHelper.ReturnFunction(lCallIndex, "CoverOpen", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterErrorLevel ErrorLevel
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "ErrorLevel");
// ErrorLevel, ErrorStation and ErrorString are separate reads, each with its own index. Each value
// comes from the inner service at the time of its own read.
Microsoft.PointOfService.PrinterErrorLevel ret = m_objInnerService.ErrorLevel;
m_objHelper.ReturnFunction(lCallIndex, "ErrorLevel", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterStation ErrorStation
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "ErrorStation");
Microsoft.PointOfService.PrinterStation ret = m_objInnerService.ErrorStation;
m_objHelper.ReturnFunction(lCallIndex, "ErrorStation", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override string ErrorString
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "ErrorString");
string ret = m_objInnerService.ErrorString;
m_objHelper.ReturnFunction(lCallIndex, "ErrorString", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override string[] FontTypefaceList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "FontTypefaceList");
// The same string array instance is logged and returned to the caller.
string[] ret = m_objInnerService.FontTypefaceList;
m_objHelper.ReturnFunction(lCallIndex, "FontTypefaceList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool FlagWhenIdle
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "FlagWhenIdle");
bool ret = m_objInnerService.FlagWhenIdle;
m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", true, ret);
return ret;
}
catch(Exception e)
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
// Any idle notification that follows comes from the inner service through the StatusUpdateEvent
// relay. The wrapper adds nothing of its own.
m_objHelper.CallSetProperty(lCallIndex, "FlagWhenIdle", value);
m_objInnerService.FlagWhenIdle = value;
m_objHelper.ReturnFunction(lCallIndex, "FlagWhenIdle", false, null);
}
catch(Exception e)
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
bool ret = m_objInnerService.MapCharacterSet;
m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", true, ret);
return ret;
}
catch(Exception e)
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
// The flag is forwarded only. The wrapper passes print data to the inner service untouched, so any
// mapping of characters happens there.
m_objHelper.CallSetProperty(lCallIndex, "MapCharacterSet", value);
m_objInnerService.MapCharacterSet = value;
m_objHelper.ReturnFunction(lCallIndex, "MapCharacterSet", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.MapMode MapMode
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "MapMode");
Microsoft.PointOfService.MapMode ret = m_objInnerService.MapMode;
m_objHelper.ReturnFunction(lCallIndex, "MapMode", true, ret);
return ret;
}
catch(Exception e)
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
// A new MapMode changes how the inner service reads later position and size arguments. The wrapper
// logs those arguments as the caller gave them, in the caller's units.
m_objHelper.CallSetProperty(lCallIndex, "MapMode", value);
m_objInnerService.MapMode = value;
m_objHelper.ReturnFunction(lCallIndex, "MapMode", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.Rotation RotateSpecial
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RotateSpecial");
Microsoft.PointOfService.Rotation ret = m_objInnerService.RotateSpecial;
m_objHelper.ReturnFunction(lCallIndex, "RotateSpecial", true, ret);
return ret;
}
catch(Exception e)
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
// The new value is logged and assigned. Combining it with later print calls is left to the inner
// service.
m_objHelper.CallSetProperty(lCallIndex, "RotateSpecial", value);
m_objInnerService.RotateSpecial = value;
m_objHelper.ReturnFunction(lCallIndex, "RotateSpecial", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int JrnLineChars
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnLineChars");
int ret = m_objInnerService.JrnLineChars;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineChars", true, ret);
return ret;
}
catch(Exception e)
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
// The value goes straight to the inner service with no range check, so a value outside
// JrnLineCharsList is rejected there and shows up as an exception record.
m_objHelper.CallSetProperty(lCallIndex, "JrnLineChars", value);
m_objInnerService.JrnLineChars = value;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineChars", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int[] JrnLineCharsList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnLineCharsList");
// The list is logged and returned as the same instance that the inner service produced.
int[] ret = m_objInnerService.JrnLineCharsList;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineCharsList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int JrnLineHeight
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnLineHeight");
int ret = m_objInnerService.JrnLineHeight;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineHeight", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "JrnLineHeight", value);
m_objInnerService.JrnLineHeight = value;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineHeight", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int JrnLineSpacing
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnLineSpacing");
int ret = m_objInnerService.JrnLineSpacing;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineSpacing", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "JrnLineSpacing", value);
m_objInnerService.JrnLineSpacing = value;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineSpacing", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int JrnLineWidth
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnLineWidth");
// This width is read-only here. It is reported by the inner service and not derived from
// JrnLineChars by the wrapper.
int ret = m_objInnerService.JrnLineWidth;
m_objHelper.ReturnFunction(lCallIndex, "JrnLineWidth", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool JrnLetterQuality
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnLetterQuality");
bool ret = m_objInnerService.JrnLetterQuality;
m_objHelper.ReturnFunction(lCallIndex, "JrnLetterQuality", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "JrnLetterQuality", value);
m_objInnerService.JrnLetterQuality = value;
m_objHelper.ReturnFunction(lCallIndex, "JrnLetterQuality", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool JrnEmpty
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnEmpty");
// Polling this in a loop takes one new index per read while tracing is on, so the trace grows with
// each poll.
bool ret = m_objInnerService.JrnEmpty;
m_objHelper.ReturnFunction(lCallIndex, "JrnEmpty", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool JrnNearEnd
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnNearEnd");
bool ret = m_objInnerService.JrnNearEnd;
m_objHelper.ReturnFunction(lCallIndex, "JrnNearEnd", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterCartridgeStates JrnCartridgeState
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnCartridgeState");
Microsoft.PointOfService.PrinterCartridgeStates ret = m_objInnerService.JrnCartridgeState;
m_objHelper.ReturnFunction(lCallIndex, "JrnCartridgeState", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterColors JrnCurrentCartridge
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "JrnCurrentCartridge");
Microsoft.PointOfService.PrinterColors ret = m_objInnerService.JrnCurrentCartridge;
m_objHelper.ReturnFunction(lCallIndex, "JrnCurrentCartridge", true, ret);
return ret;
}
catch(Exception e)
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
// The cartridge selection is logged and applied. If the inner service rejects it, an exception
// record follows the set record.
m_objHelper.CallSetProperty(lCallIndex, "JrnCurrentCartridge", value);
m_objInnerService.JrnCurrentCartridge = value;
m_objHelper.ReturnFunction(lCallIndex, "JrnCurrentCartridge", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int RecLineChars
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecLineChars");
int ret = m_objInnerService.RecLineChars;
m_objHelper.ReturnFunction(lCallIndex, "RecLineChars", true, ret);
return ret;
}
catch(Exception e)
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
// As with JrnLineChars, the wrapper does no range check before assigning.
m_objHelper.CallSetProperty(lCallIndex, "RecLineChars", value);
m_objInnerService.RecLineChars = value;
m_objHelper.ReturnFunction(lCallIndex, "RecLineChars", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int[] RecLineCharsList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecLineCharsList");
int[] ret = m_objInnerService.RecLineCharsList;
m_objHelper.ReturnFunction(lCallIndex, "RecLineCharsList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int RecLineHeight
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecLineHeight");
int ret = m_objInnerService.RecLineHeight;
m_objHelper.ReturnFunction(lCallIndex, "RecLineHeight", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "RecLineHeight", value);
m_objInnerService.RecLineHeight = value;
m_objHelper.ReturnFunction(lCallIndex, "RecLineHeight", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int RecLineSpacing
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecLineSpacing");
int ret = m_objInnerService.RecLineSpacing;
m_objHelper.ReturnFunction(lCallIndex, "RecLineSpacing", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "RecLineSpacing", value);
m_objInnerService.RecLineSpacing = value;
m_objHelper.ReturnFunction(lCallIndex, "RecLineSpacing", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int RecLineWidth
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecLineWidth");
int ret = m_objInnerService.RecLineWidth;
m_objHelper.ReturnFunction(lCallIndex, "RecLineWidth", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool RecLetterQuality
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecLetterQuality");
bool ret = m_objInnerService.RecLetterQuality;
m_objHelper.ReturnFunction(lCallIndex, "RecLetterQuality", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "RecLetterQuality", value);
m_objInnerService.RecLetterQuality = value;
m_objHelper.ReturnFunction(lCallIndex, "RecLetterQuality", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool RecEmpty
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecEmpty");
bool ret = m_objInnerService.RecEmpty;
m_objHelper.ReturnFunction(lCallIndex, "RecEmpty", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool RecNearEnd
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecNearEnd");
bool ret = m_objInnerService.RecNearEnd;
m_objHelper.ReturnFunction(lCallIndex, "RecNearEnd", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int RecSidewaysMaxLines
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecSidewaysMaxLines");
int ret = m_objInnerService.RecSidewaysMaxLines;
m_objHelper.ReturnFunction(lCallIndex, "RecSidewaysMaxLines", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int RecSidewaysMaxChars
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecSidewaysMaxChars");
int ret = m_objInnerService.RecSidewaysMaxChars;
m_objHelper.ReturnFunction(lCallIndex, "RecSidewaysMaxChars", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int RecLinesToPaperCut
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecLinesToPaperCut");
// This count comes from the inner service and is not derived by the wrapper.
int ret = m_objInnerService.RecLinesToPaperCut;
m_objHelper.ReturnFunction(lCallIndex, "RecLinesToPaperCut", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.Rotation[] RecBarCodeRotationList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecBarCodeRotationList");
// The rotation array is logged and returned as the same instance received from the inner service.
Microsoft.PointOfService.Rotation[] ret = m_objInnerService.RecBarCodeRotationList;
m_objHelper.ReturnFunction(lCallIndex, "RecBarCodeRotationList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.Rotation[] RecBitmapRotationList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecBitmapRotationList");
Microsoft.PointOfService.Rotation[] ret = m_objInnerService.RecBitmapRotationList;
m_objHelper.ReturnFunction(lCallIndex, "RecBitmapRotationList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterCartridgeStates RecCartridgeState
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecCartridgeState");
Microsoft.PointOfService.PrinterCartridgeStates ret = m_objInnerService.RecCartridgeState;
m_objHelper.ReturnFunction(lCallIndex, "RecCartridgeState", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterColors RecCurrentCartridge
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "RecCurrentCartridge");
Microsoft.PointOfService.PrinterColors ret = m_objInnerService.RecCurrentCartridge;
m_objHelper.ReturnFunction(lCallIndex, "RecCurrentCartridge", true, ret);
return ret;
}
catch(Exception e)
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
// The value is logged as the enum itself and then assigned.
m_objHelper.CallSetProperty(lCallIndex, "RecCurrentCartridge", value);
m_objInnerService.RecCurrentCartridge = value;
m_objHelper.ReturnFunction(lCallIndex, "RecCurrentCartridge", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpLineChars
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpLineChars");
int ret = m_objInnerService.SlpLineChars;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineChars", true, ret);
return ret;
}
catch(Exception e)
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
// The value is passed through with no check against SlpLineCharsList.
m_objHelper.CallSetProperty(lCallIndex, "SlpLineChars", value);
m_objInnerService.SlpLineChars = value;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineChars", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int[] SlpLineCharsList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpLineCharsList");
int[] ret = m_objInnerService.SlpLineCharsList;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineCharsList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpLineHeight
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpLineHeight");
int ret = m_objInnerService.SlpLineHeight;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineHeight", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "SlpLineHeight", value);
m_objInnerService.SlpLineHeight = value;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineHeight", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpLineSpacing
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpLineSpacing");
int ret = m_objInnerService.SlpLineSpacing;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineSpacing", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "SlpLineSpacing", value);
m_objInnerService.SlpLineSpacing = value;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineSpacing", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpLineWidth
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpLineWidth");
int ret = m_objInnerService.SlpLineWidth;
m_objHelper.ReturnFunction(lCallIndex, "SlpLineWidth", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool SlpLetterQuality
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpLetterQuality");
bool ret = m_objInnerService.SlpLetterQuality;
m_objHelper.ReturnFunction(lCallIndex, "SlpLetterQuality", true, ret);
return ret;
}
catch(Exception e)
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
m_objHelper.CallSetProperty(lCallIndex, "SlpLetterQuality", value);
m_objInnerService.SlpLetterQuality = value;
m_objHelper.ReturnFunction(lCallIndex, "SlpLetterQuality", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool SlpEmpty
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpEmpty");
bool ret = m_objInnerService.SlpEmpty;
m_objHelper.ReturnFunction(lCallIndex, "SlpEmpty", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override bool SlpNearEnd
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpNearEnd");
bool ret = m_objInnerService.SlpNearEnd;
m_objHelper.ReturnFunction(lCallIndex, "SlpNearEnd", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpSidewaysMaxLines
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpSidewaysMaxLines");
int ret = m_objInnerService.SlpSidewaysMaxLines;
m_objHelper.ReturnFunction(lCallIndex, "SlpSidewaysMaxLines", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpSidewaysMaxChars
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpSidewaysMaxChars");
int ret = m_objInnerService.SlpSidewaysMaxChars;
m_objHelper.ReturnFunction(lCallIndex, "SlpSidewaysMaxChars", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpMaxLines
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpMaxLines");
// This read-only value comes straight from the inner service on each read.
int ret = m_objInnerService.SlpMaxLines;
m_objHelper.ReturnFunction(lCallIndex, "SlpMaxLines", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int SlpLinesNearEndToEnd
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpLinesNearEndToEnd");
int ret = m_objInnerService.SlpLinesNearEndToEnd;
m_objHelper.ReturnFunction(lCallIndex, "SlpLinesNearEndToEnd", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.Rotation[] SlpBarCodeRotationList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpBarCodeRotationList");
Microsoft.PointOfService.Rotation[] ret = m_objInnerService.SlpBarCodeRotationList;
m_objHelper.ReturnFunction(lCallIndex, "SlpBarCodeRotationList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.Rotation[] SlpBitmapRotationList
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpBitmapRotationList");
Microsoft.PointOfService.Rotation[] ret = m_objInnerService.SlpBitmapRotationList;
m_objHelper.ReturnFunction(lCallIndex, "SlpBitmapRotationList", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterSide SlpPrintSide
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpPrintSide");
// ChangePrintSide changes the side inside the inner service. Reading this afterwards reflects what
// that service reports.
Microsoft.PointOfService.PrinterSide ret = m_objInnerService.SlpPrintSide;
m_objHelper.ReturnFunction(lCallIndex, "SlpPrintSide", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterCartridgeStates SlpCartridgeState
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpCartridgeState");
Microsoft.PointOfService.PrinterCartridgeStates ret = m_objInnerService.SlpCartridgeState;
m_objHelper.ReturnFunction(lCallIndex, "SlpCartridgeState", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PrinterColors SlpCurrentCartridge
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "SlpCurrentCartridge");
Microsoft.PointOfService.PrinterColors ret = m_objInnerService.SlpCurrentCartridge;
m_objHelper.ReturnFunction(lCallIndex, "SlpCurrentCartridge", true, ret);
return ret;
}
catch(Exception e)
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
// The value is logged as the enum itself and then assigned, with any rejection recorded through
// ThrowException.
m_objHelper.CallSetProperty(lCallIndex, "SlpCurrentCartridge", value);
m_objInnerService.SlpCurrentCartridge = value;
m_objHelper.ReturnFunction(lCallIndex, "SlpCurrentCartridge", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override int OutputId
{
get
{
long lCallIndex = GetCallIndex();
try
{
// The id is read as its own call. The wrapper does not pair it with OutputCompleteEvent, whose
// relay forwards the inner event arguments as received.
m_objHelper.CallGetProperty(lCallIndex, "OutputId");
int ret = m_objInnerService.OutputId;
m_objHelper.ReturnFunction(lCallIndex, "OutputId", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
}
}
