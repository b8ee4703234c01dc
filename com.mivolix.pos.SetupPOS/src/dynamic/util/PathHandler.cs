/*
 * Chooses a hardware path for the device entry shared by the given params. The device type comes
 * from the entry's PhysicalDevice and ConnectionType for a fixed set of device names; otherwise it
 * is the looked-up value of the first property-name param. The path is the device type itself, or
 * the type followed by the first free number in parentheses when EntryManager already lists it.
 * The path is written to Device.HardwarePath unless a managed entry already has a path starting
 * with that type.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.util
{
    using System;
    using System.Collections;
    using com.mivolix.pos.SetupPOS.dynamic.data;
    using com.mivolix.pos.SetupPOS.util;

    public class PathHandler
	{
        public static void GenerateHardwarePath(Param[] aobjParam)
        {
            string strDeviceType = null;
            Entry objEntry = null;
            try
            {
                for (int iIndex = 0; iIndex < aobjParam.Length; iIndex++)
                {
                    // The entry is taken from the first param's UIParent and reused for all the
                    // others.
                    if (objEntry == null)
                    {
                        objEntry = aobjParam[iIndex].UIParent.Entry;
                    }

                    switch (aobjParam[iIndex].Type)
                    {
                        case Param.PARAM_TYPE_ID:
                            Log.Warn("Invalid parameter type.");
                            break;

                        case Param.PARAM_TYPE_CONST:
                            Log.Warn("Invalid parameter type.");
                            break;

                        case Param.PARAM_TYPE_XMLITEM:
                            // Only the first property-name param decides the type; later ones are
                            // skipped.
                            if (strDeviceType != null)
                            {
                                break;
                            }
                            // Some names match only when ConnectionType is "0", two different
                            // names map to the same type, and one name matches by prefix. Any
                            // other device falls back to this param's looked-up property value.
                            if (objEntry["PhysicalDevice"].Equals("DM-D30") && objEntry["ConnectionType"].Equals("0"))
                            {
                                strDeviceType = "DM-D30";
                            }else if (objEntry["PhysicalDevice"].Equals("DM-D70") && objEntry["ConnectionType"].Equals("0"))
                            {
                                strDeviceType = "DM-D70";
                            }else
                            if (objEntry["PhysicalDevice"].Equals("DM-D70SA") && objEntry["ConnectionType"].Equals("0"))
                            {
                                strDeviceType = "DM-D70";
                            }
                            else if (objEntry["PhysicalDevice"].StartsWith("TM-T60"))
                            {
                                strDeviceType = "TM-T60";
                            }
                            else if (objEntry["PhysicalDevice"].Equals("TM-J7200"))
                            {
                                strDeviceType = "TM-J7200";
                            }
                            else if (objEntry["PhysicalDevice"].Equals("TM-J7700"))
                            {
                                strDeviceType = "TM-J7700";
                            }
                            else
                            {
                                strDeviceType = aobjParam[iIndex].XMLItemValue;
                            }
                            break;

                        default:
                            Log.Warn("Invalid parameter type.");
                            break;
                    }
                }

                if (strDeviceType != null)
                {
                    string strPath = objEntry["Device.HardwarePath"];
                    // A managed entry whose current path already begins with the device type keeps
                    // its path unchanged.
                    if (objEntry.IsManaged && strPath != null)
                        if (strPath.StartsWith(strDeviceType))
                            return;

                    // Numbering starts at 2 because the bare type counts as the first. Example:
                    // for type T with T and T(2) already taken, the loop tries T(2), then T(3),
                    // which is free and gets written.
                    int iPathNumber = 2;
                    string strHardwarePath = strDeviceType;

                    ArrayList alHardwarePaths = EntryManager.Instance.GetHardwarePaths();
                    while (alHardwarePaths.Contains(strHardwarePath))
                    {
                        strHardwarePath = strDeviceType + "(" + (iPathNumber++) + ")";
                    }

                    objEntry["Device.HardwarePath"] = strHardwarePath;
				
                    return;
                }
            }
            catch (SetupPOSException poe)
            {
                // Only SetupPOSException is logged; other exceptions reach the caller. With no
                // params, or no property-name param, nothing is written.
                Log.Error(poe);
            }
        }

        public PathHandler()
		{
		}
    }
}
