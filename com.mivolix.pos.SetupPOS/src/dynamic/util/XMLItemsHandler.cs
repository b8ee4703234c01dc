/*
 * Operations on the entry behind a UIParent, each driven by an array of Param objects: setting
 * defaults, resetting or removing properties, copying values between properties, clearing defaults
 * and sorting a choice list. In several methods the first param's UIParent supplies the entry,
 * const params act as flags or literal values, and property-name params name the properties to act
 * on, so the order of params matters. The static m_IgnoreResetItems flag, set through
 * IgnoreResetItems, makes SetDefaultEntry, ResetItems and ResetItems_EP return at once while it is
 * true.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.util
{
	using System;
    using System.Collections;
    using System.Windows.Forms;
    using com.mivolix.pos.SetupPOS.dynamic;
	using com.mivolix.pos.SetupPOS.dynamic.data;
	using com.mivolix.pos.SetupPOS.dynamic.ui;
	using com.mivolix.pos.SetupPOS.util;

	public class XMLItemsHandler
	{
		/// <summary>
		/// Static, so a change made through one instance affects resets on every instance until it
		/// is switched back.
		/// </summary>
		internal static bool m_IgnoreResetItems = false;

        /// <summary>
        /// Collects const literals and looked-up property values in param order and passes them as
        /// one array to SetDefaults with false. Exceptions thrown while reading the params occur
        /// before the try block and reach the caller; only errors from SetDefaults are caught and
        /// logged.
        /// </summary>
        public void SetDefaultEntry(Param[] aobjParam)
        {
            if (m_IgnoreResetItems)
                return;

            Entry objEntry = null;
            ArrayList alXMLItems = new ArrayList();
            foreach (Param objParam in aobjParam)
            {
                // The entry comes from the first param only; later params are assumed to share it.
                if (objEntry == null)
                    objEntry = objParam.UIParent.Entry;

                switch (objParam.Type)
                {
                    case Param.PARAM_TYPE_ID:
                        Log.Warn("Invalid parameter type.");
                        break;
                    case Param.PARAM_TYPE_CONST:
                        alXMLItems.Add(objParam.Const);
                        break;
                    case Param.PARAM_TYPE_XMLITEM:
                        alXMLItems.Add(objParam.XMLItemValue);
                        break;

                    default:
                        Log.Warn("Invalid parameter type.");
                        break;
                }
            }

            try
            {
                if (objEntry != null)
                {
                    objEntry.SetDefaults((string[])alXMLItems.ToArray(typeof(System.String)), false);
                }
            }
            catch (SetupPOSException poe)
            {
                Log.Error(poe);
            }
        }
                
        /// <summary>
        /// Resets each named property, forcing the reset unless a "check" const came earlier. A
        /// const affects only the property names after it. Example: [const check, item A, const
        /// force, item B] resets A with false and B with true.
        /// </summary>
        public void ResetItems(Param[] aobjParam)
        {
            if (m_IgnoreResetItems)
                return;

            UIParent objUIParent = null;
            Entry objEntry = null;
            bool bForceReset = true;
            ArrayList alRefreshObjectID = new ArrayList();

            foreach (Param objParam in aobjParam)
            {
                if (objUIParent == null)
                {
                    objUIParent = objParam.UIParent;
                    objEntry = objUIParent.Entry;
                }

                switch (objParam.Type)
                {
                    case Param.PARAM_TYPE_ID:
                        Log.Warn("Invalid parameter type.");
                        break;
                    case Param.PARAM_TYPE_CONST:
                        String strConst = objParam.Const;
                        if ("force".Equals(strConst))
                        {
                            bForceReset = true;
                        }
                        else if ("check".Equals(strConst))
                        {
                            bForceReset = false;
                        }
                        else
                        {
                            Log.Warn("Unknown Const Value " + strConst);
                        }

                        break;

                    case Param.PARAM_TYPE_XMLITEM:
                        String strXMLItem = objParam.XMLItem;

                        // Per-item errors are logged so that one failing property does not stop
                        // the rest.
                        try
                        {
                            objEntry.ResetProperty(strXMLItem, bForceReset);
                            // Only properties that still have a value after the reset are queued
                            // for a UI refresh.
                            if (objEntry[strXMLItem] != null)
                            {
                                alRefreshObjectID.Add(strXMLItem);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error(e);
                        }

                        break;

                    default:
                        Log.Warn("Invalid parameter type.");
                        break;
                }
            }

            // Refreshing happens after all resets, so UI objects see the final state. Every UI
            // object bound to a property is refreshed on its own, and its failure is logged.
            if (objUIParent != null)
            {
                IDManager objIDManager = objUIParent.IDManager;

                foreach (String strXMLItem in alRefreshObjectID)
                {
                    foreach (UIObject objXMLItemUIObject in objIDManager.GetObjectsFromXMLItem(strXMLItem))
                    {
                        try
                        {
                            objXMLItemUIObject.Refresh();
                        }
                        catch (SetupPOSException poe)
                        {
                            Log.Error(poe);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gathers every property name, then calls Entry.Remove once. "include" passes false and
        /// "exclude" passes true as the second argument. The last such const wins regardless of its
        /// position, and other const values are ignored without a warning.
        /// </summary>
        public void RemoveItems(Param[] aobjParam)
        {
            Entry objEntry = null;
            bool bInclude = false;
            ArrayList alXMLItems = new ArrayList();
            foreach (Param objParam in aobjParam)
            {
                if (objEntry == null)
                    objEntry = objParam.UIParent.Entry;

                switch (objParam.Type)
                {
                    case Param.PARAM_TYPE_ID:
                        Log.Warn("Invalid parameter type.");
                        break;
                    case Param.PARAM_TYPE_CONST:
                        String strConst = objParam.Const;
                        if ("include".Equals(strConst))
                        {
                            bInclude = false;
                        }
                        else if ("exclude".Equals(strConst))
                        {
                            bInclude = true;
                        }
                        break;
                    case Param.PARAM_TYPE_XMLITEM:
                        alXMLItems.Add(objParam.XMLItem);
                        break;

                    default:
                        Log.Warn("Invalid parameter type.");
                        break;
                }
            }

            try
            {
                if (objEntry != null)
                {
                    objEntry.Remove((string[])alXMLItems.ToArray(typeof(System.String)), bInclude);
                }
            }
            catch (SetupPOSException poe)
            {
                Log.Error(poe);
            }
        }


        /// <summary>
        /// Treats params as (target, source) pairs: the target must name a property, and the source
        /// is a literal or another property read with the indexer's extra true argument. Example:
        /// five params give pairs at 0–1 and 2–3, and the fifth is ignored. A bad target skips its
        /// pair; a SetupPOSException is logged and the loop moves on to the next pair.
        /// </summary>
        public void CopyValue(Param[] aobjParam)
        {
            for (int iIndex = 0; iIndex < aobjParam.Length - 1; iIndex = iIndex + 2)
            {
                if (aobjParam[iIndex].Type != Param.PARAM_TYPE_XMLITEM)
                {
                    Log.Warn("Invalid Param type received " + aobjParam[iIndex].ToString());
                    continue;
                }

                // Each pair uses the entry of its own target param rather than one shared entry.
                Entry objEntry = aobjParam[iIndex].UIParent.Entry;
                try
                {
                    switch (aobjParam[iIndex + 1].Type)
                    {
                        case Param.PARAM_TYPE_CONST:
                            objEntry[aobjParam[iIndex].XMLItem] = aobjParam[iIndex + 1].Const;
                            break;
                        case Param.PARAM_TYPE_XMLITEM:
                            objEntry[aobjParam[iIndex].XMLItem] = objEntry[aobjParam[iIndex + 1].XMLItem, true];
                            break;

                        default:
                            Log.Warn("Invalid Param type received " + aobjParam[iIndex + 1].ToString());
                            break;
                    }
                }
                catch (SetupPOSException poe)
                {
                    Log.Warn(poe);
                    continue;
                }
            }
        }

        /// <summary>
        /// Takes exactly one const param, "true" or "false"; anything else is logged and leaves the
        /// flag as it was.
        /// </summary>
        public void IgnoreResetItems(Param[] aobjParam)
        {
            if (aobjParam.Length != 1)
            {
                Log.Warn("Invalid parameter length.");
                return;
            }
            
            if (aobjParam[0].Type != Param.PARAM_TYPE_CONST)
            {
                Log.Warn("Invalid parameter type.");
                return;
            }

            String strConst = aobjParam[0].Const;

            if ("true".Equals(strConst))
            {
                m_IgnoreResetItems = true;
            }
            else if ("false".Equals(strConst))
            {
                m_IgnoreResetItems = false;
            }
            else
            {
                Log.Warn("Unknown Const Value " + strConst);
            }
        }

        /// <summary>
        /// Needs one ID param whose UI object is a UIChoice; a param of another type makes it
        /// return silently. Unlike SortItems_Number, errors from resolving the ID are not caught
        /// here.
        /// </summary>
        public void SortItems(Param[] aobjParam)
        {
            if (aobjParam.Length != 1)
            {
                Log.Warn("Invalid parameter length.");
                return;
            }

            if (aobjParam[0].Type != Param.PARAM_TYPE_ID)
            {
                return;
            }
            if (aobjParam[0].UIObject is UIChoice)
            {
                ((UIChoice)aobjParam[0].UIObject).Sort();
            }
        }

        /// <summary>
        /// Uses the first param with a non-null UIParent and clears that parent's default values.
        /// Any exception, including one from reading a param, is logged. Nothing happens for an
        /// empty array.
        /// </summary>
        public void ClearDefaultEntry(Param[] aobjParam)
        {
            UIParent objUIParent = null;

            try
            {
                for (int iIndex = 0; iIndex < aobjParam.Length; iIndex++)
                {
                    if (objUIParent == null)
                    {
                        objUIParent = aobjParam[iIndex].UIParent;
                    }
                }

                if (objUIParent != null)
                {
                    objUIParent.ClearDefaultValues();
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        /// <summary>
        /// Same checks as SortItems, but calls SortNumber and logs a SetupPOSException instead of
        /// passing it on.
        /// </summary>
        public void SortItems_Number(Param[] aobjParam)
        {
            if (aobjParam.Length != 1)
            {
                Log.Warn("Invalid parameter length.");
                return;
            }

            try
            {
                if (aobjParam[0].Type != Param.PARAM_TYPE_ID)
                {
                    return;
                }
                if (aobjParam[0].UIObject is UIChoice)
                {
                    ((UIChoice)aobjParam[0].UIObject).SortNumber();
                }
            }
            catch (SetupPOSException poe)
            {
                Log.Warn(poe);
            }
        }

        /// <summary>
        /// Works like ResetItems, but a property left without a value after its reset is collected
        /// and then removed from the entry, with false as the second argument, before the remaining
        /// properties are refreshed in the UI.
        /// </summary>
        public void ResetItems_EP(Param[] aobjParam)
        {
            if (m_IgnoreResetItems)
                return;

            UIParent objUIParent = null;
            Entry objEntry = null;
            bool bForceReset = true;
            ArrayList alRefreshObjectID = new ArrayList();
            ArrayList alNoChildGridXMLItems = new ArrayList();

            foreach (Param objParam in aobjParam)
            {
                if (objUIParent == null)
                {
                    objUIParent = objParam.UIParent;
                    objEntry = objUIParent.Entry;
                }

                switch (objParam.Type)
                {
                    case Param.PARAM_TYPE_ID:
                        Log.Warn("Invalid parameter type.");
                        break;
                    case Param.PARAM_TYPE_CONST:
                        String strConst = objParam.Const;
                        if ("force".Equals(strConst))
                        {
                            bForceReset = true;
                        }
                        else if ("check".Equals(strConst))
                        {
                            bForceReset = false;
                        }
                        else
                        {
                            Log.Warn("Unknown Const Value " + strConst);
                        }
                        break;

                    case Param.PARAM_TYPE_XMLITEM:
                        String strXMLItem = objParam.XMLItem;

                        try
                        {
                            objEntry.ResetProperty(strXMLItem, bForceReset);
                            if (objEntry[strXMLItem] != null)
                            {
                                alRefreshObjectID.Add(strXMLItem);
                            }
                            else {
                                alNoChildGridXMLItems.Add(strXMLItem);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error(e);
                        }
                        break;

                    default:
                        Log.Warn("Invalid parameter type.");
                        break;
                }
            }

            if (objUIParent != null) {
                // Removal runs once for all empty properties and sits outside any try, so its
                // errors reach the caller.
                if (alNoChildGridXMLItems.Count > 0)
                {
                    objUIParent.Entry.Remove((string[])alNoChildGridXMLItems.ToArray(typeof(System.String)), false);
                }

                IDManager objIDManager = objUIParent.IDManager;

                foreach (String strXMLItem in alRefreshObjectID)
                {
                    foreach (UIObject objXMLItemUIObject in objIDManager.GetObjectsFromXMLItem(strXMLItem))
                    {
                        try
                        {
                            objXMLItemUIObject.Refresh();
                        }
                        catch (SetupPOSException poe)
                        {
                            Log.Error(poe);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same pairing as CopyValue, but pairs whose entry is null are skipped. The
        /// target is written only when the source yields a non-empty string, so an empty source, a
        /// missing value or an unknown source type leaves the target as it was.
        /// </summary>
        public void CopyValue_EP(Param[] aobjParam)
        {
            for (int iIndex = 0; iIndex < aobjParam.Length - 1; iIndex = iIndex + 2)
            {
                if (aobjParam[iIndex].Type != Param.PARAM_TYPE_XMLITEM)
                {
                    Log.Warn("Invalid Param type received " + aobjParam[iIndex].ToString());
                    continue;
                }

                Entry objEntry = aobjParam[iIndex].UIParent.Entry;
                String strDefaultValue = "";
                if (objEntry == null)
                {
                    continue;
                }
                try
                {
                    switch (aobjParam[iIndex + 1].Type)
                    {
                        case Param.PARAM_TYPE_CONST:
                            strDefaultValue = aobjParam[iIndex + 1].Const;
                            break;
                        case Param.PARAM_TYPE_XMLITEM:
                            strDefaultValue = objEntry[aobjParam[iIndex + 1].XMLItem, true];
                            break;

                        default:
                            Log.Warn("Invalid Param type received " + aobjParam[iIndex + 1].ToString());
                            break;
                    }
                    if (strDefaultValue != null && strDefaultValue.Length > 0)
                    {
                        objEntry[aobjParam[iIndex].XMLItem] = strDefaultValue;
                    }
                }
                catch (SetupPOSException poe)
                {
                    Log.Warn(poe);
                    continue;
                }
            }
        }

        /// <summary>
        /// Copies the value of the last param's property onto the first param's property, reading
        /// and writing with the indexer's extra true argument. Both params must be of the
        /// property-name type or XMLItem throws. With one param it copies the property onto itself,
        /// and an empty array throws.
        /// </summary>
        public void UpdateDefaultValue(Param[] aobjParam)
        {
            Entry entry = aobjParam[0].UIParent.Entry;
            string value = entry[aobjParam[aobjParam.Length - 1].XMLItem, true];
            entry[aobjParam[0].XMLItem, true] = value;
        }
    }
}
