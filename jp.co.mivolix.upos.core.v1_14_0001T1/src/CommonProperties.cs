/*
 * Holds the common device state of a service object behind plain virtual getters and setters:
 * claim, enable, freeze, state, power and capability flags, data count, output ID and check-health
 * text. Reset restores that state to fixed defaults. A separate static path reads the supported
 * specification version: GetUposVersion asks GetVersionInfo for the path of a properties file
 * built from a registry value, then Load scans that file for the Upos.Spec_c key. The static
 * fields ver and param keep the last path and value read and are shared by all instances.
 */
using System;
using Microsoft.Win32;
using System.IO;
namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
public class CommonProperties{
private static string ver = "";
private static string param = "";
private bool m_bClaimed;
private bool m_bDeviceEnabled;
private bool m_bFreezeEvents;
private String m_strCheckHealthText = "";
private int m_iState = OPOSConst.OPOS_S_IDLE;
private int m_iCapPowerReporting;
private int m_iPowerNotify;
private int m_iPowerState = OPOSConst.OPOS_PS_ONLINE;
private bool m_bAutoDisable;
private int m_iDataCount;
private bool m_bDataEventEnabled = true;
private int m_iOutputID;
private bool m_bCapStatisticsReporting;
private bool m_bCapUpdateStatistics;
private bool m_bCapUpdateFirmware;
private bool m_bCapCompareFirmwareVersion;
/// <summary>
/// Empty, so a new instance starts from the field initializers, not from Reset.
/// </summary>
public CommonProperties()
{
}

/// <summary>
/// Sets every instance field to its fixed default; the static ver and param are left untouched.
/// </summary>
public virtual void Reset()
{
m_strCheckHealthText = "";
m_bClaimed = false;
m_bDeviceEnabled = false;
m_bFreezeEvents = false;
m_iState = OPOSConst.OPOS_S_IDLE;
m_iCapPowerReporting = OPOSConst.OPOS_PR_NONE;
m_iPowerNotify = OPOSConst.OPOS_PN_DISABLED;
m_iPowerState = OPOSConst.OPOS_PS_ONLINE;
m_bAutoDisable = false;
m_iDataCount = 0;
m_bDataEventEnabled = true;
m_iOutputID = 0;
m_bCapStatisticsReporting = false;
m_bCapUpdateStatistics = false;
m_bCapUpdateFirmware = false;
m_bCapCompareFirmwareVersion = false;
}

public static String GetUposVersion()
{
    // Exceptions from opening the file in Load are not caught here and reach the caller.
    ver = GetVersionInfo();
    param = Load(ver);
    return param;
}

public virtual String GetCheckHealthText()
{
return m_strCheckHealthText;
}

public virtual void SetCheckHealthText(String strCheckHealthText)
{
m_strCheckHealthText = strCheckHealthText;
}

public virtual bool GetClaimed()
{
return m_bClaimed;
}
public virtual void SetClaimed(bool bClaimed)
{
m_bClaimed = bClaimed;
}

public virtual bool GetDeviceEnabled()
{
return m_bDeviceEnabled;
}
public virtual void SetDeviceEnabled(bool bDeviceEnabled)
{
m_bDeviceEnabled = bDeviceEnabled;
}

public virtual bool GetFreezeEvents()
{
return m_bFreezeEvents;
}
public virtual void SetFreezeEvents(bool bFreezeEvents)
{
m_bFreezeEvents = bFreezeEvents;
}

public virtual int GetState()
{
return m_iState;
}
public virtual void SetState(int iState)
{
m_iState = iState;
}

public virtual int GetCapPowerReporting()
{
return m_iCapPowerReporting;
}
public virtual void SetCapPowerReporting(int iCapPowerReporting)
{
m_iCapPowerReporting = iCapPowerReporting;
}

public virtual int GetPowerNotify()
{
return m_iPowerNotify;
}
public virtual void SetPowerNotify(int iPowerNotify)
{
m_iPowerNotify = iPowerNotify;
}

public virtual int GetPowerState()
{
return m_iPowerState;
}
public virtual void SetPowerState(int iPowerState)
{
m_iPowerState = iPowerState;
}

public virtual bool GetAutoDisable()
{
return m_bAutoDisable;
}
public virtual void SetAutoDisable(bool bAutoDisable)
{
m_bAutoDisable = bAutoDisable;
}


public virtual int GetDataCount()
{
return m_iDataCount;
}
public virtual void SetDataCount(int iDataCount)
{
m_iDataCount = iDataCount;
}

public virtual bool GetDataEventEnabled()
{
return m_bDataEventEnabled;
}
public virtual void SetDataEventEnabled(bool bDataEventEnabled)
{
m_bDataEventEnabled = bDataEventEnabled;
}


public virtual int GetOutputID()
{
return m_iOutputID;
}
public virtual void SetOutputID(int iOutputID)
{
m_iOutputID = iOutputID;
}


public virtual bool GetCapStatisticsReporting()
{
return m_bCapStatisticsReporting;
}
public virtual void SetCapStatisticsReporting(bool bCapStatisticsReporting)
{
m_bCapStatisticsReporting = bCapStatisticsReporting;
}

public virtual bool GetCapUpdateStatistics()
{
return m_bCapUpdateStatistics;
}
public virtual void SetCapUpdateStatistics(bool bCapUpdateStatistics)
{
m_bCapUpdateStatistics = bCapUpdateStatistics;
}

public virtual bool GetCapUpdateFirmware()
{
return m_bCapUpdateFirmware;
}

public virtual void SetCapUpdateFirmware(bool value)
{
m_bCapUpdateFirmware = value;
}

public virtual bool GetCapCompareFirmwareVersion()
{
return m_bCapCompareFirmwareVersion;
}

public virtual void SetCapCompareFirmwareVersion(bool value)
{
m_bCapCompareFirmwareVersion = value;
}

public static string GetVersionInfo()
{
RegistryKey rkey = null;
string sKey = "";
try
{
String subKey = "\\ControlAssemblies";
// The 64-bit branch reads the 32-bit registry view under Wow6432Node.
if (opos.process.ProcessBitness.Is64BitOperatingSystem())
{
    // Windows 64bit
    rkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET" + subKey, false);
}
else
{
    // Windows 32bit
    rkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET" + subKey, false);
}
// A missing value yields "". A missing key leaves rkey null, so GetValue throws into the empty
// catch and sKey stays "".
sKey = (string)rkey.GetValue("EPSONSOs", "");
// Drops a trailing trace folder, so "C:\A\trace\" or "C:\A\trace" becomes "C:\A" before the file
// path is appended.
if (sKey.EndsWith("\\trace") || sKey.EndsWith("\\trace\\"))
{
    sKey = sKey.Substring(0, sKey.LastIndexOf("\\trace"));
}
sKey += "\\SetupPOS\\SetupPOS.properties";
// If the trimmed path has no file, falls back to the unmodified registry value with the same
// suffix appended.
if (System.IO.File.Exists(sKey) == false)
{
    sKey = (string)rkey.GetValue("EPSONSOs", "");
    sKey += "\\SetupPOS\\SetupPOS.properties";
}
}
catch(Exception)
{
}
return sKey;
}

internal static String Load(String strFilename)
{
System.IO.Stream objStream = null;
String strResult = "false";

try
{
    // Opened read-only; the finally closes the stream whether or not parsing throws.
    objStream = new System.IO.FileStream(strFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
    strResult = Load(objStream);
}
finally
{
    if (objStream != null) 
    {
        objStream.Close();
    }
}

return strResult;
}

internal static String Load(System.IO.Stream objStream)
{
System.IO.StreamReader reader = null;
string strResult = "";

try
{
    reader = new System.IO.StreamReader(objStream, System.Text.Encoding.UTF8);
    string strLine;
    while ((strLine = reader.ReadLine()) != null)
    {
        // The '#' test looks at the raw first character, so a comment line with leading spaces is
        // still parsed.
        if (strLine.Trim().Length == 0 || strLine[0] == '#')
        {
            continue;
        }
        // find the seperator char('=')
        int iOffset = strLine.IndexOf('=');
        // Only the first '=' splits the line, so "Upos.Spec_c = a=b" yields "a=b"; the key is
        // compared after trimming.
        if (iOffset != -1 && strLine.Substring(0, iOffset).Trim() == "Upos.Spec_c")
        {
            // Each later match overwrites the earlier one, so the last Upos.Spec_c line wins; with
            // no match the result is "".
            strResult = strLine.Substring(iOffset + 1).Trim();
        }
    }
}
    finally
    {
        if (reader != null)

        {
            // Closing the reader also closes the stream that was passed in.
            reader.Close();
        }
    }
    return strResult;
}
}
}
