/*
 * Static handlers that validate and reshape the fields of a dynamic setup form, each taking a
 * Param array whose entries are checked by Type and often by position before use. Logical device
 * names are checked for emptiness and uniqueness against EntryManager's entries, filled in with
 * the first unused numbered name, or offered as choices filtered by service object. The other
 * handlers remove items from UIChoice lists based on the on-entry ActionAdd actions attached to
 * other choices' items, switch which port-name children are shown, or mark port fields valid after
 * querying UposPortConfig. No state is kept between calls: each handler reads and writes only the
 * UI objects and singletons it reaches, logs a warning or error when the Param array does not have
 * its expected shape, and logs rather than rethrows the exceptions it catches.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.util
{
    using com.mivolix.pos.SetupPOS.dynamic.data;
    using com.mivolix.pos.SetupPOS.dynamic.ui;
    using com.mivolix.pos.SetupPOS.port;
    using com.mivolix.pos.SetupPOS.prop;
    using com.mivolix.pos.SetupPOS.util;

    using System;
    using System.Collections;

    /// <summary>
    /// Utility class for ESC/POS user interface.
    /// </summary>
    public class LDNHandler
    {
	/// <summary>
	/// Check Logical Device Name is existed or not
	/// </summary>
	/// <param name="aobjParam"> Array contains parameter type and priverty </param>
	/// <seealso cref="Param"> </seealso>
	public static void CheckLDN(Param[] aobjParam)
	{
	    // Localize is fetched outside the try so the finally block can release it even when the
	    // loop throws.
	    Localize objLocalize = Localize.Instance;

	    try
	    {
		// Each parameter is handled on its own. The continue statements in the non-ID cases move
		// on to the next parameter, so one unexpected parameter does not stop validation of the
		// rest.
		for (int i = 0; i < aobjParam.Length; i++)
		{
		    int paramType = aobjParam[i].Type;

		    switch (paramType)
		    {
			case Param.PARAM_TYPE_ID:

			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject obj_Renamed = aobjParam[i].UIObject;

			    // An ID parameter bound to any other kind of UI object is skipped without a
			    // warning.
			    if (!(obj_Renamed is UIString))
			    {
				continue;
			    }
			    UIString objUIString = (UIString) obj_Renamed;

			    string strLogicalDeviceName = objUIString.GetProperty();
			    bool isValidLogicalDeviceName = true;
			    // Stays empty when the name passes both checks, so the SetValidValue call below
			    // clears any earlier error message.
			    string strValidLogicalDeviceNameMessage = "";

			    /*
			     * Entry Name must be unique (Not null and not duplicate) Check Null 
			     */

			    if (strLogicalDeviceName.Length == 0)
			    {
				// An empty name is rejected and the field is put back to its previous value, so
				// the blank value is not kept.
				isValidLogicalDeviceName = false;

				objUIString.SetProperty(objUIString.PreviousValue);

				strValidLogicalDeviceNameMessage = objLocalize.GetString("DynamicUI_msg_ldn_empty");
			    }
			    else
			    {
				/* 
				 * Check Duplicate Entry 
				 */
				foreach (Entry objEntry in EntryManager.Instance.GetEntries())
				{
				    // The entry that owns this field is skipped by reference, so an entry keeping
				    // its own unchanged name is not a duplicate. Example: with entries named
				    // PrinterA and PrinterB, renaming B's entry to PrinterA fails, while leaving
				    // it as PrinterB passes. The scan does not stop at the first clash. With
				    // several matches, the field is reset and the message set once per match, with
				    // the same end result.
				    if (objEntry != objUIString.m_objUIParent.Entry && strLogicalDeviceName.Equals(objEntry["LogicalName.Name"]))
				    {
					isValidLogicalDeviceName = false;

					objUIString.SetProperty(objUIString.PreviousValue);

					strValidLogicalDeviceNameMessage = objLocalize.GetString("DynamicUI_msg_ldn_exist");
				    }
				}
			    }
			    // Called for every UIString checked: with true and an empty message, or with false
			    // and the localized reason.
			    objUIString.SetValidValue(isValidLogicalDeviceName, strValidLogicalDeviceNameMessage);
			    break;

			case Param.PARAM_TYPE_CONST:
			    Log.Warn("Invalid parameter type.");
			    continue;

			case Param.PARAM_TYPE_XMLITEM:
			    Log.Warn("Invalid parameter type.");
			    continue;

			default:
			    Log.Warn("Invalid parameter type.");
			    continue;
		    }
		}
	    }
	    catch (SetupPOSException e)
	    {
		// Only SetupPOSException is caught here. Other exceptions leave the method, though the
		// finally block still releases Localize.
		Log.Error(e);
	    }
	    finally
	    {
		// Pairs with the Localize.Instance fetch at the top of the method.
		objLocalize.Release();
	    }
	}

	/// <summary>
	/// Add all available PosPrinter logical device name to the UIObject
	/// </summary>
	/// <param name="aobjParam"> Array contains UIObject and logical device name UIObject </param>
	public static void AddAvailableLDN(Param[] aobjParam)
	{

	    // Position matters. Index 0 is the choice to fill, and index 1 is the choice whose
	    // selected item's label names the service object.
	    if (aobjParam.Length != 2)
	    {
		Log.Error("Invalid parameter size.");
		return;
	    }

	    UIChoice uiChoice = null;
	    UIChoice uiLogicalDeviceName = null;

	    try
	    {
		// Each slot is assigned only when its parameter is an ID bound to a UIChoice. Anything
		// else leaves that slot null, and only a warning is logged.
		for (int i = 0; i < aobjParam.Length; i++)
		{
		    if (aobjParam[i].Type == Param.PARAM_TYPE_ID)
		    {
			if (aobjParam[i].UIObject is UIChoice)
			{
			    switch (i)
			    {
				case 0:
				    uiChoice = (UIChoice) aobjParam[i].UIObject;
				    break;
				case 1:
				    uiLogicalDeviceName = (UIChoice) aobjParam[i].UIObject;
				    break;
				default:
				    Log.Warn("Invalid parameter size.");
				    break;
			    }
			}
			else
			{
			    Log.Warn("Invalid parameter type.");
			}
		    }
		    else
		    {
			Log.Warn("Invalid parameter type.");
		    }
		}

		// Both choices must have been found. Otherwise nothing is added and no further message is
		// logged.
		if (uiChoice != null && uiLogicalDeviceName != null)
		{
		    string strServiceObject = null;
		    if (uiLogicalDeviceName != null)
		    {
			// The selected item's Label, not its value, is used as the service object name to
			// match.
			strServiceObject = uiLogicalDeviceName.GetSelectedItem().Label;
		    }

		    EntryManager objEntryManager = EntryManager.Instance;

		    // Takes the logical names registered under the "PosPrinter" category and copies them
		    // into an ArrayList before looping.
		    ArrayList arrAvailableLDN = new System.Collections.ArrayList(objEntryManager.GetLogicalNames("PosPrinter"));
		    bool isExist = true;

		    foreach (string strLogicalName in arrAvailableLDN)
		    {
			// Each logical name is looked up again to read its "ServiceObject.Name". Only names
			// whose service object equals the selected label are offered.
			string strServiceObjectName = objEntryManager.GetEntry(strLogicalName)["ServiceObject.Name"];

			if (strServiceObject.Equals(strServiceObjectName))
			{
			    Element objElement = (Element) UIFactory.GetObject("item");
			    // The item's value is the logical name with "1" in front, while the labels show
			    // the bare name. Example: logical name Printer2 gives value "1Printer2" and label
			    // text "Printer2".
			    objElement.SetAttributes("value", "1" + strLogicalName);

			    Element objJaElement = (Element) UIFactory.GetObject("label");
			    // Two label elements with the same text are attached, with lang attributes "en_EN"
			    // and "ja_JP".
			    objJaElement.SetAttributes("lang", "en_EN");
			    objJaElement.SetAttributes("value", strLogicalName);
			    objElement.Add(objJaElement);

			    Element objEnElement = (Element) UIFactory.GetObject("label");
			    objEnElement.SetAttributes("lang", "ja_JP");
			    objEnElement.SetAttributes("value", strLogicalName);
			    objElement.Add(objEnElement);

			    // Matches are appended to uiChoice. This method does not remove anything from it
			    // first.
			    uiChoice.Add(objElement);

			    if (isExist)
			    {
				isExist = false;
			    }
			}
		    }
		}
	    }
	    catch (SetupPOSException e)
	    {
		// Only SetupPOSException is caught and logged. Other exceptions reach the caller.
		Log.Error(e);
	    }
	}


	/// <summary>
	/// Get the next valid Logical Device Name
	/// Update value for UI Component - LogicalDeviceName
	/// </summary>
	/// <param name="aobjParam"></param>
	public static void GetNextValidLDN(Param[] aobjParam)
	{
	    UIString uiLogicalName = null;
	    string strXMLItemName = null, strXMLItemSchemaName = null;

	    try
	    {
		// Parameters are sorted by Type rather than by position. If a type appears more than once,
		// the last one wins.
		for (int i = 0; i < aobjParam.Length; i++)
		{
		    switch (aobjParam[i].Type)
		    {
			case Param.PARAM_TYPE_ID:
			    if (aobjParam[i].UIObject is UIString)
			    {
				uiLogicalName = (UIString) aobjParam[i].UIObject;
			    }
			    else
			    {
				Log.Warn("Invalid parameter type.");
			    }
			    break;
			case Param.PARAM_TYPE_XMLITEM:
			    strXMLItemName = aobjParam[i].XMLItemValue;
			    break;
			case Param.PARAM_TYPE_XMLITEM_SCHEMANAME:
			    strXMLItemSchemaName = aobjParam[i].XMLItemValue;
			    break;
			default:
			    Log.Warn("Invalid parameter type.");
			    break;
		    }
		}

		string strBasicName = null;
		// A non-empty schema name takes priority. Otherwise the XML item value becomes the base,
		// and it may still be null.
		if (strXMLItemSchemaName != null && strXMLItemSchemaName.Length > 0)
		{
		    strBasicName = strXMLItemSchemaName;
		}
		else
		{
		    strBasicName = strXMLItemName;
		}

		// Without a target UIString or a base name, the field is left unchanged.
		if (uiLogicalName != null && strBasicName != null)
		{
		    // Unlike the "PosPrinter" lookup in AddAvailableLDN, no category is passed here.
		    ArrayList arrLogicalNamesInUse = new System.Collections.ArrayList(EntryManager.Instance.GetLogicalNames());

		    // Suffixes start at 2. The bare base name is tried first, and the first numbered
		    // candidate is the base name followed by "2". A "1" suffix is never produced.
		    int num = 2;

		    string strNextValidLogicalName = strBasicName;

		    // ArrayList.Contains compares strings with Equals, so the match is case-sensitive.
		    // Example: with Printer and Printer2 in use and base Printer, the loop tries Printer,
		    // then Printer2, then Printer3, which is free and is set.
		    while (arrLogicalNamesInUse.Contains(strNextValidLogicalName))
		    {
			strNextValidLogicalName = strBasicName + (num++);
		    }

		    // Writes the chosen name back into the logical name field.
		    uiLogicalName.Set(strNextValidLogicalName);
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Check the device category
	/// </summary>
	/// <param name="aobjParam"> Array contains parameter type and priverty </param>
	/// <seealso cref="Param"> </seealso>
	public static void CheckDevCat(Param[] aobjParam)
	{
	    try
	    {
		SetupPOSProps objSetupPOSProps = SetupPOSProps.Instance;

		// The property value has its first and last characters removed below, and the rest is
		// split on ';' into model names.
		string strPackageDeviceList = objSetupPOSProps.GetString("UnitPackageDeviceList");
		// Compared below with a literal. When it equals that literal, neither LineDisplay nor
		// CashDrawer is removed.
		string PrtSettingOld30 = objSetupPOSProps.GetString("Supported.device.TM-OLD");
		// Hard-coded model lists used in the all-match tests below. Every model in the second list
		// also appears in the first.
		string[] strSlipDeviceList = new string[] {"TM-T81_203","TM-T82","TM-T82-42C","TM-T81II","TM-T82II","TM-T82II-42C","TM-P20","TM-P80","TM-P80-42C"};
		string[] strCDDeviceList = new string[] {"TM-P20","TM-P80","TM-P80-42C"};
		// Strips the first and last character before splitting. Example: "(A;B)" becomes "A;B",
		// then ["A", "B"]. An empty or one-character value makes Remove throw
		// ArgumentOutOfRangeException, which the general catch at the end logs.
		strPackageDeviceList = strPackageDeviceList.Remove(0, 1);
		strPackageDeviceList = strPackageDeviceList.Remove(strPackageDeviceList.Length - 1, 1);
		string[] strDeviceList = strPackageDeviceList.Split(';');

		// Expects a constant holding a UI object ID at index 0 and the choice to prune at index 1.
		if (aobjParam.Length == 2)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_CONST) && (aobjParam[1].Type == Param.PARAM_TYPE_ID))
		    {
			// This constant is compared with the target ID of each item's on-entry ActionAdd.
			string strDeviceName = aobjParam[0].Const;

			com.mivolix.pos.SetupPOS.dynamic.ui.UIObject obj_Renamed = aobjParam[1].UIObject;

			ArrayList arrRemoveItems = new System.Collections.ArrayList();

			if (obj_Renamed is UIChoice)
			{
			    UIChoice objUIChoice = (UIChoice) obj_Renamed;

			    ArrayList arrItems = objUIChoice.GetListofItems();

			    /*
			     * Get list of items and check the action - action add
			     */
			    if (arrItems != null && arrItems.Count > 0)
			    {
				// An item is marked for removal when one of its on-entry ActionAdd actions targets
				// the named UI object but its list of added items is empty. An item with several
				// such actions is listed more than once.
				foreach (Item objItem in arrItems)
				{
				    foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objAction in objItem.ListOfActions)
				    {
					if (objAction is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objAction.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
					{
					    com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAdd = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objAction;

					    if (objActionAdd.GetUIObjectID().Equals(strDeviceName) && objActionAdd.GetListAddedItems().Count == 0)
					    {
						arrRemoveItems.Add(objItem.Value);
					    }//end if
					}//end if
				    }//end foreach
				}//end foreach

				//Check UPOS 1.14 model
				int iCountSlipMivolix = 0;
				// Runs only when the choice has items. The inner break counts each packaged model
				// at most once, so the count equals the list length only when every packaged model
				// is in the first list. Example: packaged [X, Y] with only X in the list gives 1
				// of 2, and LineDisplay stays.
				for (int j = 0; j < strDeviceList.Length; j++)
				{
				    for (int i=0; i < strSlipDeviceList.Length; i++)
				    {
					if (strDeviceList[j].Equals(strSlipDeviceList[i]))
					{
					    iCountSlipMivolix ++;
					    break;
					}
				    }
				}
				// Split always returns at least one element, so this all-match test is never met
				// by an empty array.
				if (strDeviceList.Length == iCountSlipMivolix)
				{
				    if(!PrtSettingOld30.Equals("TM-OLD"))
				    {
					arrRemoveItems.Add("LineDisplay");
				    }
				}

				// The same all-match test, against the shorter list. CashDrawer is removed only
				// when every packaged model is in it.
				int iCountCDMivolix = 0;
				for (int j = 0; j < strDeviceList.Length; j++)
				{
				    for (int i=0; i < strCDDeviceList.Length; i++)
				    {
					if (strDeviceList[j].Equals(strCDDeviceList[i]))
					{
					    iCountCDMivolix ++;
					    break;
					}
				    }
				}
				if (strDeviceList.Length == iCountCDMivolix)
				{
				    if(!PrtSettingOld30.Equals("TM-OLD"))
				    {
					arrRemoveItems.Add("CashDrawer");
				    }
				}
			    }

			    // Removal waits until all scans are done, so the item lists are not changed while
			    // being enumerated. Remove is given item values.
			    if (arrRemoveItems.Count > 0)
			    {
				foreach (string strItem in arrRemoveItems)
				{
				    objUIChoice.Remove(strItem);
				}
			    }
			}
			else
			{
			    Log.Warn("Invalid parameter type.");
			}
		    }
		    else
		    {
			Log.Warn("Invalid parameter type.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		// This general catch also covers errors raised while trimming and splitting the property
		// string.
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Check the Serial port number
	/// </summary>
	/// <param name="aobjParam"> Array contains parameter type and priverty </param>
	/// <seealso cref="Param"> </seealso>
	public static void CheckSerialPort_EP(Param[] aobjParam)
	{
	    UIParent objUIParent = null;
	    Localize objLocalize = Localize.Instance;

	    try
	    {
		// Expects an XML item name at index 0, read through the UIParent that parameter carries,
		// and the port-name field at index 1.
		if (aobjParam.Length == 2)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_XMLITEM) && (aobjParam[1].Type == Param.PARAM_TYPE_ID))
		    {
			objUIParent = aobjParam[0].UIParent;
			string strXMLItem = aobjParam[0].XMLItem;
			com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObject = aobjParam[1].UIObject;

			// Acts only when that XML item's property on the parent is exactly "TRUE"
			// (case-sensitive) and the port field is a UIString that has focus. Any miss,
			// including lack of focus, logs the same "Invalid parameter type." warning.
			if (objUIParent != null && objUIParent.GetProperty(strXMLItem) != null && objUIParent.GetProperty(strXMLItem).Equals("TRUE") && objUIObject != null && objUIObject is UIString && ((UIString) objUIObject).GetFocusState())
			{
			    UIString uiSerialPortName = (UIString) objUIObject;

			    string strSerialPortName = uiSerialPortName.GetProperty();

			    /* 
			     * Get list serial port available
			     */
			    UposPortConfig oUposPortConfig = new UposPortConfig();
			    // Queries the available serial ports through UposPortConfig while the field has
			    // focus.
			    oUposPortConfig.EPurasGetSerialPorts();

			    // Marks the field valid with an empty message, clearing any earlier error.
			    uiSerialPortName.SetValidValue(true, "");
			}
			else
			{
			    Log.Warn("Invalid parameter type.");
			}
		    }
		    else
		    {
			Log.Warn("Invalid parameter type.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Check the Parallet port number
	/// </summary>
	/// <param name="aobjParam"> Array contains parameter type and priverty </param>
	/// <seealso cref="Param"> </seealso>
	public static void CheckParallelPort_EP(Param[] aobjParam)
	{
	    UIParent objUIParent = null;
	    Localize objLocalize = Localize.Instance;

	    try
	    {
		// Same parameter shape and focus test as CheckSerialPort_EP. Only the UposPortConfig call
		// differs.
		if (aobjParam.Length == 2)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_XMLITEM) && (aobjParam[1].Type == Param.PARAM_TYPE_ID))
		    {
			objUIParent = aobjParam[0].UIParent;
			string strXMLItem = aobjParam[0].XMLItem;
			com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObject = aobjParam[1].UIObject;

			if (objUIParent != null && objUIParent.GetProperty(strXMLItem) != null && objUIParent.GetProperty(strXMLItem).Equals("TRUE") && objUIObject != null && objUIObject is UIString && ((UIString) objUIObject).GetFocusState())
			{
			    UIString uiSerialPortName = (UIString) objUIObject;

			    string strSerialPortName = uiSerialPortName.GetProperty();

			    /* 
			     * Get list parallel port available
			     */
			    UposPortConfig oUposPortConfig = new UposPortConfig();

			    // Lists parallel ports instead of serial ports.
			    oUposPortConfig.EPurasGetParallelPorts();

			    // As in the serial check, the field ends up valid with an empty message.
			    uiSerialPortName.SetValidValue(true, "");
			}
			else
			{
			    Log.Warn("Invalid parameter type.");
			}
		    }
		    else
		    {
			Log.Warn("Invalid parameter type.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Switches which port-name children of the object at index 1 are visible. This is driven by
	/// two XML item properties on the parent of index 0: a "TRUE" flag named at index 0 and a port
	/// type named at index 2.
	/// </summary>
	public static void CheckAndHide_EP(Param[] aobjParam)
	{
	    UIParent objUIParent = null;

	    try
	    {
		// Expects XML item, ID, XML item in that order. A wrong type order logs the same "Invalid
		// parameter number." text as a wrong count.
		if (aobjParam.Length == 3)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_XMLITEM) && (aobjParam[1].Type == Param.PARAM_TYPE_ID) && (aobjParam[2].Type == Param.PARAM_TYPE_XMLITEM))
		    {
			objUIParent = aobjParam[0].UIParent;
			string strXMLItem0 = aobjParam[0].XMLItem;
			string strXMLItem2 = aobjParam[2].XMLItem;
			com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObject = aobjParam[1].UIObject;

			// When the flag is "TRUE", the port-type and USB-name children are hidden and the
			// logical port name child is shown.
			if (objUIParent != null && objUIParent.GetProperty(strXMLItem0) != null && objUIObject != null && objUIParent.GetProperty(strXMLItem0).Equals("TRUE"))
			{
			    foreach (com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectChild in objUIObject.Children)
			    {
				if(objUIObjectChild.ID.Equals("portNameType"))
				{
				    objUIObjectChild.Hide();
				}
				if(objUIObjectChild.ID.Equals("usbPortName"))
				{
				    objUIObjectChild.Hide();
				}
				if(objUIObjectChild.ID.Equals("logicalportname"))
				{
				    objUIObjectChild.Show();
				}
			    }
			}
			else
			{
			    // Otherwise the opposite is applied, but only when the index-2 property is "USB".
			    // For any other value, visibility is left as it was. Children are matched by exact
			    // ID, and children with other IDs are not touched.
			    if (objUIParent.GetProperty(strXMLItem2).Equals("USB"))
			    {
				foreach (com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectChild in objUIObject.Children)
				{
				    if(objUIObjectChild.ID.Equals("portNameType"))
				    {
					objUIObjectChild.Show();
				    }
				    if(objUIObjectChild.ID.Equals("usbPortName"))
				    {
					objUIObjectChild.Show();
				    }
				    if(objUIObjectChild.ID.Equals("logicalportname"))
				    {
					objUIObjectChild.Hide();
				    }
				}
			    }
			}
		    }
		    else
		    {
			Log.Warn("Invalid parameter number.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Removes port types from the choice at index 0 when the same-valued item in the port-name
	/// choice at index 2 has an on-entry ActionAdd to the type choice at index 1 that adds nothing.
	/// All three must be UIChoice objects.
	/// </summary>
	public static void CheckAndHideCDPortType_EP(Param[] aobjParam)
	{
	    try
	    {
		if (aobjParam.Length == 3)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_ID) && (aobjParam[1].Type == Param.PARAM_TYPE_ID) && (aobjParam[2].Type == Param.PARAM_TYPE_ID))
		    {
			UIParent objUIParent = aobjParam[0].UIParent;
			com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectA = aobjParam[0].UIObject;
			com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectB = aobjParam[1].UIObject;
			com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectC = aobjParam[2].UIObject;
			if (objUIParent != null && objUIObjectA != null && objUIObjectA is UIChoice && objUIObjectB != null && objUIObjectB is UIChoice && objUIObjectC != null && objUIObjectC is UIChoice)
			{
			    UIChoice uiCDPortType = (UIChoice) objUIObjectA;
			    UIChoice uiCDType = (UIChoice) objUIObjectB;
			    UIChoice uiCDPortName = (UIChoice) objUIObjectC;

			    // isChange gates the pruning. It is set when the type choice has no items, or when
			    // any port-name item's on-entry ActionAdd targets the type choice with an empty
			    // added list.
			    bool isChange = false;

			    if (uiCDType.GetListofItems().Count == 0)
			    {
				isChange = true;
			    }
			    else
			    {
				foreach (Item objItem in uiCDPortName.GetListofItems())
				{
				    foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objAction in objItem.ListOfActions)
				    {
					if (objAction is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objAction.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
					{
					    com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAdd = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objAction;

					    if (objActionAdd.GetUIObjectID().Equals(uiCDType.ID) && objActionAdd.GetListAddedItems().Count == 0)
					    {
						isChange = true;

						// Leaves only the action loop of the current item. The outer loop keeps
						// running, which cannot undo isChange.
						break;
					    }
					}//end if
				    }//end foreach
				}//end foreach
			    }

			    if (isChange)
			    {
				// Pruning runs only when port types and port names have the same number of items.
				// The two lists are then matched item by item through their values.
				if (uiCDPortType.GetListofItems().Count == uiCDPortName.GetListofItems().Count)
				{
				    ArrayList arrRemovePortType = new ArrayList();

				    Hashtable hashItems = new Hashtable();

				    ArrayList listCDPortType = uiCDPortType.GetListofItems();

				    foreach (Item objItem in uiCDPortName.GetListofItems())
				    {
					string itemValue = objItem.Value;

					// Hashtable.Add throws ArgumentException on a repeated value. The general
					// catch logs it, and nothing is removed, because removal comes later.
					hashItems.Add(itemValue, objItem);
				    }

				    foreach (Item objItem in listCDPortType)
				    {
					string itemValue = objItem.Value;

					// A port type with no same-valued port name is kept.
					Item objInList = (Item) hashItems[itemValue];

					if (objInList != null)
					{
					    foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objAction in objInList.ListOfActions)
					    {
						if (objAction is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objAction.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
						{
						    com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAdd = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd)objAction;

						    if (objActionAdd.GetUIObjectID().Equals(uiCDType.ID) && objActionAdd.GetListAddedItems().Count == 0)
						    {
							// Example: with port types {Serial, USB} and port names {Serial, USB},
							// where only the USB port name's ActionAdd to the type choice adds
							// nothing, USB is removed from the port types and Serial stays.
							arrRemovePortType.Add(itemValue);

							break;
						    }
						}//end if
					    }//end foreach
					}
				    }//end foreach

				    // Removal waits until the scan is done, so listCDPortType is not changed while
				    // it is enumerated.
				    foreach (string strItem in arrRemovePortType)
				    {
					uiCDPortType.Remove(strItem);
				    }
				}//end if
			    }//end if
			}
		    }
		    else
		    {
			Log.Warn("Invalid parameter number.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Prunes port names and port types using four UIChoice objects, in this order: port type,
	/// type, port name, and a fourth choice that port-name actions target.
	/// </summary>
	public static void CheckAndHideLDPortType_EP(Param[] aobjParam)
	{
	    try
	    {
		if (aobjParam.Length == 4)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_ID) && (aobjParam[1].Type == Param.PARAM_TYPE_ID) && (aobjParam[2].Type == Param.PARAM_TYPE_ID) && (aobjParam[3].Type == Param.PARAM_TYPE_ID))
			{
			    UIParent objUIParent = aobjParam[0].UIParent;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectA = aobjParam[0].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectB = aobjParam[1].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectC = aobjParam[2].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectD = aobjParam[3].UIObject;
			    if (objUIParent != null && objUIObjectA != null && objUIObjectA is UIChoice && objUIObjectB != null && objUIObjectB is UIChoice && objUIObjectC != null && objUIObjectC is UIChoice && objUIObjectD != null && objUIObjectD is UIChoice)
			    {
				UIChoice uiLDPortType = (UIChoice) objUIObjectA;
				UIChoice uiLDType = (UIChoice) objUIObjectB;
				UIChoice uiLDPortName = (UIChoice) objUIObjectC;
				UIChoice uiLDTypeUSI = (UIChoice) objUIObjectD;

				bool isUsbUsi = false;

				foreach (Item objItemLDType in uiLDType.GetListofItems())
				{
				    string ParamLDType = objItemLDType.Value;

				    foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objAction in objItemLDType.ListOfActions)
				    {
					if (objAction is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objAction.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
					{
					    com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAdd = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objAction;

					    // Only the first on-entry ActionAdd of each type item is considered. If it
					    // targets anything but the port-name choice, the scan of that item stops
					    // here; otherwise the break after processing ends it.
					    if (!objActionAdd.GetUIObjectID().Equals(uiLDPortName.ID))
					    {
						break;
					    }
					    ArrayList uiLDaddlist = objActionAdd.GetListAddedItems();

					    // Enumerates a clone because matching items are removed from the list
					    // returned by GetListAddedItems inside the loop. Removing from the list
					    // being enumerated would throw InvalidOperationException.
					    ArrayList Clonelist = (ArrayList) uiLDaddlist.Clone();

					    foreach (Item objItemLDPortName in Clonelist)
					    {
						string ParamLDPortName = objItemLDPortName.Value;

						bool isRemove = false;

						foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objActionChild in objItemLDPortName.ListOfActions)
						{
						    if (objActionChild is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objActionChild.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
						    {
							com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAddChild = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objActionChild;

							// Only the first on-entry ActionAdd aimed at the fourth choice is
							// checked. The break below ends the search whether or not it adds
							// anything.
							if (objActionAddChild.GetUIObjectID().Equals(uiLDTypeUSI.ID))
							{
							    if (objActionAddChild.GetListAddedItems().Count == 0)
							    {
								// Example: under type "USB", port name "2" whose add to the fourth
								// choice is empty sets isUsbUsi. Under type "Serial", every port
								// name with such an empty add is dropped from that type's add
								// list.
								if (ParamLDType.Equals("USB") && ParamLDPortName.Equals("2"))
								{
								    isUsbUsi = true;
								}

								if (ParamLDType.Equals("Serial"))
								{
								    isRemove = true;
								}
							    }

							    break;
							}
						    }//end if
						}//end foreach

						if (isRemove)
						{
						    uiLDaddlist.Remove(objItemLDPortName);
						}
					    }//end foreach

					    break;
					}//end if
				    }//end foreach
				}//end foreach

				if (isUsbUsi)
				{
				    // Once such a USB port name "2" is found, USB, Parallel, Ethernet and
				    // Bluetooth are removed from the port types. Port types with other values
				    // remain.
				    uiLDPortType.Remove("USB");
				    uiLDPortType.Remove("Parallel");
				    uiLDPortType.Remove("Ethernet");
				    uiLDPortType.Remove("Bluetooth");
				}
			    }
			}
		    else
		    {
			Log.Warn("Invalid parameter number.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Same four-choice layout and scan as CheckAndHideLDPortType_EP, but keyed on USB port name
	/// "5". The matching port name is itself dropped from the add list.
	/// </summary>
	public static void CheckAndHideLDPortType_EP_ForD30(Param[] aobjParam)
	{
	    try
	    {
		if (aobjParam.Length == 4)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_ID) && (aobjParam[1].Type == Param.PARAM_TYPE_ID) && (aobjParam[2].Type == Param.PARAM_TYPE_ID) && (aobjParam[3].Type == Param.PARAM_TYPE_ID))
			{
			    UIParent objUIParent = aobjParam[0].UIParent;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectA = aobjParam[0].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectB = aobjParam[1].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectC = aobjParam[2].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectD = aobjParam[3].UIObject;
			    if (objUIParent != null && objUIObjectA != null && objUIObjectA is UIChoice && objUIObjectB != null && objUIObjectB is UIChoice && objUIObjectC != null && objUIObjectC is UIChoice && objUIObjectD != null && objUIObjectD is UIChoice)
			    {
				UIChoice uiLDPortType = (UIChoice) objUIObjectA;
				UIChoice uiLDType = (UIChoice) objUIObjectB;
				UIChoice uiLDPortName = (UIChoice) objUIObjectC;
				UIChoice uiLDTypeUSI = (UIChoice) objUIObjectD;

				bool isUsbUsi = false;

				foreach (Item objItemLDType in uiLDType.GetListofItems())
				{
				    string ParamLDType = objItemLDType.Value;

				    foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objAction in objItemLDType.ListOfActions)
				    {
					if (objAction is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objAction.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
					{
					    com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAdd = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objAction;

					    if (!objActionAdd.GetUIObjectID().Equals(uiLDPortName.ID))
					    {
						break;
					    }
					    ArrayList uiLDaddlist = objActionAdd.GetListAddedItems();

					    ArrayList Clonelist = (ArrayList) uiLDaddlist.Clone();

					    foreach (Item objItemLDPortName in Clonelist)
					    {
						string ParamLDPortName = objItemLDPortName.Value;

						bool isRemove = false;

						foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objActionChild in objItemLDPortName.ListOfActions)
						{
						    if (objActionChild is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objActionChild.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
						    {
							com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAddChild = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objActionChild;

							if (objActionAddChild.GetUIObjectID().Equals(uiLDTypeUSI.ID))
							{
							    // All three conditions must hold together: the port name adds
							    // nothing to the fourth choice, the type is "USB", and the port
							    // name value is "5". Serial port names are not dropped in this
							    // variant.
							    if ((objActionAddChild.GetListAddedItems().Count == 0) && ParamLDType.Equals("USB") && ParamLDPortName.Equals("5"))
							    {
								isRemove = true;
								isUsbUsi = true;
							    }

							    break;
							}
						    }//end if
						}//end foreach

						if (isRemove)
						{
						    uiLDaddlist.Remove(objItemLDPortName);
						}
					    }//end foreach

					    break;
					}//end if
				    }//end foreach
				}//end foreach

				if (isUsbUsi)
				{
				    // Removes every listed port type except USB, so USB and any unlisted values
				    // remain.
				    uiLDPortType.Remove("Serial");
				    uiLDPortType.Remove("Parallel");
				    uiLDPortType.Remove("Ethernet");
				    uiLDPortType.Remove("Wireless");
				    uiLDPortType.Remove("Bluetooth");
				}
			    }
			}
		    else
		    {
			Log.Warn("Invalid parameter number.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		Log.Error(e);
	    }
	}

	/// <summary>
	/// Its body is identical to CheckAndHideLDPortType_EP_ForD30, so the two produce the same
	/// result for the same inputs.
	/// </summary>
	public static void CheckAndHideLDPortType_EP_ForD70(Param[] aobjParam)
	{
	    try
	    {
		if (aobjParam.Length == 4)
		{
		    if ((aobjParam[0].Type == Param.PARAM_TYPE_ID) && (aobjParam[1].Type == Param.PARAM_TYPE_ID) && (aobjParam[2].Type == Param.PARAM_TYPE_ID) && (aobjParam[3].Type == Param.PARAM_TYPE_ID))
			{
			    UIParent objUIParent = aobjParam[0].UIParent;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectA = aobjParam[0].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectB = aobjParam[1].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectC = aobjParam[2].UIObject;
			    com.mivolix.pos.SetupPOS.dynamic.ui.UIObject objUIObjectD = aobjParam[3].UIObject;
			    if (objUIParent != null && objUIObjectA != null && objUIObjectA is UIChoice && objUIObjectB != null && objUIObjectB is UIChoice && objUIObjectC != null && objUIObjectC is UIChoice && objUIObjectD != null && objUIObjectD is UIChoice)
			    {
				UIChoice uiLDPortType = (UIChoice) objUIObjectA;
				UIChoice uiLDType = (UIChoice) objUIObjectB;
				UIChoice uiLDPortName = (UIChoice) objUIObjectC;
				UIChoice uiLDTypeUSI = (UIChoice) objUIObjectD;

				bool isUsbUsi = false;

				foreach (Item objItemLDType in uiLDType.GetListofItems())
				{
				    string ParamLDType = objItemLDType.Value;

				    foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objAction in objItemLDType.ListOfActions)
				    {
					if (objAction is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objAction.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
					{
					    com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAdd = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objAction;

					    if (!objActionAdd.GetUIObjectID().Equals(uiLDPortName.ID))
					    {
						break;
					    }
					    ArrayList uiLDaddlist = objActionAdd.GetListAddedItems();

					    ArrayList Clonelist = (ArrayList) uiLDaddlist.Clone();

					    foreach (Item objItemLDPortName in Clonelist)
					    {
						string ParamLDPortName = objItemLDPortName.Value;

						bool isRemove = false;

						foreach (com.mivolix.pos.SetupPOS.dynamic.action.Action objActionChild in objItemLDPortName.ListOfActions)
						{
						    if (objActionChild is com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd && objActionChild.Type == com.mivolix.pos.SetupPOS.dynamic.action.Action.ACTION_ON_ENTRY)
						    {
							com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd objActionAddChild = (com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd) objActionChild;

							if (objActionAddChild.GetUIObjectID().Equals(uiLDTypeUSI.ID))
							{
							    // Same test as the D30 variant: an empty add to the fourth choice,
							    // type "USB" and port name "5".
							    if ((objActionAddChild.GetListAddedItems().Count == 0) && ParamLDType.Equals("USB") && ParamLDPortName.Equals("5"))
							    {
								isRemove = true;
								isUsbUsi = true;
							    }

							    break;
							}
						    }//end if
						}//end foreach

						if (isRemove)
						{
						    uiLDaddlist.Remove(objItemLDPortName);
						}
					    }//end foreach

					    break;
					}//end if
				    }//end foreach
				}//end foreach

				if (isUsbUsi)
				{
				    // Leaves USB, plus any values not listed here, as the remaining port types.
				    uiLDPortType.Remove("Serial");
				    uiLDPortType.Remove("Parallel");
				    uiLDPortType.Remove("Ethernet");
				    uiLDPortType.Remove("Wireless");
				    uiLDPortType.Remove("Bluetooth");
				}
			    }
			}
		    else
		    {
			Log.Warn("Invalid parameter number.");
		    }
		}
		else
		{
		    Log.Warn("Invalid parameter number.");
		}
	    }
	    catch (SetupPOSException e)
	    {
		Log.Error(e);
	    }
	    catch (System.Exception e)
	    {
		// Any other exception, such as a failed cast or a null reference, is logged here and not
		// rethrown.
		Log.Error(e);
	    }
	}


    }

}
