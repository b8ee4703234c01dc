/*
 * Forwards the PosPrinter properties, methods and events declared here to the wrapped service in
 * m_objInnerService, and writes each crossing to the trace through m_objHelper. Each member takes
 * a call index from GetCallIndex, logs the call and its arguments, invokes the inner service, and
 * logs the return. On an exception it logs the failure and rethrows the same object. Open reads
 * the trace settings from configuration and starts the trace before the inner Open runs, and Close
 * ends it after the inner Close returns. Events are relayed: the first subscriber hooks a private
 * handler onto the inner service, and that handler logs each event and forwards it to this
 * wrapper's own subscribers.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;
namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.pntr
{
public abstract partial class CommonPosPrinterTraceService:Microsoft.PointOfService.PosPrinter
{
/// <summary>
/// This is a read-only pass-through. The call index is taken before the try, so the call record,
/// the return record and any exception record for this one read all carry the same number.
/// </summary>
public override Microsoft.PointOfService.PowerReporting CapPowerReporting
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "CapPowerReporting");
Microsoft.PointOfService.PowerReporting ret = m_objInnerService.CapPowerReporting;
// The true flag says that a result goes with the record. Here the enum value reaches the helper
// unconverted, whereas PageModeHorizontalPosition logs its value as a string.
m_objHelper.ReturnFunction(lCallIndex, "CapPowerReporting", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
// ThrowException only records the failure. The same exception object is then rethrown, so a
// PosControlException from the inner service reaches the caller with its error code.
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
bool ret = m_objInnerService.CapStatisticsReporting;
m_objHelper.ReturnFunction(lCallIndex, "CapStatisticsReporting", true, ret);
return ret;
}
catch(Exception e)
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
bool ret = m_objInnerService.CapUpdateStatistics;
m_objHelper.ReturnFunction(lCallIndex, "CapUpdateStatistics", true, ret);
return ret;
}
catch(Exception e)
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
string ret = m_objInnerService.CheckHealthText;
m_objHelper.ReturnFunction(lCallIndex, "CheckHealthText", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
/// <summary>
/// The wrapper keeps no claim state of its own. Claimed is whatever the inner service reports at
/// the moment of this read.
/// </summary>
public override bool Claimed
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "Claimed");
bool ret = m_objInnerService.Claimed;
m_objHelper.ReturnFunction(lCallIndex, "Claimed", true, ret);
return ret;
}
catch(Exception e)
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
string ret = m_objInnerService.DeviceDescription;
m_objHelper.ReturnFunction(lCallIndex, "DeviceDescription", true, ret);
return ret;
}
catch(Exception e)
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
bool ret = m_objInnerService.DeviceEnabled;
m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", true, ret);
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
// The requested value is logged before it is applied. An enable that the inner service rejects
// therefore shows as a set record followed by an exception record, with no return record.
m_objHelper.CallSetProperty(lCallIndex, "DeviceEnabled", value);
m_objInnerService.DeviceEnabled = value;
// Passing false with null marks a call that has no result to record, as the setters do.
m_objHelper.ReturnFunction(lCallIndex, "DeviceEnabled", false, null);
}
catch(Exception e)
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
string ret = m_objInnerService.DeviceName;
m_objHelper.ReturnFunction(lCallIndex, "DeviceName", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
/// <summary>
/// This property is only forwarded. The event relays further down have no freeze logic of their
/// own, so any holding back of events happens inside the inner service.
/// </summary>
public override bool FreezeEvents
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "FreezeEvents");
bool ret = m_objInnerService.FreezeEvents;
m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", true, ret);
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
m_objHelper.CallSetProperty(lCallIndex, "FreezeEvents", value);
m_objInnerService.FreezeEvents = value;
m_objHelper.ReturnFunction(lCallIndex, "FreezeEvents", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PowerNotification PowerNotify
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PowerNotify");
Microsoft.PointOfService.PowerNotification ret = m_objInnerService.PowerNotify;
m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", true, ret);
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
// This uses the same log-then-apply order as DeviceEnabled. The value goes to the inner service
// unchecked, so whether it is allowed in the current state is decided there.
m_objHelper.CallSetProperty(lCallIndex, "PowerNotify", value);
m_objInnerService.PowerNotify = value;
m_objHelper.ReturnFunction(lCallIndex, "PowerNotify", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.PowerState PowerState
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "PowerState");
Microsoft.PointOfService.PowerState ret = m_objInnerService.PowerState;
m_objHelper.ReturnFunction(lCallIndex, "PowerState", true, ret);
return ret;
}
catch(Exception e)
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
string ret = m_objInnerService.ServiceObjectDescription;
m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectDescription", true, ret);
return ret;
}
catch(Exception e)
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
// The version reported is the inner service's, not one belonging to the wrapper.
Version ret = m_objInnerService.ServiceObjectVersion;
m_objHelper.ReturnFunction(lCallIndex, "ServiceObjectVersion", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
public override Microsoft.PointOfService.ControlState State
{
get
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallGetProperty(lCallIndex, "State");
Microsoft.PointOfService.ControlState ret = m_objInnerService.State;
m_objHelper.ReturnFunction(lCallIndex, "State", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
//----- Method Start -----
public override void ValidateData(Microsoft.PointOfService.PrinterStation station, string data)
{
long lCallIndex = GetCallIndex();
try
{
// Methods log through CallMethod with their arguments in declared order. For ValidateData,
// accepted data leaves a return record and rejected data leaves an exception record.
m_objHelper.CallMethod(lCallIndex, "ValidateData", station, data);
m_objInnerService.ValidateData(station, data);
m_objHelper.ReturnFunction(lCallIndex, "ValidateData", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void TransactionPrint(Microsoft.PointOfService.PrinterStation station, Microsoft.PointOfService.PrinterTransactionControl control)
{
long lCallIndex = GetCallIndex();
try
{
// The station and control values are logged as given. Any pairing of transaction start and end
// across calls is left to the inner service.
m_objHelper.CallMethod(lCallIndex, "TransactionPrint", station, control);
m_objInnerService.TransactionPrint(station, control);
m_objHelper.ReturnFunction(lCallIndex, "TransactionPrint", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void SetLogo(Microsoft.PointOfService.PrinterLogoLocation location, string data)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "SetLogo", location, data);
m_objInnerService.SetLogo(location, data);
m_objHelper.ReturnFunction(lCallIndex, "SetLogo", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void SetBitmap(int bitmapNumber, Microsoft.PointOfService.PrinterStation station, string fileName, int width, int alignment)
{
long lCallIndex = GetCallIndex();
try
{
// All five arguments are logged in signature order, so the trace shows bitmapNumber first and
// alignment last.
m_objHelper.CallMethod(lCallIndex, "SetBitmap", bitmapNumber, station, fileName, width, alignment);
m_objInnerService.SetBitmap(bitmapNumber, station, fileName, width, alignment);
m_objHelper.ReturnFunction(lCallIndex, "SetBitmap", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void RotatePrint(Microsoft.PointOfService.PrinterStation station, Microsoft.PointOfService.PrintRotation rotation)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "RotatePrint", station, rotation);
m_objInnerService.RotatePrint(station, rotation);
m_objHelper.ReturnFunction(lCallIndex, "RotatePrint", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void PrintTwoNormal(Microsoft.PointOfService.PrinterStation stations, string data1, string data2)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "PrintTwoNormal", stations, data1, data2);
m_objInnerService.PrintTwoNormal(stations, data1, data2);
m_objHelper.ReturnFunction(lCallIndex, "PrintTwoNormal", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void PrintNormal(Microsoft.PointOfService.PrinterStation station, string data)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "PrintNormal", station, data);
m_objInnerService.PrintNormal(station, data);
m_objHelper.ReturnFunction(lCallIndex, "PrintNormal", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void PrintImmediate(Microsoft.PointOfService.PrinterStation station, string data)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "PrintImmediate", station, data);
m_objInnerService.PrintImmediate(station, data);
m_objHelper.ReturnFunction(lCallIndex, "PrintImmediate", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void PrintMemoryBitmap(Microsoft.PointOfService.PrinterStation station, System.Drawing.Bitmap objData, int width, int alignment)
{
long lCallIndex = GetCallIndex();
try
{
// The Bitmap object itself goes to the helper and then to the inner service. No copy is made here.
m_objHelper.CallMethod(lCallIndex, "PrintMemoryBitmap", station, objData, width, alignment);
m_objInnerService.PrintMemoryBitmap(station, objData, width, alignment);
m_objHelper.ReturnFunction(lCallIndex, "PrintMemoryBitmap", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void PrintBitmap(Microsoft.PointOfService.PrinterStation station, string fileName, int width, int alignment)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "PrintBitmap", station, fileName, width, alignment);
m_objInnerService.PrintBitmap(station, fileName, width, alignment);
m_objHelper.ReturnFunction(lCallIndex, "PrintBitmap", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void PrintBarCode(Microsoft.PointOfService.PrinterStation station, string data, Microsoft.PointOfService.BarCodeSymbology symbology, int height, int width, int alignment, Microsoft.PointOfService.BarCodeTextPosition textPosition)
{
long lCallIndex = GetCallIndex();
try
{
// All seven barcode arguments are logged, from station through textPosition, before the inner
// service validates any of them.
m_objHelper.CallMethod(lCallIndex, "PrintBarCode", station, data, symbology, height, width, alignment, textPosition);
m_objInnerService.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
m_objHelper.ReturnFunction(lCallIndex, "PrintBarCode", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void MarkFeed(Microsoft.PointOfService.PrinterMarkFeeds type)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "MarkFeed", type);
m_objInnerService.MarkFeed(type);
m_objHelper.ReturnFunction(lCallIndex, "MarkFeed", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void EndRemoval()
{
long lCallIndex = GetCallIndex();
try
{
// Methods without parameters pass null in place of an argument list.
m_objHelper.CallMethod(lCallIndex, "EndRemoval", null);
m_objInnerService.EndRemoval();
m_objHelper.ReturnFunction(lCallIndex, "EndRemoval", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void EndInsertion()
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "EndInsertion", null);
m_objInnerService.EndInsertion();
m_objHelper.ReturnFunction(lCallIndex, "EndInsertion", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void CutPaper(int percentage)
{
long lCallIndex = GetCallIndex();
try
{
// The percentage goes to the log and to the inner service unchanged. No range check is made here.
m_objHelper.CallMethod(lCallIndex, "CutPaper", percentage);
m_objInnerService.CutPaper(percentage);
m_objHelper.ReturnFunction(lCallIndex, "CutPaper", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void ChangePrintSide(Microsoft.PointOfService.PrinterSide side)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "ChangePrintSide", side);
m_objInnerService.ChangePrintSide(side);
m_objHelper.ReturnFunction(lCallIndex, "ChangePrintSide", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void BeginRemoval(int timeout)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "BeginRemoval", timeout);
m_objInnerService.BeginRemoval(timeout);
m_objHelper.ReturnFunction(lCallIndex, "BeginRemoval", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void BeginInsertion(int timeout)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "BeginInsertion", timeout);
m_objInnerService.BeginInsertion(timeout);
m_objHelper.ReturnFunction(lCallIndex, "BeginInsertion", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void ClearOutput()
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "ClearOutput", null);
m_objInnerService.ClearOutput();
m_objHelper.ReturnFunction(lCallIndex, "ClearOutput", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void UpdateStatistics(Microsoft.PointOfService.StatisticCategories statistics, object value)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", statistics, value);
m_objInnerService.UpdateStatistics(statistics, value);
m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void UpdateStatistics(Microsoft.PointOfService.Statistic[] statistics)
{
long lCallIndex = GetCallIndex();
try
{
// The array is wrapped in a one-element object array so that it reaches CallMethod as a single
// argument. A reference-type array passed alone to a params object[] parameter would be spread
// into its elements.
m_objHelper.CallMethod(lCallIndex, "UpdateStatistics", new object[] { statistics });
m_objInnerService.UpdateStatistics(statistics);
m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistics", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void UpdateStatistic(string name, object value)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "UpdateStatistic", name, value);
m_objInnerService.UpdateStatistic(name, value);
m_objHelper.ReturnFunction(lCallIndex, "UpdateStatistic", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override string RetrieveStatistic(string statistic)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "RetrieveStatistic", statistic);
// The inner service's string is returned unchanged after being logged with the true flag.
string ret = m_objInnerService.RetrieveStatistic(statistic);
m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistic", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override string RetrieveStatistics(string[] statistics)
{
long lCallIndex = GetCallIndex();
try
{
// The string array is wrapped for the same reason as in UpdateStatistics, so the whole name list
// is logged as one argument.
m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", new object[] { statistics });
string ret = m_objInnerService.RetrieveStatistics(statistics);
m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override string RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statistics)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", statistics);
string ret = m_objInnerService.RetrieveStatistics(statistics);
m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override string RetrieveStatistics()
{
long lCallIndex = GetCallIndex();
try
{
// The overloads of RetrieveStatistics log under the same name and differ only in the arguments
// recorded: none here.
m_objHelper.CallMethod(lCallIndex, "RetrieveStatistics", null);
string ret = m_objInnerService.RetrieveStatistics();
m_objHelper.ReturnFunction(lCallIndex, "RetrieveStatistics", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void ResetStatistic(string statistic)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "ResetStatistic", statistic);
m_objInnerService.ResetStatistic(statistic);
m_objHelper.ReturnFunction(lCallIndex, "ResetStatistic", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void ResetStatistics(string[] statistics)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "ResetStatistics", new object[] { statistics });
m_objInnerService.ResetStatistics(statistics);
m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void ResetStatistics(Microsoft.PointOfService.StatisticCategories statistics)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "ResetStatistics", statistics);
m_objInnerService.ResetStatistics(statistics);
m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void ResetStatistics()
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "ResetStatistics", null);
m_objInnerService.ResetStatistics();
m_objHelper.ReturnFunction(lCallIndex, "ResetStatistics", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void Release()
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "Release", null);
m_objInnerService.Release();
m_objHelper.ReturnFunction(lCallIndex, "Release", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override Microsoft.PointOfService.DirectIOData DirectIO(int command, int data, object obj)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "DirectIO", command, data, obj);
// The DirectIOData returned by the inner service is logged and then handed back as the same
// object.
Microsoft.PointOfService.DirectIOData ret = m_objInnerService.DirectIO(command, data, obj);
m_objHelper.ReturnFunction(lCallIndex, "DirectIO", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void Open()
{
// Tracing is controlled by three configuration entries. Unless all three are present, tracing
// stays off, the size stays 0 and the path may be null.
string strFilePath = base.GetConfigurationProperty("mivolix.trace.file");
string strMaxKbSize = base.GetConfigurationProperty("mivolix.trace.max.size");
string strTracing = base.GetConfigurationProperty("mivolix.tracing");
int lMaxSize = 0;
bool bEnabled = false;
if((null != strFilePath) &&
(null != strMaxKbSize) &&
(null != strTracing))
{
try
{
// The size entry is in kilobytes, so "512" becomes 524288. If int.Parse throws, the size stays 0.
// If only bool.Parse throws, for example on "yes", the size keeps its parsed value but tracing
// stays off.
lMaxSize = int.Parse(strMaxKbSize) * 1024;
bEnabled = bool.Parse(strTracing);
}
catch
{
bEnabled = false;
}
}
string strLogicalName = null;
strLogicalName = base.GetConfigurationProperty("LogicalName");
// Device identity is registered before StartTrace. It uses the category set by the constructor,
// m_strDeviceName, and the name read from the LogicalName entry.
m_objHelper.InitializeDeviceInformation(m_strDeviceCategory, m_strDeviceName, strLogicalName);
// StartTrace runs whether or not tracing was enabled. It receives the flag, path and byte size
// worked out above.
m_objHelper.StartTrace(bEnabled, strFilePath, lMaxSize);
// The index is taken only after the trace is started. GetCallIndex asks the helper whether trace
// mode is on, so Open is numbered under the settings just applied.
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "Open", null);
m_objInnerService.Open();
m_objHelper.ReturnFunction(lCallIndex, "Open", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
// A failed inner Open ends the trace before the exception is rethrown. A later Open starts the
// trace again through StartTrace.
m_objHelper.EndTrace();
throw e;
}
}
public override void Close()
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "Close", null);
m_objInnerService.Close();
m_objHelper.ReturnFunction(lCallIndex, "Close", false, null);
// The trace ends only after the inner Close has returned and its return has been logged. If the
// inner Close throws, EndTrace is not reached and the exception is written to the still-running
// trace.
m_objHelper.EndTrace();
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override void Claim(int timeout)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "Claim", timeout);
m_objInnerService.Claim(timeout);
m_objHelper.ReturnFunction(lCallIndex, "Claim", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
public override string CheckHealth(Microsoft.PointOfService.HealthCheckLevel level)
{
long lCallIndex = GetCallIndex();
try
{
m_objHelper.CallMethod(lCallIndex, "CheckHealth", level);
string ret = m_objInnerService.CheckHealth(level);
m_objHelper.ReturnFunction(lCallIndex, "CheckHealth", true, ret);
return ret;
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
/// <summary>
/// This holds the application's handlers. The public event's add and remove accessors manage this
/// delegate in place of a compiler-generated field.
/// </summary>
private event OutputCompleteEventHandler TraceOutputCompleteEvent;
public override event OutputCompleteEventHandler OutputCompleteEvent
{
add
{
// The first subscriber hooks the relay onto the inner service. Adding three handlers therefore
// hooks the relay once, not three times.
if(null == TraceOutputCompleteEvent)
{
m_objInnerService.OutputCompleteEvent += new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
}
TraceOutputCompleteEvent += value;
}
remove
{
TraceOutputCompleteEvent -= value;
// Once the last handler is removed, the relay is unhooked. A new delegate over the same method and
// target compares equal, so -= removes the one added earlier.
if(null == TraceOutputCompleteEvent)
{
m_objInnerService.OutputCompleteEvent -= new OutputCompleteEventHandler(m_objInnerService_OutputCompleteEvent);
}
}
}
private void m_objInnerService_OutputCompleteEvent(object sender, OutputCompleteEventArgs e)
{
long lCallIndex = GetCallIndex();
try
{
// FireEvent and EndEvent bracket the application's handlers, so the trace shows the event arriving
// and finishing around them. The sender is forwarded as received from the inner service, not
// replaced with this wrapper.
m_objHelper.FireEvent(lCallIndex, "OutputCompleteEvent", e);
// The handler call is skipped when no handler is attached, but both trace records are still
// written.
if(null != TraceOutputCompleteEvent)
{
TraceOutputCompleteEvent(sender, e);
}
m_objHelper.EndEvent(lCallIndex, "OutputCompleteEvent", e);
}
catch(Exception exc)
{
// An exception thrown by an application handler is logged under the event's index. It is then
// rethrown toward the inner service that raised the event.
m_objHelper.ThrowException(lCallIndex, exc);
throw exc;
}
}
private event Microsoft.PointOfService.DeviceErrorEventHandler TraceErrorEvent;
public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
{
add
{
if(null == TraceErrorEvent)
{
m_objInnerService.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
}
TraceErrorEvent += value;
}
remove
{
TraceErrorEvent -= value;
if(null == TraceErrorEvent)
{
m_objInnerService.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(m_objInnerService_ErrorEvent);
}
}
}
private void m_objInnerService_ErrorEvent(object sender, Microsoft.PointOfService.DeviceErrorEventArgs e)
{
long lCallIndex = GetCallIndex();
try
{
// The same DeviceErrorEventArgs object reaches the handlers and then EndEvent. An ErrorResponse
// set by a handler is therefore seen by both the trace and the inner service.
m_objHelper.FireEvent(lCallIndex, "ErrorEvent", e);
if(null != TraceErrorEvent)
{
TraceErrorEvent(sender, e);
}
m_objHelper.EndEvent(lCallIndex, "ErrorEvent", e);
}
catch(Exception exc)
{
m_objHelper.ThrowException(lCallIndex, exc);
throw exc;
}
}
private event DirectIOEventHandler TraceDirectIOEvent;
public override event DirectIOEventHandler DirectIOEvent
{
add
{
if(null == TraceDirectIOEvent)
{
m_objInnerService.DirectIOEvent += new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
}
TraceDirectIOEvent += value;
}
remove
{
TraceDirectIOEvent -= value;
if(null == TraceDirectIOEvent)
{
m_objInnerService.DirectIOEvent -= new DirectIOEventHandler(m_objInnerService_DirectIOEvent);
}
}
}
private void m_objInnerService_DirectIOEvent(object sender, DirectIOEventArgs e)
{
long lCallIndex = GetCallIndex();
try
{
// The same DirectIOEventArgs instance goes to the handlers and then to EndEvent, so the end record
// is written after the handlers have seen it.
m_objHelper.FireEvent(lCallIndex, "DirectIOEvent", e);
if(null != TraceDirectIOEvent)
{
TraceDirectIOEvent(sender, e);
}
m_objHelper.EndEvent(lCallIndex, "DirectIOEvent", e);
}
catch(Exception exc)
{
m_objHelper.ThrowException(lCallIndex, exc);
throw exc;
}
}
private event StatusUpdateEventHandler TraceStatusUpdateEvent;
public override event StatusUpdateEventHandler StatusUpdateEvent
{
add
{
if(null == TraceStatusUpdateEvent)
{
m_objInnerService.StatusUpdateEvent += new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
}
TraceStatusUpdateEvent += value;
}
remove
{
TraceStatusUpdateEvent -= value;
if(null == TraceStatusUpdateEvent)
{
m_objInnerService.StatusUpdateEvent -= new StatusUpdateEventHandler(m_objInnerService_StatusUpdateEvent);
}
}
}
private void m_objInnerService_StatusUpdateEvent(object sender, Microsoft.PointOfService.StatusUpdateEventArgs e)
{
long lCallIndex = GetCallIndex();
try
{
// Status values are forwarded untouched. The wrapper does not filter or merge updates, so each
// inner raise produces its own pair of trace records.
m_objHelper.FireEvent(lCallIndex, "StatusUpdateEvent", e);
if(null != TraceStatusUpdateEvent)
{
TraceStatusUpdateEvent(sender, e);
}
m_objHelper.EndEvent(lCallIndex, "StatusUpdateEvent", e);
}
catch(Exception exc)
{
m_objHelper.ThrowException(lCallIndex, exc);
throw exc;
}
}
public override void DrawRuledLine(Microsoft.PointOfService.PrinterStation station, string positionList, Microsoft.PointOfService.LineDirection direction, int lineWidth, Microsoft.PointOfService.LineStyle style, int lineColor)
{
long lCallIndex = GetCallIndex();
try
{
// All six arguments are logged in signature order, including the positionList string exactly as
// the caller gave it.
m_objHelper.CallMethod(lCallIndex, "DrawRuledLine", station, positionList, direction, lineWidth, style, lineColor);
m_objInnerService.DrawRuledLine(station, positionList, direction, lineWidth, style, lineColor);
m_objHelper.ReturnFunction(lCallIndex, "DrawRuledLine", false, null);
}
catch(Exception e)
{
m_objHelper.ThrowException(lCallIndex, e);
throw e;
}
}
}
}
