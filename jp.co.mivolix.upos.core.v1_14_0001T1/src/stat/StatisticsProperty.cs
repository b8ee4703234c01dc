using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	/// <summary>
	/// Holds the statistics item definitions read from the XML files and the per-item values.
	/// Lookups go from "Category.UserName" to "Category.SystemName" to the statistics ID to the
	/// index into m_objItemProperty.
	/// </summary>
	public class StatisticsProperty
	{
		//Hashtable  shows the property because the stat file is read.
		protected Hashtable m_objConvertMap;
	
		// User name and ID that were changed with "users" is the property that 
		// system use in keeping 'sorting in alphabetical order. 
		protected Hashtable m_objItemUserID;

		// ID change that system uses into PropertyObject
		protected Hashtable m_objItemSystemID;

		// It is the hash table that maps a statistics ID to ItemProperty.
		// The key is the statistics ID and the value is the index into m_objItemProperty.
		// This hash table keeps 'Statistics.xml' and the property that read.
		protected Hashtable m_objProperties;

		// The Property of each item
		protected ItemProperty[] m_objItemProperty = new ItemProperty[1];
	
		// It is Device category and Common category.
		protected string[] m_strCategories = new string[1];
	
		// index about ItemProperty
		protected int m_iIndex = -1;
	
		// The machine time when a printer began to install is saved.
		protected long m_lStartTime = - 1;

		// Position of the KeyName for using with category name in the SetData method.
		// The control of POS specifies this position and the category name corresponds 
		// to the key name.
		// When the control of POS doesn't use the key name, It becomes -1 (default value.)
		protected int m_iKeyPosition = - 1;

		// Constructor
		public StatisticsProperty()
		{
			// Call the conversion map settings.
			SetConvertList();
		} //StatisticsProperty()

		//******************************************************
		// public Function
		//******************************************************
	
		// This method clears the HashMap of the attribute key
		public virtual void DeleteConvertList()
		{
			// After this call m_objConvertMap is null, so GetAttributeKey fails until
			// SetConvertList runs again, and ReadStatisticsProperties cannot be called.
			ClearConvertList();

			// The lookup tables become null, so any Get or Set by category and name throws until
			// the properties are read again.
			ClearPropertyTable();

			int iLength = m_objItemProperty.Length;
			for (int iCnt = 0; iCnt < iLength; iCnt++)
			{
				if (m_objItemProperty[iCnt] != null)
				{
					m_objItemProperty[iCnt] = null;
				}
			}
		} //DeleteConvertList()
	
		// The file of the following setting values is read in this method.
		// A common property file
		// A setting value peculiar to a printer
		// Device
		// Read the following properties in this case
		// group 0
		// group 1
		// group 2
		// group 3
		// group 4
		public virtual void ReadStatisticsProperties(string[] strCategories, string strDeviceName)
		{
			// Category setting
			m_strCategories = strCategories;

			// The propertie file when a common setting value is read and 
			// the file when a setting value peculiar to a printer is read 
			// are prescribed.
			string strFileName = "/mivolix/xml/stat/statistics.xml";
			
			// Number of the setting datum of the attribute is assigned.
			m_iIndex = - 1;
			
			// Common items are read before device items, because the device file may only refine
			// items that the common file already defined.
			StatisticsParser objParser = new StatisticsParser(1);
		
			// objHashTable1 holds every item from the common file, keyed "Category.Name".
			// objHashTable2 holds the items that the device file also names.
			Hashtable objHashTable1 = new Hashtable();
			Hashtable objHashTable2 = new Hashtable();

			// Analyze a common property file.

			objParser.ParseFile(strFileName);
			objParser.ReadRootNode("Statistics");
			EditCommonProperties(objHashTable1, objParser, "Common");
			// m_iIndex keeps counting across all categories, so each item gets a unique index and
			// the array in EditProperties is sized m_iIndex + 1.
			for (int iCnt = 0; iCnt < m_strCategories.Length; iCnt++)
			{
				EditCommonProperties(objHashTable1, objParser, m_strCategories[iCnt]);
			}

			// A device name with no matching file makes ParseFile fail, so reading stops before
			// EditProperties and the old tables stay in place.
			strFileName = "/mivolix/xml/stat/" + strDeviceName + ".xml";
			
			//Analyze a method peculiar to a printer.
			objParser.ParseFile(strFileName);
			objParser.ReadRootNode("Device");
			EditDeviceProperties(objHashTable1, objHashTable2, objParser, "Common");
			for (int iCnt = 0; iCnt < m_strCategories.Length; iCnt++)
			{
				EditDeviceProperties(objHashTable1, 
					objHashTable2, objParser, m_strCategories[iCnt]);
			}
			//A setting value is set.
			EditProperties(objHashTable1, objHashTable2);
		} //ReadStatisticsProperties()
	
		// Each design value acquires it with the file of Key Value Pairs.
		protected virtual void EditCommonProperties(Hashtable objHashTable,
			StatisticsParser objParser, string strCategory)
		{
			string strKey;
			string strName = null;
			string strValue = null;
			string strAttributeKey;
			int iAttributeKey = 0;
			
			objParser.MoveChildNode(strCategory);
			
			while (objParser.HasMoreNodes())
			{
				strName = objParser.GetCurrentAttributeValue("Name");
				strValue = objParser.GetCurrentAttributeValue("Value");
				// A missing Value means the user name is the same as the system name. Example:
				// Name="Count" gives the user name "Count".
				if (strValue.Equals(""))
				{
					strValue = strName;
				}

				// The index is taken even if the item later throws for lacking an ID, so the
				// indexes stay dense only when every item is valid.
				m_iIndex ++;
				ItemProperty objProperty = new ItemProperty(
					m_iIndex, strName, strValue, strCategory);
				while (objParser.HasMoreNodeElements())
				{
					strAttributeKey = objParser.GetCurrentAttributeValue("Name");
					// Throws InvalidCastException on a NullReferenceException (cast of null) for
					// an attribute name that is not in the conversion list.
					iAttributeKey = GetAttributeKey(strAttributeKey);
					objProperty.SetProperties(iAttributeKey
						, objParser.GetCurrentAttributeValue("Value"));
				}
				// Do a save of the setting value, do to only HashTable.
				strKey = EditKey(strCategory, strName);

				// Every item needs an ID, because m_objProperties and m_objItemSystemID are keyed
				// by it.
				if (objProperty.GetConstID().Equals(""))
				{
					throw new PosControlException("ID isn't defined by a properties file.(" + strKey + ")", ErrorCode.Failure);
				}
				// A repeated name in the same category replaces the earlier entry, but its index
				// was still used up, so that array slot stays null.
				objHashTable[strKey] = objProperty;
			}
			objParser.BackParentNode();
		} //EditCommonProperties()
	
		// The property was handed by the file to each printer.
		protected virtual void EditDeviceProperties(Hashtable objHashTable1,
			Hashtable objHashTable2, StatisticsParser objParser, string strCategory)
		{
			
			objParser.MoveChildNode(strCategory);
			
			string strKey;
			string strAttributeKey;
			int iAttributeKey = 0;
			
			while (objParser.HasMoreNodes())
			{
				strKey = EditKey(strCategory, objParser.GetCurrentAttributeValue("Name"));
				// The device file cannot add new items. It can only change attributes of items
				// defined in the common file.
				ItemProperty objProperty = (ItemProperty) objHashTable1[strKey];
				if (objProperty != null)
				{
					while (objParser.HasMoreNodeElements())
					{
						strAttributeKey = objParser.GetCurrentAttributeValue("Name");
						iAttributeKey = GetAttributeKey(strAttributeKey);
						objProperty.SetProperties(iAttributeKey
							, objParser.GetCurrentAttributeValue("Value"));
					}
					// Both tables refer to the same object, so the attributes are already changed
					// in objHashTable1 as well. objHashTable2 only marks which items the device
					// file touched.
					objHashTable2[strKey] = objProperty;
				}
				else
				{
					throw new PosControlException("This key isn't defined by common properties. .(" + strKey + ")", ErrorCode.Failure);
				}
			}
			objParser.BackParentNode();
		} //EditDeviceProperties()
	
		// From "Category.Name" the property is managed.
		protected virtual void EditProperties(Hashtable objHashTable1, Hashtable objHashTable2)
		{
			string strKey;
			int iIndex = 0;
			string strCategory;
		
			m_objProperties = new Hashtable();
			m_objItemUserID = new Hashtable();
			m_objItemSystemID = new Hashtable();
			// Any index that no entry in objHashTable1 fills stays null, and GetCategoryUserNames
			// would fail on that slot.
			m_objItemProperty = new ItemProperty[m_iIndex + 1];
			
			System.Collections.IEnumerator iterator = objHashTable1.Keys.GetEnumerator();
			
			while (iterator.MoveNext())
			{
				strKey = (string) iterator.Current;
				ItemProperty objProperty = (ItemProperty) objHashTable2[strKey];
				if (objProperty == null)
				{
					objProperty = (ItemProperty) objHashTable1[strKey];
				}
				
				iIndex = objProperty.GetIndex();
				int iIntegerWrapper = iIndex;
				m_objItemProperty[iIndex] = objProperty;
				// The key is the statistics ID, so two items with the same ID leave only the last
				// one reachable by ID.
				m_objProperties[objProperty.GetConstID()] = iIntegerWrapper;
				
				strCategory = objProperty.GetCategory();
				
				StringBuilder objUserSID = new StringBuilder();
				
				string strNewKey;
				objUserSID.Length = 0;
				
				// Registration of Common category
				strNewKey = EditKey(strCategory, objProperty.GetUserName());
				// A StringBuilder is reused for the key. It is cleared before each use so keys do
				// not run together.
				objUserSID.Append(EditKey(strCategory, objProperty.GetSystemName()));
				m_objItemUserID[strNewKey] = objUserSID.ToString();
				m_objItemSystemID[objUserSID.ToString()] = objProperty.GetConstID();

				// System name is registered by Common considering it.
				if (strCategory.Equals("Common"))
				{
					// A Common item is also registered under each device category, so it can be
					// found as "<Category>.<UserName>" too.
					for (int iCnt = 0; iCnt < m_strCategories.Length; iCnt++)
					{
						strNewKey = EditKey(m_strCategories[iCnt], objProperty.GetUserName());
						objUserSID.Length = 0;
						objUserSID.Append(EditKey(m_strCategories[iCnt], objProperty.GetSystemName()));
						m_objItemUserID[strNewKey] = objUserSID.ToString();
						m_objItemSystemID[objUserSID.ToString()] = objProperty.GetConstID();
					}
				}
			}
		} //EditProperties()
	
		// The statistics information is acquired from a device.
		public virtual string GetStatisticsData(string strCategory, string strName)
		{
			string strValue = null;

			// Search where a setting value exists.
			int iIndex = GetIndex(strCategory, strName);
			// A type value of acquisition is acquired.
			int iIntType = GetDataType(strCategory, strName);
			// Result assignment
			long lResult;
			// 11 is a string, 12 is an int and 13 is a long. Any other type returns null.
			switch (iIntType)
			{
					// Int type disposal
				
				case 12: 
					// The reported value is current (0) plus saved (2) minus reset (1). It is
					// worked out in a long and then clamped to the int range. Example: 5 + 10 - 3
					// = 12.
					lResult = (m_objItemProperty[iIndex].ConvertInteger(0) + m_objItemProperty[iIndex].ConvertInteger(2) - m_objItemProperty[iIndex].ConvertInteger(1));
					if (lResult > 2147483647)
					{
						lResult = 2147483647; // =Integer.MAX_VALUE
					}
					else if (lResult < - 2147483648)
					{
						lResult = - 2147483648; // =Integer.MIN_VALUE
					}
					
					strValue = lResult.ToString();
					break;
				
					// The String type disposal
				
				case 11: 
					// The value of xml is substituted.
					strValue = m_objItemProperty[iIndex].ConvertString(0);
					// For strings the first non-empty value wins, in this order: current (0),
					// saved (2), then the Default attribute.
					if (strValue.Length <= 0)
					{
						// Update is acquired from a device.
						strValue = m_objItemProperty[iIndex].ConvertString(2);
						if (strValue.Length <= 0)
						{
							// If it is impossible to acquire it, Fail is substituted. 
							strValue = GetDefaultValue(strCategory, strName);
						}
					}
					break;
				
					// Long type disposal
				
				case 13: 
					// lResult is clamped here but never written out. The string is built from
					// lTempResult as it stands.
					long lMaxResult = 128849018820L;
					long lMinResult = - 128849018880L;
					long lTempResult = (m_objItemProperty[iIndex].ConvertLong(0) + m_objItemProperty[iIndex].ConvertLong(2) - m_objItemProperty[iIndex].ConvertLong(1));
					if (lTempResult > lMaxResult)
					{
						lResult = lMaxResult;
					}
					else if (lTempResult < lMinResult)
					{
						lResult = lMinResult;
					}
					
					strValue = lTempResult.ToString();
					break;
			}
			return strValue;
		} //GetStatisticsData()
	
		// Statistics data is read from a file.
		public virtual void ReadSaveData(string strFileName)
		{
			StatisticsParser objParser = new StatisticsParser(2);
			objParser.ParseFile(strFileName);
			objParser.ReadRootNode("SaveData");
			// Common comes first, matching the order that WriteSaveData writes the categories in.
			string[] strCategories = GetCommonPlusCategories();
			string strName = null;
			int iIndex = - 1;
			string strValue = null;
		
			for (int iCnt = 0; iCnt < strCategories.Length; iCnt++)
			{
				objParser.MoveChildNode(strCategories[iCnt]);
			
				while (objParser.HasMoreNodes())
				{
					strName = objParser.GetCurrentAttributeValue("Name");
					iIndex = m_objItemSystemID[EditKey(strCategories[iCnt], strName)] == null ? - 1 : GetIndex(strCategories[iCnt], strName);
				
					// Saved items that are not defined any more are skipped instead of making the
					// load fail.
					if (iIndex == - 1)
					{
						continue;
					}
				
					while (objParser.HasMoreNodeElements())
					{
						string strTempName = objParser.GetCurrentAttributeValue("Name");
						strValue = objParser.GetCurrentAttributeValue("Value");
						if (strTempName.Equals("Reset"))
						{
							// Only Reset (1) and Save (2) are restored from the file. The current
							// value (0) always starts fresh.
							m_objItemProperty[iIndex].SetData(1, strValue);
						}
						if (strTempName.Equals("Save"))
						{
							m_objItemProperty[iIndex].SetData(2, strValue);
						}
					}
				}
				objParser.BackParentNode();
			}
		} //ReadSaveData()

		// The statistics data is written in a file.
		public virtual void WriteSaveData(string strFileName)
		{
			StatisticsParser objSaveParser = new StatisticsParser(2);

			objSaveParser.CreateEmptyDocument(4);
			objSaveParser.CreateElement(1, "SaveData");
			objSaveParser.SetAttribute(1, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
			objSaveParser.SetAttribute(1, "noNamespaceSchemaLocation", "savedata.xsd", 
				"xsi", "http://www.w3.org/2001/XMLSchema-instance");

			// The save file follows the order of statistics.xml, and only items whose Save
			// attribute is true are written.
			StatisticsParser objStatParser = new StatisticsParser(1);
			string strPropFilename = GetPropFileName();
			objStatParser.ParseFile(strPropFilename);
			objStatParser.ReadRootNode("Statistics");
string[] strCategories = GetCommonPlusCategories();
int iLength = strCategories.Length;
			for (int iCnt = 0; iCnt < iLength; iCnt ++)
			{
				objSaveParser.CreateElement(2, "Category");
				objSaveParser.SetAttribute(2, "Name", 
					strCategories[iCnt]);
				
				objStatParser.MoveChildNode(strCategories[iCnt]);
				while (objStatParser.HasMoreNodes())
				{
					string strTempAttrValue = objStatParser.GetCurrentAttributeValue("Name");
					// Device-only categories must also appear as child nodes of statistics.xml,
					// otherwise MoveChildNode finds nothing to walk.
					if (GetSaveXML(strCategories[iCnt], strTempAttrValue))
					{
						int iIndex = GetIndex(strCategories[iCnt], 
							strTempAttrValue);
						objSaveParser.CreateElement(3, "Item");
						objSaveParser.SetAttribute(3, "Name", 
							strTempAttrValue);
						
						objSaveParser.CreateElement(4, "Data");
						objSaveParser.SetAttribute(4, "Name", "Reset");
						objSaveParser.SetAttribute(4, "Type", "String");
						objSaveParser.SetAttribute(4, "Value", 
							m_objItemProperty[iIndex].ConvertString(1));
						objSaveParser.AppendNode(4);
						
						objSaveParser.CreateElement(4, "Data");
						objSaveParser.SetAttribute(4, "Name", "Save");
						objSaveParser.SetAttribute(4, "Type", "String");
						
						int iDataType = GetDataType(strCategories[iCnt], 
							strTempAttrValue);
						
						// Numeric types write only the saved part (2), without the current value.
						// String types fall back to the current value (0) when the saved one is
						// empty.
						if (iDataType == 12)
						{
							objSaveParser.SetAttribute(4, "Value", 
								System.Convert.ToString(m_objItemProperty[iIndex].
								ConvertInteger(2)));
						}
						else if (iDataType == 13)
						{
							objSaveParser.SetAttribute(4, "Value", 
								System.Convert.ToString(m_objItemProperty[iIndex].ConvertLong(2)));
						}
						else
						{
							string strTempValue = m_objItemProperty[iIndex].ConvertString(2);
							if (strTempValue.Length <= 0)
							{
								strTempValue = m_objItemProperty[iIndex].ConvertString(0);
							}
							objSaveParser.SetAttribute(4, "Value", 
								strTempValue);
						}
						objSaveParser.AppendNode(4);
						objSaveParser.AppendNode(3);
					}
				}
				objSaveParser.AppendNode(2);
				objStatParser.BackParentNode();
			}
			objSaveParser.AppendNode(1);
			// The parent elements are appended only after their children are complete. This way
			// each level is attached once, at the end.
			objSaveParser.Serialize("UTF-8", strFileName);
		} //WriteSaveData()

		// Category information is acquired..
		public virtual string[] GetCategories()
		{
			return m_strCategories;
		} //GetCategories()

		// The system name of the object is acquired from the statistics code.. 
		public virtual string GetSystemName(int iStatisticsID)
		{
			String strStatID = iStatisticsID.ToString();
			// An unknown ID falls back to the UNKNOWN placeholder item instead of throwing.
			return GetPropertyObjectID(strStatID).GetSystemName();
		} //GetSystemName()

		// Category and Key Name is converted into information on array. 
		protected virtual int GetIndex(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetIndex();
		} //GetIndex()
	
		// Type information is acquired.
		public virtual int GetDataType(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetDataType();
		} //GetDataType()
	
		// A defined value is acquired.
		public virtual string GetDefine(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetDefine();
		} //GetDefine()
	
		// A statistics code is acquired. 
		public virtual string GetConstID(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetConstID();
		} //GetConstID()

		// Statistics write value is acquired.
		protected virtual bool GetSaveXML(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetSaveXML();
		} //GetSaveXML()

		// An acquisition command is acquired.
		// When it doesn't exist, null is returned.
		public virtual string GetReadCommand(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetReadCommand();
		} //GetReadCommand()

		// A grouping character string is acquired. 
		public virtual string GetGroup(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetGroup();
		} //GetGroup()
	
		// A setting value of the acquisition possibility of the value is acquired.. 
		public virtual bool GetCapRetrieve(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetCapRetrieve();
		} //GetCapRetrieve()
	
		// A setting value of whether to be able to update the value is acquired.. 
		public virtual bool GetCapUpdate(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetCapUpdate();
		} //GetCapUpdate()
	
		// A setting value of the reset possibility of the value is acquired.. 
		public virtual bool GetCapReset(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetCapReset();
		} //GetCapReset()
	
		// A value acquired when it cannot acquire it is acquired.. 
		public virtual string GetDefaultValue(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetDefaultValue();
		} //GetDefaultValue()
	
		// A Fail value is acquired. 
		public virtual string GetFailedValue(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetFailedValue();
		} //GetFailedValue()
	
		// A method of a count is acquired.
		public virtual string GetCountAt(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetCountAt();
		} //GetCountAt()
	
		// Whether it can set it even when Status=false is set.
		public virtual bool GetSurely(string strCategory, string strName)
		{
			return GetPropertyObject(strCategory, strName).GetSurely();
		} //GetSurely()
	
		// Besides Save of data and Reset, it is necessary, too, so that Update of the data can set it. 
		public virtual void SetData(int iKind, string strCategory, 
			string strName, string strValue)
		{
			// For an unknown category or name, the value goes into a new placeholder object and is
			// dropped without any error.
			GetPropertyObject(strCategory, strName).SetData(iKind, strValue);
		} //SetData()
	
		// Acquisition data of the Int type is set.
		public virtual void SetData(int iKind, string strCategory, 
			string strName, int iValue)
		{
			GetPropertyObject(strCategory, strName).SetData(iKind, iValue);
		} //SetData()
	
		// Acquisition data of the Long type is set.
		public virtual void SetData(int iKind, string strCategory, 
			string strName, long lValue)
		{
			GetPropertyObject(strCategory, strName).SetData(iKind, lValue);
		} //SetData()

		// Counter value of the Int type is set.
		public virtual void CountData(int iKind, string strCategory, 
			string strName, int iValue)
		{
			GetPropertyObject(strCategory, strName).CountData(iKind, iValue);
		} //CountData()
	
		// Counter value of the Long type is set.
		public virtual void CountData(int iKind, string strCategory, 
			string strName, long lValue)
		{
			GetPropertyObject(strCategory, strName).CountData(iKind, lValue);
		} //CountData()

		// It is cleared by the value of each ones that become a subject.
		public virtual void Clear(int iKind, string strCategory, string strName)
		{
			GetPropertyObject(strCategory, strName).Clear(iKind);
		} //Clear()
	
		// A common statistics value is set.
		public virtual void SetCommonProperties(string strCategory, StatisticsDataStruct objDataStruct)
		{
			// UPOSVersion
			string strName = GetSystemName(1001);
			SetData(0, strCategory, strName, objDataStruct.GetUPOSVersion(true));
		
			// Common
			strName = GetSystemName(1002);
			SetData(0, strCategory, strName, strCategory);
		
			// MFNumber
			strName = GetSystemName(1003);
			SetData(0, strCategory, strName, objDataStruct.GetManufacturerName());
		
			// PhysicalName
			strName = GetSystemName(1004);
			SetData(0, strCategory, strName, objDataStruct.GetPhysicalName());
		
			// SerialNumber
			strName = GetSystemName(1005);
			SetData(0, strCategory, strName, objDataStruct.GetSerialNumber());
		
			// ProductionDate
			strName = GetSystemName(1006);
			SetData(0, strCategory, strName, objDataStruct.GetManufacturerDate());
		
			// FirmwareVersion
			strName = GetSystemName(1008);
			SetData(0, strCategory, strName, objDataStruct.GetFirmwareVersion());
		
			// DevelopmentVersion
			strName = GetSystemName(1007);
			SetData(0, strCategory, strName, objDataStruct.GetDeviceRivision());
			
			// InterfaceName
			strName = GetSystemName(1009);
			SetData(0, strCategory, strName, objDataStruct.GetInterfaceName());
		
			// InitialDate
			strName = GetSystemName(1010);
			// The current InitialDate value is read and written back as the current value. The
			// stored date is taken as it is, not rebuilt here.
			string strEditName = GetStatisticsData(strCategory, strName);

		
			SetData(0, strCategory, strName, strEditName);
		
			// HoursPowerTime
			strName = GetSystemName(1011);
			// When the Count attribute is "Device", the device reports the powered time itself, so
			// the host clock is not counted.
			if (!GetCountAt(strCategory, strName).Equals("Device"))
			{
				CountData(0, strCategory, strName, GetHoursPoweredCount());
				// The start time is moved forward by the minutes just counted, so the next call
				// only counts new time.
				ResetStartTime();
			}
		} //SetCommonProperties()
	
		// The Array of the USER name is acquired..
		public virtual ArrayList GetCategoryUserNames(string strCategory)
		{
			ArrayList names = new ArrayList(10);
			int iLength = m_objItemProperty.Length;
			for (int iCnt = 0; iCnt < iLength; iCnt++)
			{
				// Throws if any slot is null. See the note in EditProperties.
				string strTempCtg = m_objItemProperty[iCnt].GetCategory();
				if (strTempCtg.Equals(strCategory) || strTempCtg.Equals("Common"))
				{
					names.Add(m_objItemProperty[iCnt].GetUserName());
				}
			}
			return names;
		} //GetCategoryUserNames()

		// The Array of the ItemProperty object is acquired..
		public virtual System.Collections.IEnumerator GetPropElements()
		{
			ArrayList propGroup = new ArrayList(10);
			int iLength = m_objItemProperty.Length;
			for (int iCnt = 0; iCnt < iLength; iCnt++)
			{
				propGroup.Add(m_objItemProperty[iCnt]);
			}
			return propGroup.GetEnumerator();
		} //GetPropElements()
	
		// The file name of the setting value of data is returned.
		public virtual string GetPropFileName()
		{
			return "/mivolix/xml/stat/statistics.xml";
		} //GetPropFileName()

		// The parameter of StartTime is set according to the situation
		public virtual void SetStartTime()
		{
			// A start time of 0 or more means timing has already started. Calling again keeps the
			// first start time.
			if (m_lStartTime >= 0)
			{
				return;
			}


			// The time is kept in milliseconds, since one tick is 100 ns and 10000 ticks make 1
			// ms.
			m_lStartTime = DateTime.Now.Ticks/10000;
		} //SetStartTime()

		// It is reset by the highest point of the operation time.
		public virtual void ResetStartTime()
		{
			if (m_lStartTime < 0)
			{
				return;
			}
			
			long lCurTime = DateTime.Now.Ticks/10000;
			long lBaseTime = 0;

			if (lCurTime >= m_lStartTime)
			{
				lBaseTime = lCurTime - m_lStartTime;
			}
			else
			{
				// This branch runs only if the clock went backwards. It treats the gap as a
				// wrap-around of Int64.
				lBaseTime = Int64.MaxValue - m_lStartTime + lCurTime;
			}

			// 60000 ms is one minute. A result of zero means less than a minute has passed, and
			// then the whole elapsed time is kept.
			long lResult = lBaseTime / 60000;	//Min=6000*10
			if (lResult != 0)
			{
				lBaseTime = lBaseTime % 60000;
			}

			m_lStartTime = lCurTime - lBaseTime;
		} //ResetStartTime()

		// A cumulative operating time is calculated from StartTime..
		public virtual int GetHoursPoweredCount()
		{
			if (m_lStartTime < 0)
			{
				return 0;
			}

			// Zero is treated as "not started yet", so timing starts at the first read and returns
			// 0.
			if (m_lStartTime == 0)
			{
				m_lStartTime = DateTime.Now.Ticks/10000;
			}

			long lCurTime = DateTime.Now.Ticks/10000;
			long lBaseTime = 0;

			if (lCurTime >= m_lStartTime)
			{
				lBaseTime = lCurTime - m_lStartTime;
			}
			else 
			{
				lBaseTime = 0;
			}
			// This returns whole minutes, not hours. The (int) cast drops the high bits of very
			// large values.
			return (int) (lBaseTime / 60000); // Min=6000
		} //GetHoursPoweredCount()

		// Present date time is acquired..
		public virtual string GetInstallDate()
		{
			return DateTime.Now.ToString("yyyy-MM-dd");
		} //GetInstallDate()

		// A character array that added Common to Category is returned.
		public virtual string[] GetCommonPlusCategories()
		{
			string[] strCategories = new string[m_strCategories.Length + 1];
			// Each call returns a new array, so callers can change it without touching
			// m_strCategories.
			strCategories[0] = new StringBuilder("Common").ToString();
			for (int iCnt = 0; iCnt < m_strCategories.Length; iCnt++)
			{
				strCategories[iCnt + 1] = new StringBuilder(m_strCategories[iCnt]).ToString();
			}
			return strCategories;
		} //GetCommonPlusCategories()

		// The user name is returned according to the system name.
		public virtual string ConvertSystemName(string strCategory, string strUserName)
		{
			string strKey = EditKey(strCategory, strUserName);
			string strSID = (string) m_objItemUserID[strKey];
			string strID = (strSID == null) ? null : (string) m_objItemSystemID[strSID];

			if (strID == null)
			{
				// A user name that is not known is returned as it is, so callers can pass system
				// names too.
				return strUserName;
			}

			return GetPropertyObjectID(strID).GetSystemName();
		} //ConvertSystemName()

		// An item property is updated.
		public virtual void UpdateItemProperty(string strCategory, string strName, 
			string strItemName, string strValue)
		{
			int iItemName = GetAttributeKey(strItemName);
			
			GetPropertyObject(strCategory, strName).SetProperties(iItemName, strValue);
		} //UpdateItemProperty()
	
		//******************************************************
		// protected Function
		//******************************************************
	
		// It returns information in a active area.
		// However, it returns it as the one that the statistics ID is unknown, 
		// when the number of the appointed indexes is not right.
		protected virtual ItemProperty GetPropertyObject(string strCategory, 
			string strName)
		{
			string strConvertName = (string) m_objItemSystemID[EditKey(strCategory, strName)];
			
			if (strConvertName == null)
			{
				// Unknown names return a throwaway item with index 0. ReadSaveData looks the name
				// up first, so its saved data never lands in slot 0.
				return new ItemProperty(0, strName, strName, strCategory);
			}
			return GetPropertyObjectID(strConvertName);
		} //GetPropertyObject()

		protected virtual ItemProperty GetPropertyObjectID(string strID)
		{
			object objInteger = m_objProperties[strID];
			if (objInteger == null)
			{
				return new ItemProperty(0, "UNKNOWN", "UNKNOWN", "UNKNOWN");
			}
			int iCnt = (int) objInteger;
			// The value in m_objProperties is a boxed int, so it has to be unboxed as int.
			return m_objItemProperty[iCnt];
		} //GetPropertyObjectID()
	
		// A key name is edited.
		protected virtual string EditKey(string strCategory, string strName)
		{
			// Example: ("Common", "Count") gives "Common.Count". A name with a dot in it could
			// clash with another key.
			return strCategory + "." + strName;
		} //EditKey()

		// When I do processing converted into 
		// AttributeKey name, the one that one defined in advance is returned.
		protected virtual int GetAttributeKey(string strAttributeKey)
		{
			return (int) m_objConvertMap[strAttributeKey];
		} //GetAttributeKey()

		// A conversion list is set.
		protected virtual void SetConvertList()
		{
			// Attribute codes 101 to 115 are what ItemProperty.SetProperties gets. ID, Group and
			// the other names map onto them.
			AddConvertList(101, 
				StatisticsPropertyConst.DVS_STR_ATTR_ID);
			AddConvertList(102, 
				StatisticsPropertyConst.DVS_STR_ATTR_GROUP);
			AddConvertList(103, 
				StatisticsPropertyConst.DVS_STR_ATTR_TYPE);
			AddConvertList(104, 
				StatisticsPropertyConst.DVS_STR_ATTR_DEFINE);
			AddConvertList(105, 
				StatisticsPropertyConst.DVS_STR_ATTR_COUNT_MODE);
			AddConvertList(106, 
				StatisticsPropertyConst.DVS_STR_ATTR_RETRIEVE);
			AddConvertList(107, 
				StatisticsPropertyConst.DVS_STR_ATTR_UPDATE);
			AddConvertList(108, 
				StatisticsPropertyConst.DVS_STR_ATTR_RESET);
			AddConvertList(109, 
				StatisticsPropertyConst.DVS_STR_ATTR_SAVE);
			AddConvertList(110, 
				StatisticsPropertyConst.DVS_STR_ATTR_DEFAULT_VALUE);
			AddConvertList(111, 
				StatisticsPropertyConst.DVS_STR_ATTR_FAILED_VALUE);
			AddConvertList(112, 
				StatisticsPropertyConst.DVS_STR_ATTR_READ_COMMAND);
			AddConvertList(113, 
				StatisticsPropertyConst.DVS_STR_ATTR_UPDATE_COMMAND);
			AddConvertList(114, 
				StatisticsPropertyConst.DVS_STR_ATTR_RESET_COMMAND);
			AddConvertList(115, 
				StatisticsPropertyConst.DVS_STR_ATTR_SURELY);
		} //SetConvertList()

		// An element to be added to a Conversion Map is added.
		protected virtual void AddConvertList(int iAttributeKey, string strAttributeKey)
		{
			if (m_objConvertMap == null)
			{
				m_objConvertMap = new Hashtable(0);
			}
			// The first code added for a name is kept. A later duplicate name is ignored.
			if (!m_objConvertMap.ContainsKey(strAttributeKey))
			{
				int iIntegerWrapper = iAttributeKey;
				m_objConvertMap[strAttributeKey] = iIntegerWrapper;
			}
		} //AddConvertList()
	
		// The HashMap of the attribute is deleted.
		protected virtual void ClearConvertList()
		{
			if (m_objConvertMap != null)
			{
				m_objConvertMap.Clear();
				m_objConvertMap = null;
			}
		} //ClearConvertList()
	
		// The HashMaps, etc. of the setting value are deleted.
		protected virtual void ClearPropertyTable()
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
		} //ClearPropertyTable()

		// The KeyPosition's member variable is acquired.
		public virtual int GetKeyPosition()
		{
			return m_iKeyPosition;
		} //GetKeyPosition()
	
		// It is the Method that sets field member m_iKeyPosition that 
		// it is a necessary method of major SetData().
		public virtual void SetKeyPosition(int iKeyPosition)
		{
			m_iKeyPosition = iKeyPosition;
		} //SetKeyPosition()
	}
}
