namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	using System;
	using Microsoft.PointOfService;

	/// <summary> The class for operation of Statistics properties.
	/// </summary>
	public class StatisticsProperty
	{

		/// <summary> Conversion to the attribute</summary>
		protected System.Collections.Hashtable m_objConvertMap;
		/// <summary> User name</summary>
		protected System.Collections.Hashtable m_objItemUserID;
		/// <summary> System name</summary>
		protected System.Collections.Hashtable m_objItemSystemID;
		/// <summary> Item properties</summary>
		protected System.Collections.Hashtable m_objProperties;
		/// <summary> Item properties array</summary>
		protected ItemProperty[] m_objItemProperty = new ItemProperty[1];
		/// <summary> Each Item category name</summary>
		protected string[] m_strCategories = new string[1];
		/// <summary> The index</summary>
		protected int m_iIndex = - 1;
		/// <summary> Start time</summary>
		protected long m_lStartTime = - 1;
		/// <summary> Specified Key position</summary>
		protected int m_iKeyPosition = - 1;

		/// <summary> Constructor.
		/// </summary>
		public StatisticsProperty()
		{

			// Fills the attribute-name table before any XML is read, because each attribute in the
			// statistics files is turned into a numeric key through it.
			SetConvertList();
		}

		/// <summary> Clear confrontation table.</summary>
		public virtual void  DeleteConvertList()
		{

			// This also drops the attribute-name table, so attribute names cannot be turned into
			// keys again until SetConvertList runs.
			ClearConvertList();
			ClearPropertyTable();
			int iLoopCount = m_objItemProperty.Length;
			for (int i = 0; i < iLoopCount; i++)
			{
				if (m_objItemProperty[i] != null)
				{
					m_objItemProperty[i] = null;
				}
			}
		}


		/// <summary> Read an XML file of Statistics.</summary>
		/// <param name="strCategories">string[] Category</param>
		/// <param name="strDeviceName">string Device name</param>
		public virtual void  ReadStatisticsProperties(string[] strCategories, string strDeviceName)
		{

			// The index counter restarts here. Every item read from the common file takes the next
			// index, and EditProperties sizes the item array from the final count.
			m_strCategories = strCategories;
			string strPropFilePath = "/mivolix/xml/stat/statistics.xml";
			m_iIndex = - 1;

			StatisticsParser objParser = new StatisticsParser(1);
			System.Collections.Hashtable objCommonProperties = new System.Collections.Hashtable(0);
			System.Collections.Hashtable objDeviceProperties = new System.Collections.Hashtable(0);

			// The common file is read first so that it defines every item. The device file can
			// then only change items that already exist.
			objParser.ParseFile(strPropFilePath);
			objParser.ReadRootNode("Statistics");
			// "Common" is read before the device categories, and the items keep indexes in that
			// order.
			EditCommonProperties(objCommonProperties, objParser, "Common");
			int iLoopCnt = m_strCategories.Length;
			for (int i = 0; i < iLoopCnt; i++)
			{
				EditCommonProperties(objCommonProperties, objParser, m_strCategories[i]);
			}

			// The per-device file sits next to the common file and takes its name from the device
			// name, e.g. "Scanner" gives "/mivolix/xml/stat/Scanner.xml".
			strPropFilePath = "/mivolix/xml/stat/" + strDeviceName + ".xml";
			objParser.ParseFile(strPropFilePath);
			objParser.ReadRootNode("Device");
			EditDeviceProperties(objCommonProperties, objDeviceProperties, objParser, "Common");
			for (int i = 0; i < iLoopCnt; i++)
			{
				EditDeviceProperties(objCommonProperties, objDeviceProperties, objParser, m_strCategories[i]);
			}

			// This must run last, because it builds the lookup tables from both finished tables.
			EditProperties(objCommonProperties, objDeviceProperties);
		}

		/// <summary> Edit common property to the Hashtable of the argument using parser with
		/// assignment of the arguments.</summary>
		/// <param name="objHashTable">Hashtable Object for put item properties that edited</param>
		/// <param name="objParser">StatisticsParser Object of parser for editing</param>
		/// <param name="strCategory">string Category of properties for operation</param>
		protected virtual void  EditCommonProperties(System.Collections.Hashtable objHashTable, StatisticsParser objParser, string strCategory)
		{

			string strRetKey = null;
			string strGetItemName = null;
			string strGetAttribute = null;
			string strGetValue = null;
			int iItemKey = 0;
			string strRetDefine = null;
			objParser.MoveChildNode(strCategory);
			while (objParser.HasMoreNodes())
			{
				strGetItemName = objParser.GetCurrentAttributeValue("Name");
				// An item with an empty Value attribute uses its Name in its place.
				strGetValue = objParser.GetCurrentAttributeValue("Value");
				if (strGetValue.Equals(""))
				{
					strGetValue = strGetItemName;
				}
				// The index is consumed before the item is checked, so a later error still leaves
				// the counter advanced.
				ItemProperty item = new ItemProperty(m_iIndex = m_iIndex + 1, strGetItemName, strGetValue, strCategory);
				while (objParser.HasMoreNodeElements())
				{
					strGetAttribute = objParser.GetCurrentAttributeValue("Name");
					iItemKey = GetAttributeKey(strGetAttribute);
					item.SetProperties(iItemKey, objParser.GetCurrentAttributeValue("Value"));
				}
				// Keys have the form "Category.Name", e.g. "Common.HoursPoweredCount".
				strRetKey = EditKey(strCategory, strGetItemName);
				strRetDefine = item.GetConstID();
				// Every item must have an ID attribute, because the ID is the key used by
				// m_objProperties and the ID-based lookups.
				if (strRetDefine.Equals(""))
				{
					throw new PosControlException("ID isn't defined by a properties file.(" + strRetKey + ")", ErrorCode.Failure);
				}
				// A later item with the same category and name replaces the earlier entry under
				// this key.
				objHashTable[strRetKey] = item;
			}
			objParser.BackParentNode();
		}

		/// <summary> Edit property for this device to the Hashtable of the argument.
		/// Edit it by assignment of the arguments.</summary>
		/// <param name="objHashTable1">Hashtable Common properties</param>
		/// <param name="objHashTable2">Hashtable Object for put item properties that edited</param>
		/// <param name="objParser">StatisticsParser Object of parser for editing</param>
		/// <param name="strCategory">string Category of properties for operation</param>
		protected virtual void  EditDeviceProperties(System.Collections.Hashtable objHashTable1, System.Collections.Hashtable objHashTable2, StatisticsParser objParser, string strCategory)
		{

			objParser.MoveChildNode(strCategory);
			string strRetKey = null;
			string strGetAttribute = null;
			int iItemKey = 0;
			while (objParser.HasMoreNodes())
			{
				strRetKey = EditKey(strCategory, objParser.GetCurrentAttributeValue("Name"));
				// The device file changes the same ItemProperty object that is held in the common
				// table, so the change is seen through both tables.
				ItemProperty item = (ItemProperty) objHashTable1[strRetKey];
				if (item != null)
				{
					while (objParser.HasMoreNodeElements())
					{
						strGetAttribute = objParser.GetCurrentAttributeValue("Name");
						iItemKey = GetAttributeKey(strGetAttribute);
						item.SetProperties(iItemKey, objParser.GetCurrentAttributeValue("Value"));
					}
					objHashTable2[strRetKey] = item;
				}
				else
				{
					// A device file may only adjust items that the common file defines. An unknown
					// name stops the whole load.
					throw new PosControlException("This key isn't defined by common properties. .(" + strRetKey + ")", ErrorCode.Failure);
				}
			}
			objParser.BackParentNode();
		}

		/// <summary> Edit properties for operation.</summary>
		/// <param name="objHashTable1">Hashtable Common properties</param>
		/// <param name="objHashTable2">Hashtable Properties for this device</param>
		protected virtual void  EditProperties(System.Collections.Hashtable objHashTable1, System.Collections.Hashtable objHashTable2)
		{

			string strRetKey;
			int iIndex;
			string strRetCategory;
			m_objProperties = new System.Collections.Hashtable(0);
			m_objItemUserID = new System.Collections.Hashtable(0);
			m_objItemSystemID = new System.Collections.Hashtable(0);
			// The array is sized to the number of indexes handed out, so an item's index can be
			// used directly as its array slot.
			m_objItemProperty = new ItemProperty[m_iIndex + 1];

			var obj = objHashTable1.Keys.GetEnumerator();
			while (obj.MoveNext())
			{
				strRetKey = (string) obj.Current;
				// Where the device file has an entry, it takes precedence over the common entry.
				ItemProperty item = (ItemProperty) objHashTable2[strRetKey];
				if (item == null)
				{
					item = (ItemProperty) objHashTable1[strRetKey];
				}
				iIndex = item.GetIndex();
				int objIndex = iIndex;
				m_objItemProperty[iIndex] = item;
				// This maps the ID to the array slot. GetPropertyObjectID resolves through it.
				m_objProperties[item.GetConstID()] = objIndex;
				strRetCategory = item.GetCategory();
				string strRetSystemKey = new System.Text.StringBuilder().ToString();
				string strRetUserKey = new System.Text.StringBuilder().ToString();
				strRetUserKey = EditKey(strRetCategory, item.GetUserName());
				strRetSystemKey = EditKey(strRetCategory, item.GetSystemName());
				// There are two lookup steps. The user key gives the system key, and the system
				// key gives the ID.
				m_objItemUserID[strRetUserKey] = strRetSystemKey;
				m_objItemSystemID[strRetSystemKey] = item.GetConstID();
				// Common items are also registered under each device category, so a lookup by
				// "Category.Name" finds them without the caller trying "Common" as well.
				if (strRetCategory.Equals("Common"))
				{
					for (int j = 0; j < m_strCategories.Length; j++)
					{
						strRetUserKey = EditKey(m_strCategories[j], item.GetUserName());
						strRetSystemKey = EditKey(m_strCategories[j], item.GetSystemName());
						m_objItemUserID[strRetUserKey] = strRetSystemKey;
						m_objItemSystemID[strRetSystemKey] = item.GetConstID();
					}
				}
			}
		}

		/// <summary> Get the statistics data.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Name of Item</param>
		public virtual string GetStatisticsData(string strCategory, string strName)
		{

			string strResult = null;
			int index = GetIndex(strCategory, strName);
			int iDataType = GetDataType(strCategory, strName);
			long lValue;
			// A long value is held within these fixed bounds, not within the Int64 range.
			long overFlow = 128849018820L;
			long underFlow = - 128849018880L;
			switch (iDataType)
			{
				
				case 12:  // Data type is integer.
					// The reported figure is the stored value (kind 0) plus the saved value (kind
					// 2) minus the value at the last reset (kind 1). For example, 10 + 5 - 3 gives
					// 12.
					lValue = m_objItemProperty[index].ConvertInteger(0) + m_objItemProperty[index].ConvertInteger(2) - m_objItemProperty[index].ConvertInteger(1);
					// The result is clamped to the Int32 range. For example, a sum of 3000000000
					// is reported as 2147483647.
					if (lValue > System.Int32.MaxValue)
					{
						lValue = System.Int32.MaxValue;
					}
					else if (lValue < System.Int32.MinValue)
					{
						lValue = System.Int32.MinValue;
					}
					strResult = lValue.ToString();
					break;
				
				case 11:  // Data type is string.
					// A string item reports the first non-empty value among the current value
					// (kind 0), the saved value (kind 2) and the default value from the XML.
					strResult = m_objItemProperty[index].ConvertString(0);
					if (strResult.Length <= 0)
					{
						strResult = m_objItemProperty[index].ConvertString(2);
						if (strResult.Length <= 0)
						{
							strResult = GetDefaultValue(strCategory, strName);
						}
					}
					break;
				
				case 13:  // Data type is long.
					long result = m_objItemProperty[index].ConvertLong(0) + m_objItemProperty[index].ConvertLong(2) - m_objItemProperty[index].ConvertLong(1);
					if (result > overFlow)
					{
						result = overFlow;
					}
					else if (result < underFlow)
					{
						result = underFlow;
					}
					strResult = result.ToString();
					break;
				
				// For any other data type the result stays null.
				default:  // Other data type. Nothing.
					break;
				
			}
			return strResult;
		}


		/// <summary> Read the XML for save data.</summary>
		/// <param name="strFileName">string File path</param>
		public virtual void  ReadSaveData(string strFileName)
		{

			// Saved data is restored into kind 1 (the reset base) and kind 2 (the saved value).
			// Kind 0 is left unchanged.
			StatisticsParser objParser = new StatisticsParser(2);
			objParser.ParseFile(strFileName);
			objParser.ReadRootNode("SaveData");
			// "Common" is read first and then each device category. This is the same order
			// WriteSaveData writes them in.
			string[] strCategories = GetCommonPlusCategories();
			string strItemName = null;
			int iItmeIndex = - 1;
			string strGetName = null;
			string strGetValue = null;
			int iLoopCount = strCategories.Length;
			for (int i = 0; i < iLoopCount; i++)
			{
				objParser.MoveChildNode(strCategories[i]);
				while (objParser.HasMoreNodes())
				{
					strItemName = objParser.GetCurrentAttributeValue("Name");
					iItmeIndex = m_objItemSystemID[EditKey(strCategories[i], strItemName)] == null ? - 1 : GetIndex(strCategories[i], strItemName);
					// Items in the file that are not recognised are skipped, not treated as an
					// error.
					if (iItmeIndex == - 1)
					{
						continue;
					}
					while (objParser.HasMoreNodeElements())
					{
						strGetName = objParser.GetCurrentAttributeValue("Name");
						strGetValue = objParser.GetCurrentAttributeValue("Value");
						if (strGetName.Equals("Reset"))
						{
							m_objItemProperty[iItmeIndex].SetData(1, strGetValue);
						}
						if (strGetName.Equals("Save"))
						{
							m_objItemProperty[iItmeIndex].SetData(2, strGetValue);
						}
					}
				}
				objParser.BackParentNode();
			}
		}


		/// <summary> Write the XML for save date.</summary>
		/// <param name="strFileName">string File path</param>
		public virtual void  WriteSaveData(string strFileName)
		{

			int iItemIndex;
			string strItemName = null;
			StatisticsParser objShadowParser = new StatisticsParser(2);
			// The output document is built in memory with nesting levels 1 to 4 (SaveData,
			// Category, Item, Data). Each element is appended to its parent once its own children
			// are complete.
			objShadowParser.CreateEmptyDocument(4);
			objShadowParser.CreateElement(1, "SaveData");
			objShadowParser.SetAttribute(1, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
			objShadowParser.SetAttribute(1, "noNamespaceSchemaLocation", "savedata.xsd", "xsi", "http://www.w3.org/2001/XMLSchema-instance");

			StatisticsParser objParser = new StatisticsParser(1);
			string strFilePath = GetPropFileName();
			// Items are listed in the order of the common statistics file, not from the in-memory
			// tables. Only items with the Save flag are written.
			objParser.ParseFile(strFilePath);
			objParser.ReadRootNode("Statistics");

			string[] strCategories = GetCommonPlusCategories();
			int iLoopCountCategory = strCategories.Length;
			for (int i = 0; i < iLoopCountCategory; i++)
			{
				objShadowParser.CreateElement(2, "Category");
				objShadowParser.SetAttribute(2, "Name", strCategories[i]);
				objParser.MoveChildNode(strCategories[i]);
				while (objParser.HasMoreNodes())
				{
					strItemName = objParser.GetCurrentAttributeValue("Name");
					if (GetSaveXML(strCategories[i], strItemName))
					{
						iItemIndex = GetIndex(strCategories[i], strItemName);
						objShadowParser.CreateElement(3, "Item");
						objShadowParser.SetAttribute(3, "Name", strItemName);
						objShadowParser.CreateElement(4, "Data");
						objShadowParser.SetAttribute(4, "Name", "Reset");
						objShadowParser.SetAttribute(4, "Type", "String");
						// The reset base is written as it is, so ReadSaveData can restore it into
						// kind 1.
						objShadowParser.SetAttribute(4, "Value", m_objItemProperty[iItemIndex].ConvertString(1));
						objShadowParser.AppendNode(4);
						objShadowParser.CreateElement(4, "Data");
						objShadowParser.SetAttribute(4, "Name", "Save");
						objShadowParser.SetAttribute(4, "Type", "String");
						int dataType = GetDataType(strCategories[i], strItemName);
						// For numeric items only the saved kind-2 value is written, converted to
						// text.
						if (dataType == 12)
						{
							objShadowParser.SetAttribute(4, "Value", m_objItemProperty[iItemIndex].ConvertInteger(2).ToString());
						}
						else if (dataType == 13)
						{
							objShadowParser.SetAttribute(4, "Value", m_objItemProperty[iItemIndex].ConvertLong(2).ToString());
						}
						else
						{
							string wStr = m_objItemProperty[iItemIndex].ConvertString(2);
							// For strings, an empty saved value falls back to the current kind-0
							// value.
							if (wStr.Length <= 0)
							{
								wStr = m_objItemProperty[iItemIndex].ConvertString(0);
							}
							objShadowParser.SetAttribute(4, "Value", wStr);
						}
						objShadowParser.AppendNode(4);
						objShadowParser.AppendNode(3);
					}
				}
				objShadowParser.AppendNode(2);
				objParser.BackParentNode();
			}
			objShadowParser.AppendNode(1);
			// The document is written out only after every category has been appended.
			objShadowParser.Serialize("UTF-8", strFileName);
		}

		/// <summary> Get the categories for properties.</summary>
		public virtual string[] GetCategories()
		{
			return m_strCategories;
		}

		/// <summary> Returns a System name for statistics ID.</summary>
		/// <param name="iStatisticsID">int Statistics ID</param>
		public virtual string GetSystemName(int iStatisticsID)
		{
			string strStatisticsID = iStatisticsID.ToString();
			ItemProperty prop = GetPropertyObjectID(strStatisticsID);
			// An ID with no entry gives a placeholder item named "UNKNOWN", so this method does
			// not return null.
			return prop.GetSystemName();
		}

		/// <summary> Get a index.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		protected virtual int GetIndex(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetIndex();
		}

		/// <summary> Get a type.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual int GetDataType(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetDataType();
		}

		/// <summary> Get a define.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual string GetDefine(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetDefine();
		}

		/// <summary> Get a ConstID.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual string GetConstID(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetConstID();
		}

		/// <summary> Get a SaveXml flag.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		protected virtual bool GetSaveXML(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetSaveXML();
		}

		/// <summary> Get a ReadCommand.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual string GetReadCommand(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetReadCommand();
		}

		/// <summary> Get a Group.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual string GetGroup(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetGroup();
		}

		/// <summary> Get a CapRetrieve.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual bool GetCapRetrieve(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetCapRetrieve();
		}

		/// <summary> Get a CapUpdate.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual bool GetCapUpdate(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetCapUpdate();
		}

		/// <summary> Get a CapReset.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual bool GetCapReset(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetCapReset();
		}

		/// <summary> Get a Default value.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual string GetDefaultValue(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetDefaultValue();
		}

		/// <summary> Get a Failed value.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual string GetFailedValue(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetFailedValue();
		}

		/// <summary> Get a CountAt.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual string GetCountAt(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetCountAt();
		}

		/// <summary> Get a Surely.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		public virtual bool GetSurely(string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			return property.GetSurely();
		}

		/// <summary> Set the data.</summary>
		/// <param name="iKind">int Data kind</param>
		/// <param name="strValue">string Setting data</param>
		public virtual void  SetData(int iKind, string strCategory, string strName, string strValue)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			property.SetData(iKind, strValue);
		}

		/// <summary> Set the data.</summary>
		/// <param name="iKind">int Data kind</param>
		/// <param name="iValue">int Setting data</param>
		public virtual void  SetData(int iKind, string strCategory, string strName, int iValue)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			property.SetData(iKind, iValue);
		}

		/// <summary> Set the data.</summary>
		/// <param name="iKind">int Data kind</param>
		/// <param name="lValue">long Setting data</param>
		public virtual void  SetData(int iKind, string strCategory, string strName, long lValue)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			property.SetData(iKind, lValue);
		}

		/// <summary> Count the data.</summary>
		/// <param name="iKind">int Data kind</param>
		/// <param name="iValue">int Count data</param>
		public virtual void  CountData(int iKind, string strCategory, string strName, int iValue)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			property.CountData(iKind, iValue);
		}

		/// <summary> Count the data.</summary>
		/// <param name="iKind">int Data kind</param>
		/// <param name="lValue">long Count data</param>
		public virtual void  CountData(int iKind, string strCategory, string strName, long lValue)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			property.CountData(iKind, lValue);
		}

		/// <summary> Clear the data.</summary>
		/// <param name="iKind">int Data kind</param>
		public virtual void  Clear(int iKind, string strCategory, string strName)
		{
			ItemProperty property = GetPropertyObject(strCategory, strName);
			property.Clear(iKind);
		}

		/// <summary> Set the common properties of statistics data.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="objDataStruct">StatisticsDataStruct StatisticsDataStruct</param>
		public virtual void  SetCommonProperties(string strCategory, StatisticsDataStruct objDataStruct)
		{

			// Each fixed statistics ID is turned into its system name, and the value is then
			// written into kind 0 for this category.
			string strSystemName = GetSystemName(1001);
			SetData(0, strCategory, strSystemName, objDataStruct.GetUPOSVersion(false));

			strSystemName = GetSystemName(1002);
			SetData(0, strCategory, strSystemName, strCategory);

			strSystemName = GetSystemName(1003);
			SetData(0, strCategory, strSystemName, objDataStruct.GetManufacturerName());

			strSystemName = GetSystemName(1004);
			SetData(0, strCategory, strSystemName, objDataStruct.GetPhysicalName());

			strSystemName = GetSystemName(1005);
			SetData(0, strCategory, strSystemName, objDataStruct.GetSerialNumber());

			strSystemName = GetSystemName(1006);
			SetData(0, strCategory, strSystemName, objDataStruct.GetManufacturerDate());

			strSystemName = GetSystemName(1008);
			SetData(0, strCategory, strSystemName, objDataStruct.GetFirmwareVersion());

			strSystemName = GetSystemName(1007);
			SetData(0, strCategory, strSystemName, objDataStruct.GetDeviceRivision());

			strSystemName = GetSystemName(1009);
			SetData(0, strCategory, strSystemName, objDataStruct.GetInterfaceName());

			strSystemName = GetSystemName(1010);
			// This writes the computed figure back into kind 0, so the stored value matches what
			// is reported.
			string wStr = GetStatisticsData(strCategory, strSystemName);
			SetData(0, strCategory, strSystemName, wStr);

			strSystemName = GetSystemName(1011);
			// Power-on minutes are counted here unless the item is counted by the device
			// ("CountAt" is "Device").
			if (!GetCountAt(strCategory, strSystemName).Equals("Device"))
			{
				CountData(0, strCategory, strSystemName, GetHoursPoweredCount());
				// The start time moves forward once the minutes are counted, so the same minutes
				// are not added again on the next call.
				ResetStartTime();
			}
		}

		/// <summary> Returns a user name list by category name.</summary>
		/// <param name="strCategory">string Category name</param>
		public virtual System.Collections.ArrayList GetCategoryUserNames(string strCategory)
		{

			System.Collections.ArrayList list = new System.Collections.ArrayList(10);
			for (int i = 0; i < m_objItemProperty.Length; i++)
			{
				string category = m_objItemProperty[i].GetCategory();
				// Common items belong to every category, so their user names are listed for each
				// one.
				if (category.Equals(strCategory) || category.Equals("Common"))
				{
					list.Add(m_objItemProperty[i].GetUserName());
				}
			}
			return list;
		}

		/// <summary> Get the item properties array.</summary>
		public virtual System.Collections.IEnumerator GetPropElements()
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList(10);
			for (int i = 0; i < m_objItemProperty.Length; i++)
			{
				list.Add(m_objItemProperty[i]);
			}
			return list.GetEnumerator();
		}

		/// <summary> Get a property file name.</summary>
		public virtual string GetPropFileName()
		{
			string STATISTICS_PROP_FILE_PATH = "/mivolix/xml/stat/statistics.xml";
			return STATISTICS_PROP_FILE_PATH;
		}

		/// <summary> Set a start time.</summary>
		public virtual void  SetStartTime()
		{
			// The start time is set only once. The value -1 means it has not been started.
			if (m_lStartTime >= 0)
			{
				return ;
			}
			// Ticks are in units of 100 ns, so dividing by 10000 gives milliseconds.
			m_lStartTime = DateTime.Now.Ticks / 10000;
		}

		/// <summary> Reset a start time.</summary>
		public virtual void  ResetStartTime()
		{
			// Nothing happens if timing was never started.
			if (m_lStartTime < 0)
			{
				return ;
			}

			long currTime = DateTime.Now.Ticks / 10000;
			long elapsedTime = 0;

			if (currTime >= m_lStartTime)
			{
				elapsedTime = currTime - m_lStartTime;
			}
			else
			{
				elapsedTime = System.Int64.MaxValue - m_lStartTime + currTime;
			}
			long elapsedMin = elapsedTime / (1000 * 60); 
			if (elapsedMin != 0)
			{
				elapsedTime = elapsedTime % (1000 * 60);
			}
			
			m_lStartTime = currTime - (elapsedTime);
		}

		/// <summary> Get minutes elapsed since power-up.</summary>
		public virtual int GetHoursPoweredCount()
		{
			// The result is 0 until SetStartTime has been called.
			if (m_lStartTime < 0)
			{
				return 0;
			}
			
			if (m_lStartTime == 0)
			{
				m_lStartTime = DateTime.Now.Ticks / 10000;
			}

			long currTime = DateTime.Now.Ticks / 10000;
			long elapsedTime = 0;

			if (currTime >= m_lStartTime)
			{
				elapsedTime = currTime - m_lStartTime;
			}
			else
			{
				elapsedTime = 0;
			}
			// Milliseconds are turned into whole minutes, rounded down. For example, 150000 ms
			// gives 2.
			return (int) (elapsedTime / (1000 * 60));
		}

		/// <summary> Returns a date of installation.</summary>
		public virtual string GetInstallDate()
		{

			string DATE_FORMAT = "yyyy-MM-dd";
			// This returns the current local date as "yyyy-MM-dd", for example 2024-03-15, not a
			// stored date.
			String dateTime = DateTime.Now.ToString(DATE_FORMAT);
			return dateTime;
		}

		/// <summary> Returns a categories about common property plus each category.</summary>
		public virtual string[] GetCommonPlusCategories()
		{

			// "Common" is always at index 0, followed by the categories in the order they were
			// given.
			string[] objCategory = new string[m_strCategories.Length + 1];
			objCategory[0] = new System.Text.StringBuilder("Common").ToString();
			int iLength = m_strCategories.Length;
			for (int i = 0; i < iLength; i++)
			{
				objCategory[i + 1] = new System.Text.StringBuilder(m_strCategories[i]).ToString();
			}
			return objCategory;
		}

		/// <summary> Convert key name to system name.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strUserName">string User name</param>
		public virtual string ConvertSystemName(string strCategory, string strUserName)
		{

			string strEditKey = EditKey(strCategory, strUserName);
			string strRetID = (string) m_objItemUserID[strEditKey];
			// This resolves the user name to the system key and then to the ID. A name that is not
			// mapped comes back unchanged.
			String strRetSysName = strRetID == null ? null : (String) m_objItemSystemID[strRetID];
			if (strRetSysName == null)
			{
				return strUserName;
			}
			ItemProperty prop = GetPropertyObjectID(strRetSysName);
			return prop.GetSystemName();
		}

		/// <summary> Update the Item Properties.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		/// <param name="strItemName">string Property item name</param>
		/// <param name="strValue">string Value</param>
		public virtual void  UpdateItemProperty(string strCategory, string strName, string strItemName, string strValue)
		{

			int iAttributeKey = GetAttributeKey(strItemName);
			ItemProperty property = GetPropertyObject(strCategory, strName);
			property.SetProperties(iAttributeKey, strValue);
		}

		/// <summary> Returns a Property Object by user name.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		protected virtual ItemProperty GetPropertyObject(string strCategory, string strName)
		{
			string strRetKey = EditKey(strCategory, strName);
			// If the name is not found, a new placeholder item with index 0 is returned. Data
			// written to it is not stored in the tables.
			string strRetID = (string) m_objItemSystemID[strRetKey];
			if (strRetID == null)
			{
				ItemProperty property_0 = new ItemProperty(0, strName, strName, strCategory);
				return property_0;
			}
			return GetPropertyObjectID(strRetID);
		}

		/// <summary> Returns a system name from ConstID.</summary>
		/// <param name="strID">string Property ID</param>
		protected virtual ItemProperty GetPropertyObjectID(string strID)
		{
			// An ID that is not found gives a new "UNKNOWN" placeholder, so callers never get
			// null.
			object objItemData = m_objProperties[strID];
			if (objItemData == null)
			{
				ItemProperty property = new ItemProperty(0, "UNKNOWN", "UNKNOWN", "UNKNOWN");
				return property;
			}
			int ind = (int) objItemData;
			return m_objItemProperty[ind];
		}

		/// <summary> Edit properties key for contain ItemProperty object.</summary>
		/// <param name="strCategory">string Category name</param>
		/// <param name="strName">string Property name</param>
		protected virtual string EditKey(string strCategory, string strName)
		{
			// The category and name are joined with a dot. The same format is used for every table
			// key.
			string strResult = strCategory + "." + strName;
			return strResult;
		}

		/// <summary> Get the attribute key.</summary>
		/// <param name="strAttributeKey">string Attribute key</param>
		protected virtual int GetAttributeKey(string strAttributeKey)
		{

			int iRet = 0;
			int iKey = (int) m_objConvertMap[strAttributeKey];
			iRet = iKey;
			return iRet;
		}

		/// <summary> Set the properties list.</summary>
		protected virtual void  SetConvertList()
		{

			AddConvertList(101, "ID");
			AddConvertList(102, "Group");
			AddConvertList(103, "Type");
			AddConvertList(104, "Define");
			AddConvertList(105, "Count");
			AddConvertList(106, "Retrieve");
			AddConvertList(107, "Update");
			AddConvertList(108, "Reset");
			AddConvertList(109, "Save");
			AddConvertList(110, "Default");
			AddConvertList(111, "Failed");
			AddConvertList(112, "ReadCommand");
			AddConvertList(113, "UpdateCommand");
			AddConvertList(114, "ResetCommand");
			AddConvertList(115, "Surely");
		}

		/// <summary> Add the convert key to list.</summary>
		/// <param name="iAttributeKey">int Attribute key value</param>
		/// <param name="strAttributeKey">string Attribute key name</param>
		protected virtual void  AddConvertList(int iAttributeKey, string strAttributeKey)
		{

			if (m_objConvertMap == null)
			{
				m_objConvertMap = new System.Collections.Hashtable(0);
			}
			// When the same attribute name is added twice, the first mapping is kept.
			if (!m_objConvertMap.ContainsKey(strAttributeKey))
			{

				m_objConvertMap[strAttributeKey] = iAttributeKey;
			}
		}

		/// <summary> Clear the convert Map.</summary>
		protected virtual void  ClearConvertList()
		{

			if (m_objConvertMap != null)
			{
				m_objConvertMap.Clear();
				m_objConvertMap = null;
			}
		}

		/// <summary> Clear the property tables.</summary>
		protected virtual void  ClearPropertyTable()
		{

			if (m_objItemUserID != null)
			{
				m_objItemUserID.Clear();
				m_objItemUserID = null;
			}

			if (m_objItemSystemID != null)
			{
				m_objItemSystemID.Clear();
				m_objItemSystemID = null;
			}

			if (m_objProperties != null)
			{
				m_objProperties.Clear();
				m_objProperties = null;
			}
		}

		/// <summary> Get the Specified Key Position.</summary>
		public virtual int GetKeyPosition()
		{
			return m_iKeyPosition;
		}

		/// <summary> Set the Specified Key Position.</summary>
		/// <param name="iKeyPosition">
		/// Specified Key Position 
		/// SetStatisticsProperties()指定の戻値
		/// </param>
		public virtual void  SetKeyPosition(int iKeyPosition)
		{
			m_iKeyPosition = iKeyPosition;
		}
	}
}
