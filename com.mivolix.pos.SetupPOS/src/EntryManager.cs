namespace com.mivolix.pos.SetupPOS
{

	using com.mivolix.pos.SetupPOS.port;
	using com.mivolix.pos.SetupPOS.prop;
	using com.mivolix.pos.SetupPOS.util;

	using Microsoft.Win32;

	using System;
	using System.Collections;
	using System.IO;
	using System.Text;
	using System.Xml;


	/// <summary>
	/// This class stores all the internal represenation of the 
	/// SetupPOS.xml file.<p>
	///
	/// Only one instance is used, which is grabbed through
	/// the singleton property Instance.<p>
	/// 
	/// There are methods to read and write xml to the file, Restore and Export respectively,
	/// and to get and set the internal memory representation.<p> </summary>
	///
	/// <seealso cref="Entry"> </seealso>
	internal class EntryManager
	{
		public string device_check = null;
		public bool device_Duplicate = false;
		/// <summary>
		/// The registry subkey where the pointer ot the file located </summary>
		private const string REGISTRY_SUBKEY = "SOFTWARE\\POSfor.NET";
		/// <summary>
		/// The registry subkey where the pointer ot the file located (32bit application on x64 system) </summary>
		private const string REGISTRY_SUBKEY_WOW6432NODE = "SOFTWARE\\Wow6432Node\\POSfor.NET";

		/// <summary>
		/// The registry value which locates the SetupPOS.xml file - Configuration </summary>
		private const string REGISTRY_VALUE = "Configuration";

		/// <summary>
		/// The name of the XML element that corresponds to a Property </summary>
		private const string XML_PROPERTY = "Property";

		/// <summary>
		/// The name of the XML element that corresponds to a LogicalName </summary>
		private const string XML_LOGICALNAME = "LogicalName";

		/// <summary>
		/// The name of the XML element that corresponds to a Device </summary>
		private const string XML_DEVICE = "Device";

		/// <summary>
		/// The name of the XML element that corresponds to a ServiceObject </summary>
		private const string XML_SERVICEOBJECT = "ServiceObject";

		/// <summary>
		/// The name of the XML element that corresponds to a PointOfServiceConfig </summary>
		private const string XML_POSCONFIG = "PointOfServiceConfig";

		/// <summary>
		/// The name of the Name attribute at the Property level </summary>
		private const string ATTRIB_PROPERTY_NAME = "Name";

		/// <summary>
		/// The name of the Value attribute at the Property level </summary>
		private const string ATTRIB_PROPERTY_VALUE = "Value";

		/// <summary>
		/// The name of the Name attribute at the LogicalName level </summary>
		private const string ATTRIB_LOGICALNAME_NAME = "Name";

		/// <summary>
		/// The name of the HardwarePath attribute at the Device level </summary>
		private const string ATTRIB_DEVICE_PATH = "HardwarePath";

		/// <summary>
		/// The name of the HardwareId attribute at the Device level </summary>
		private const string ATTRIB_DEVICE_ID = "HardwareId";

		/// <summary>
		/// The name of the Default attribute at the Device level </summary>
		private const string ATTRIB_DEVICE_DEFAULT = "Default";

		/// <summary>
		/// The name of the Pnp attribute at the Device level </summary>
		private const string ATTRIB_DEVICE_PNP = "PnP";

		/// <summary>
		/// The name of the Enabled attribute at the Device level </summary>
		private const string ATTRIB_DEVICE_ENABLED = "Enabled";

		/// <summary>
		/// The name of the Type attribute at the ServiceObject level </summary>
		private const string ATTRIB_SERVICEOBJECT_TYPE = "Type";

		/// <summary>
		/// The name of the Name attribute at the ServiceObject level </summary>
		private const string ATTRIB_SERVICEOBJECT_NAME = "Name";

		/// <summary>
		/// The name of the version attribute at the PointOfServiceConfig level </summary>
		private const string ATTRIB_POSCONFIG_VERSION = "Version";

		/// <summary>
		/// The acceptable value of the version </summary>
		private const string VALUE_VERSION = "1.0";

		/// <summary>
		/// An acceptable value for the Default attribute </summary>
		private const string VALUE_YES = "yes";

		/// <summary>
		/// An acceptable value for the Default attribute </summary>
		private const string VALUE_NO = "no";

		/// <summary>
		/// The standardized name for names under the LogicalNames Node </summary>
		internal const string PROP_LOGICALNAME_NAME = "LogicalName.Name";

		/// <summary>
		/// The standardized name for paths under the Device node </summary>
		internal const string PROP_DEVICE_PATH = "Device.HardwarePath";

		/// <summary>
		/// The standardized name for ids under the Device node </summary>
		internal const string PROP_DEVICE_ID = "Device.HardwareId";

		/// <summary>
		/// The standardized name for defaults under the Device node </summary>
		internal const string PROP_DEVICE_DEFAULT = "Device.Default";

		/// <summary>
		/// The standardized name for pnps under the Device node </summary>
		internal const string PROP_DEVICE_PNP = "Device.PnP";

		/// <summary>
		/// The standardized name for enabled under the Device node </summary>
		internal const string PROP_DEVICE_ENABLED = "Device.Enabled";

		/// <summary>
		/// The standardized name for types under the ServiceObject node </summary>
		internal const string PROP_SERVICEOBJECT_TYPE = "ServiceObject.Type";

		/// <summary>
		/// The standardized name for names under the ServiceObject node </summary>
		internal const string PROP_SERVICEOBJECT_NAME = "ServiceObject.Name";

		/// <summary>
		/// The standardized name for the version under the PointOfServiceConfig  node </summary>
		internal const string PROP_POSCONFIG_VERSION = "PointOfServiceConfig.Version";

		/// <summary>
		/// The first line in the XML file </summary>
		private const string FILE_INTRO = "<?xml version=\"1.0\"?>";

		/// <summary>
		/// The opening xml for the PointOfServiceConfig node </summary>
		private const string FILE_POSCONFIG_IN = "<PointOfServiceConfig Version=\"1.0\">";

		/// <summary>
		/// The closing xml for the PointOfServiceConfig node </summary>
		private const string FILE_POSCONFIG_OUT = "</PointOfServiceConfig>";

		/// <summary>
		/// The opening xml for the ServiceObject node </summary>
		private const string FILE_SERVICEOBJECT_IN = "\t<ServiceObject Type=\"{0}\" Name=\"{1}\">";

		/// <summary>
		/// The closing xml for the ServiceObject node </summary>
		private const string FILE_SERVICEOBJECT_OUT = "\t</ServiceObject>";

		/// <summary>
		/// First relevant on the Device node </summary>
		private const string FILE_DEVICE_PATH = "\t\t<Device HardwarePath=\"{0}\"";

		/// <summary>
		/// Second relevant on the Device node </summary>
		private const string FILE_DEVICE_ID = " HardwareId=\"{0}\"";

		/// <summary>
		/// Third relevant on the Device node </summary>
		private const string FILE_DEVICE_DEFAULT = " Default=\"{0}\"";

		/// <summary>
		/// Fourth relevant on the Device node </summary>
		private const string FILE_DEVICE_PNP = " PnP=\"{0}\"";

		/// <summary>
		/// Fifth relevant on the Device node </summary>
		private const string FILE_DEVICE_ENABLED = " Enabled=\"{0}\"";

		/// <summary>
		/// Last relevant on the Device node </summary>
		private const string FILE_DEVICE_TERM = ">";

		/// <summary>
		/// Closing xml for the Device node </summary>
		private const string FILE_DEVICE_OUT = "\t\t</Device>";

		/// <summary>
		/// Xml for a LogicalName node </summary>
		private const string FILE_LOGICALNAME = "\t\t\t<LogicalName Name=\"{0}\" />";

		/// <summary>
		/// Xml for a Property node </summary>
		private const string FILE_PROPERTY = "\t\t\t<Property Name=\"{0}\" Value=\"{1}\" />";

		/// <summary>
		/// ArrayList of Entries currently being managed by the EntryManager </summary>
		private ArrayList m_listEntries = new ArrayList();

		/// <summary>
		/// The name of the file, as given to it in the constructor </summary>
		private string m_strFilename;
		/// <summary>
		/// The name of the file holding the setuppos.xml file </summary>
		protected internal static string Filename
		{
			get
			{
				RegistryKey subKey = null;

				// 64 bit compatibility
				try
				{
					if (ProcessBitness.Is64BitOperatingSystem())
					{
						subKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUBKEY_WOW6432NODE);
					}
					else
					{
						subKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUBKEY);
					}
				}
				catch (Exception)
				{
					return null;
				}

				String Filename = (String)(subKey.GetValue(REGISTRY_VALUE));
				subKey.Close();
				return Filename;
			}
		}

		/// <summary>
		/// Determines whether the Filename points to a valid file </summary>
		public static bool ValidInstallation
		{
			get
			{
				try
				{
					new System.IO.FileInfo(Filename);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Determins whether we have access to write to the file </summary>
		public static bool AccessPermission
		{
			get
			{
				try
				{
					FileInfo info = new FileInfo(Filename);
					bool existed = info.Exists;

					// Tries to open the file as writeable
					info.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite).Close();

					// If we created a new file, delete it
					if (existed == false)
					{
						info.Delete();
					}

					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Singleton object corresponding to the file </summary>
		private static EntryManager m_objSingleton = null;
		/// <summary>
		/// Getter method for the singleton - should ALWAYS be called everywhere, do not
		/// create instances with the constructor </summary>
		public static EntryManager Instance
		{
			get
			{
				if (m_objSingleton == null)
				{
					// Create new singleton
					try
					{
						m_objSingleton = new EntryManager(Filename);
					}
					catch (Exception e)
					{
						Log.Fatal(e);
						m_objSingleton = null;
					}
				}
				return m_objSingleton;
			}
		}


		/// <summary>
		/// This is the constructor, it is private because the users are forced to use the 
		/// getter for the singleton. </summary>
		/// <param name="strFilename"> This is the name of the file which the manager is connected to </param>
		private EntryManager(string strFilename)
		{
			m_strFilename = strFilename;
			try
			{
				Restore();
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
			try
			{
				// Added for EPurasSupport 2011/4/1
				LoadPortSetting();
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}

		/// <summary>
		/// Method to update the internal datafile with changes made in the data configuration </summary>
		public void Update()
		{
			Export(m_strFilename);
		}

		/// <summary>
		/// This method Restores (reads in) the internal data file into memory </summary>
		public void Restore()
		{
			// Reset Memory
			m_listEntries.Clear();

			// Added for EPurasSupport 2011/4/1
			m_objhtSetupPOSPortList.Clear();

			// Open files
			FileStream fileStream = null;
			XmlTextReader xmlreader = null;
			string strServicetype = null;
			string strServicename = null;
			Entry entryNext = null;
			try
			{
				fileStream = new FileStream(m_strFilename, System.IO.FileMode.Open);
				xmlreader = new XmlTextReader(fileStream);

				// Read the XML file into memory
				while (xmlreader.Read())
				{
					switch (xmlreader.NodeType)
					{
						case XmlNodeType.Element:
							// Open an element
							switch (xmlreader.Name)
							{
							case XML_PROPERTY:
								// Store Property in current Entry
								if (entryNext == null)
								{
									Log.Error("Configuration XML Error, Property appears outside of Device");
									break;
								}
								if (xmlreader.HasAttributes)
								{
									string strPropertyName = null;
									string strPropertyValue = null;
									while (xmlreader.MoveToNextAttribute())
									{
										switch (xmlreader.Name)
										{
										case ATTRIB_PROPERTY_NAME:
											strPropertyName = xmlreader.Value;
											break;
										case ATTRIB_PROPERTY_VALUE:
											strPropertyValue = xmlreader.Value;
											break;
										default:
											Log.Error("Configuration XML Error, Unknown Property Attribute " + xmlreader.Name + " = " + xmlreader.Value);
											break;
										}
									}
									if (strPropertyName != null && strPropertyValue != null)
									{
										entryNext[strPropertyName] = strPropertyValue;
									}
									xmlreader.MoveToElement();
								}
								break;
							case XML_DEVICE:
								// Open new Device if none is open, store ServiceObject as Property, and store Name if possible
								if (entryNext == null)
								{
									entryNext = new Entry();
									entryNext[PROP_SERVICEOBJECT_TYPE] = strServicetype;

									// Added for EPurasSupport 2011/4/1
									string strONE = "(v1_";
									if (strServicename.IndexOf(strONE) != -1)
									{
										string[] strArray;
										strArray = strServicename.Split(new string[] {strONE}, System.StringSplitOptions.RemoveEmptyEntries);
										string Name = strArray[0];
										entryNext[PROP_SERVICEOBJECT_NAME] = Name;
									}
									else
									{
										entryNext[PROP_SERVICEOBJECT_NAME] = strServicename;
									}
								}
								// XML_LOGICALNAME will be handled later

								// Store Device values in SetupPOSProp
								if (xmlreader.HasAttributes)
								{
									string strDeviceHardwarePath = null;
									while (xmlreader.MoveToNextAttribute())
									{
										switch (xmlreader.Name)
										{
										case ATTRIB_DEVICE_PATH:
											strDeviceHardwarePath = xmlreader.Value;
											break;
										case ATTRIB_DEVICE_ID:
											entryNext[PROP_DEVICE_ID] = xmlreader.Value;
											break;
										case ATTRIB_DEVICE_DEFAULT:
											entryNext[PROP_DEVICE_DEFAULT] = xmlreader.Value;
											break;
										case ATTRIB_DEVICE_PNP:
											entryNext[PROP_DEVICE_PNP] = xmlreader.Value;
											break;
										case ATTRIB_DEVICE_ENABLED:
											entryNext[PROP_DEVICE_ENABLED] = xmlreader.Value;
											break;
										default:
											Log.Error("Configuration XML Error, Unknown Device Attribute " + xmlreader.Name + " = " + xmlreader.Value);
											break;
										}
									}
									if (strDeviceHardwarePath == null)
									{
										Log.Error("Configuration XML Error, HardwarePath Attributes required for Device");
									}
									else
									{
										entryNext[PROP_DEVICE_PATH] = strDeviceHardwarePath;
									}
								}
								else
								{
									Log.Error("Configuration XML Error, HardwarePath Attributes required for Device");
								}

								// Close off the Device if this is an Empty Element
								if (xmlreader.IsEmptyElement)
								{
									AddEntry(entryNext);
									entryNext = null;
								}

								break;
							case XML_LOGICALNAME:
								// Store LogicalName within current Entry
								if (entryNext == null)
								{
									Log.Error("Configuration XML Error, LogicalName appears outside of Device");
									break;
								}
								if (xmlreader.HasAttributes)
								{
									string strLogicalName = null;
									while (xmlreader.MoveToNextAttribute())
									{
										if (xmlreader.Name == ATTRIB_LOGICALNAME_NAME)
										{
											strLogicalName = xmlreader.Value;
										}
										else
										{
											Log.Error("Configuration XML Error, Unknown LogicalName Attribute " + xmlreader.Name + " = " + xmlreader.Value);
										}
									}
									xmlreader.MoveToElement();
									if (strLogicalName != null)
									{
										// Find next free LogicalName
										string strNext = PROP_LOGICALNAME_NAME;
										int iNext = 2;
										while (entryNext[strNext] != null)
										{
											strNext = "LogicalName.Name." + iNext.ToString();
											iNext++;
										}
										entryNext[strNext] = strLogicalName;
									}
								}
								break;
							case XML_SERVICEOBJECT:
								// Open new Service, store Service values in SetupPOSProp
								if (xmlreader.HasAttributes)
								{
									strServicename = null;
									strServicetype = null;
									while (xmlreader.MoveToNextAttribute())
									{
										switch (xmlreader.Name)
										{
										case ATTRIB_SERVICEOBJECT_NAME:
											strServicename = xmlreader.Value;
											break;
										case ATTRIB_SERVICEOBJECT_TYPE:
											strServicetype = xmlreader.Value;
											break;
										default:
											Log.Error("Configuration XML Error, Unknown ServiceObject Attribute " + xmlreader.Name + " = " + xmlreader.Value);
											break;
										}
									}
									if (strServicename == null || strServicetype == null)
									{
										Log.Error("Configuration XML Error, Name and Type Attributes required for ServiceObject");
									}
									xmlreader.MoveToElement();
								}
								else
								{
									Log.Error("Configuration XML Error, Name and Type Attributes required for ServiceObject");
								}

								// Close off the ServiceObject if this is an Empty Element
								if (xmlreader.IsEmptyElement)
								{
									strServicename = null;
									strServicetype = null;
								}

								break;
							case XML_POSCONFIG:
								if (xmlreader.HasAttributes)
								{
									string strVersion = null;
									while (xmlreader.MoveToNextAttribute())
									{
										if (xmlreader.Name == ATTRIB_POSCONFIG_VERSION)
										{
											strVersion = xmlreader.Value;
										}
										else
										{
											Log.Error("Configuration XML Error, Unknown PointOfServiceConfig Attribute " + xmlreader.Name + " = " + xmlreader.Value);
										}
									}
									if (strVersion == null)
									{
										Log.Error("Configuration XML Error, Version Attribute required for PointOfServiceConfig");
									}
									else if (strVersion != VALUE_VERSION)
									{
										Log.Error("Configuration XML Error, Invalid Version Attribute in PointOfServiceConfig " + strVersion);
									}
									xmlreader.MoveToElement();
								}
								else
								{
									Log.Error("Configuration XML Error, Version Attribute required for PointOfServiceConfig");
								}
								break;
							default:
								Log.Error("Unknown element name = " + xmlreader.Name);
								break;
							}
							break;
						case XmlNodeType.EndElement:
							// Close an element
							switch (xmlreader.Name)
							{
							case XML_POSCONFIG:
								break;
							case XML_DEVICE:
								if (entryNext != null)
								{
									// close off last entry
									AddEntry(entryNext);
									entryNext = null;
								}
								break;
							case XML_SERVICEOBJECT:
								strServicename = null;
								strServicetype = null;
								break;
							default:
								Log.Error("Unknown or unexpected element terminator name = " + xmlreader.Name);
								break;
							}
							break;
					}
				}
			}
			// file not found - do nothing and return with internal memory empty 
			catch (FileNotFoundException)
			{
				return;
			}
			finally
			{
				if (xmlreader != null)
				{
					xmlreader.Close();
				}
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}

		/// <summary>
		/// Takes the next Entry to be written out of the list, preferring one of the given type and name </summary>
		/// <param name="objList">ArrayList of Entries to find from</param>
		/// <param name="strType">The type of device which is desired</param>
		/// <param name="strName">The name of tht device which is desired</param>
		/// <returns>a clone to the Entry which matches the type and name </returns>
		private Entry GetNextEntry(ArrayList objList, string strType, string strName)
		{
			if (objList.Count == 0)
			{
				return null;
			}

			if (strType == null || strName == null)
			{
				Entry objEntry = (Entry) objList[0];
				objList.RemoveAt(0);
				return objEntry.Clone();
			}

			foreach (Entry objEntry in objList)
			{
				if (objEntry[PROP_SERVICEOBJECT_TYPE] == strType && objEntry[PROP_SERVICEOBJECT_NAME] == strName)
				{
					objList.Remove(objEntry);
					return objEntry.Clone();
				}
			}
			foreach (Entry objEntry in objList)
			{
				if (objEntry[PROP_SERVICEOBJECT_TYPE] == strType)
				{
					objList.Remove(objEntry);
					return objEntry.Clone();
				}
			}
			foreach (Entry objEntry in objList)
			{
				if (objEntry[PROP_SERVICEOBJECT_NAME] == strName)
				{
					objList.Remove(objEntry);
					return objEntry.Clone();
				}
			}
			Entry entry = (Entry) objList[0];
			objList.RemoveAt(0);
			return entry.Clone();
		}

		// <summary>
		// Run check for duplication entry name.
		// </summary>
		public bool Check_DuplicateEntry(string logicalDeviceName)
		{
			if (m_listEntries != null)
			{
				int nameCount = 0;
				foreach (object obj in m_listEntries)
				{
					string LogicalName = ((Entry)obj)[PROP_LOGICALNAME_NAME];
					if (logicalDeviceName == LogicalName)
					{
						nameCount++;
					}
				}
				if (nameCount > 1)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// This just exports the internal data to the file as xml </summary>
		/// <param name="strFileName"> The name of the file to export to  </param>
		public void Export(string strFileName)
		{
			StreamWriter objWriter = null;
			try
			{
				objWriter = new StreamWriter(strFileName, false, System.Text.Encoding.UTF8);

				//getting all the entries
				ArrayList objentries = new ArrayList();
				foreach (object obj in m_listEntries)
				{
					objentries.Add(obj);
				}

				Entry entry;
				string strServicetype;
				string strServicename;
				string connectionType;
				bool blnSO = false;

				// Write file header
				objWriter.WriteLine(FILE_INTRO);
				objWriter.WriteLine(FILE_POSCONFIG_IN);

				entry = null;
				strServicetype = null;
				strServicename = null;
				connectionType = null;
				blnSO = false;

				while ((entry = GetNextEntry(objentries, strServicetype, strServicename)) != null)
				{
					entry.Notify = false;

					connectionType = entry["ConnectionType"];

					// Write ServiceObject Header
					if (!blnSO)
					{
						strServicetype = entry[PROP_SERVICEOBJECT_TYPE];
						strServicename = entry[PROP_SERVICEOBJECT_NAME];
						if (strServicetype == null || strServicename == null)
						{
							Log.Error("Both ServiceObject.Type and ServiceObject.Name must not be null");
							continue;
						}
						objWriter.WriteLine(FILE_SERVICEOBJECT_IN, Properties.Encode(strServicetype), Properties.Encode(strServicename));
						blnSO = true;

						//JavaPOS support model names changes from TM-T60(v1.x) to TM-T60.
						if (strServicename.StartsWith("DM-D30") && connectionType.Equals("0"))
						{
							entry["PhysicalPrinterName"] = "";
							entry["PortName"] = "DM-D30";
						}
						else if (strServicename.StartsWith("DM-D70SA") && connectionType.Equals("0"))
						{
							entry["PhysicalPrinterName"] = "";
							entry["PortName"] = "DM-D70";
						}
						else if (strServicename.StartsWith("TM-T60") && entry["PortInterfaceName"].Equals("USB"))
						{
							entry["PortName"] = "TM-T60";
							entry["OutputBufferSize"] = "65536";
						}
						else if (strServicename.StartsWith("TM-J7200") && entry["PortInterfaceName"].Equals("USB"))
						{
							entry["PortName"] = "TM-J7200";
							entry["OutputBufferSize"] = "65536";
						}
						else if (strServicename.StartsWith("TM-J7700") && entry["PortInterfaceName"].Equals("USB"))
						{
							entry["PortName"] = "TM-J7700";
							entry["OutputBufferSize"] = "65536";
						}

						// Added for EPurasSupport 2011/4/1
						string strONE = "(v1_";
						if (strServicename.IndexOf(strONE) != -1)
						{
							string[] strArray;
							strArray = strServicename.Split(new string[] {strONE}, System.StringSplitOptions.RemoveEmptyEntries);
							string Name = strArray[0];
							entry[PROP_SERVICEOBJECT_NAME] = Name;
						}
					}
					else if (strServicetype != entry[PROP_SERVICEOBJECT_TYPE] || strServicename != entry[PROP_SERVICEOBJECT_NAME])
					{
						objWriter.WriteLine(FILE_SERVICEOBJECT_OUT);
						blnSO = false;
						strServicetype = entry[PROP_SERVICEOBJECT_TYPE];
						strServicename = entry[PROP_SERVICEOBJECT_NAME];
						if (strServicetype == null || strServicename == null)
						{
							Log.Error("Both ServiceObject.Type and ServiceObject.Name must not be null");
							continue;
						}

						// Added for EPurasSupport 2011/4/7
						if (strServicename.StartsWith("TM-J7200") && entry["DeviceDesc"].EndsWith("MICR"))
						{
							entry["PortName"] = "TM-J7200";
						}

						objWriter.WriteLine(FILE_SERVICEOBJECT_IN, Properties.Encode(strServicetype), Properties.Encode(strServicename));
						blnSO = true;
					}
					if (strServicename.StartsWith("DM-D30") && connectionType.Equals("0") && blnSO)
					{
						entry["PhysicalPrinterName"] = "";
						entry["PortName"] = "DM-D30";
					}
					else if (strServicename.StartsWith("DM-D70SA") && connectionType.Equals("0") && blnSO)
					{
						entry["PhysicalPrinterName"] = "";
						entry["PortName"] = "DM-D70";
					}
					else if (strServicename.StartsWith("TM-T60") && blnSO)
					{
						if (entry["PortInterfaceName"].Equals("USB"))
						{
							entry["PortName"] = "TM-T60";
							entry["OutputBufferSize"] = "65536";
						}
					}
					else if (strServicename.StartsWith("TM-J7200") && blnSO)
					{
						if (entry["PortInterfaceName"].Equals("USB"))
						{
							entry["PortName"] = "TM-J7200";
							entry["OutputBufferSize"] = "65536";
						}
					}
					else if (strServicename.StartsWith("TM-J7700") && blnSO)
					{
						if (entry["PortInterfaceName"].Equals("USB"))
						{
							entry["PortName"] = "TM-J7700";
							entry["OutputBufferSize"] = "65536";
						}
					}
										
					entry[PROP_SERVICEOBJECT_TYPE] = null;
					entry[PROP_SERVICEOBJECT_NAME] = null;
					
					
					// Write Device Header
					if (entry[PROP_DEVICE_PATH] == null)
					{
						Log.Error("Device.HardwarePath must not be null");
						continue;
					}
					objWriter.Write(FILE_DEVICE_PATH, Properties.Encode(entry[PROP_DEVICE_PATH]));
					entry[PROP_DEVICE_PATH] = null;
					if (entry[PROP_DEVICE_ID] != null)
					{
						objWriter.Write(FILE_DEVICE_ID, Properties.Encode(entry[PROP_DEVICE_ID]));
						entry[PROP_DEVICE_ID] = null;
					}
					if (entry[PROP_DEVICE_DEFAULT] != null)
					{
						if (entry[PROP_DEVICE_DEFAULT] == VALUE_YES || entry[PROP_DEVICE_DEFAULT] == VALUE_NO)
						{
							objWriter.Write(FILE_DEVICE_DEFAULT, entry[PROP_DEVICE_DEFAULT]);
						}
						entry[PROP_DEVICE_DEFAULT] = null;
					}
					if (entry[PROP_DEVICE_PNP] != null)
					{
						if (entry[PROP_DEVICE_PNP] == VALUE_YES || entry[PROP_DEVICE_PNP] == VALUE_NO)
						{
							objWriter.Write(FILE_DEVICE_PNP, entry[PROP_DEVICE_PNP]);
						}
						entry[PROP_DEVICE_PNP] = null;
					}
					if (entry[PROP_DEVICE_ENABLED] != null)
					{
						if (entry[PROP_DEVICE_ENABLED] == VALUE_YES || entry[PROP_DEVICE_ENABLED] == VALUE_NO)
						{
							objWriter.Write(FILE_DEVICE_ENABLED, entry[PROP_DEVICE_ENABLED]);
						}
						entry[PROP_DEVICE_ENABLED] = null;
					}
					objWriter.WriteLine(FILE_DEVICE_TERM);

					// Write LogicalName list
					// Write LogicalName standard in order for backwards compatibility
					string strName = PROP_LOGICALNAME_NAME;
					int iName = 2;
					while (entry[strName] != null)
					{
						objWriter.WriteLine(FILE_LOGICALNAME, Properties.Encode(entry[strName]));
						entry[strName] = null;
						strName = "LogicalName.Name." + iName.ToString();
						iName++;
					}

					// Write Property list - in alphabetical order
					string[] strKeys = entry.AllProperties;
					Array.Sort(strKeys);
					foreach (string strKey in strKeys)
					{
						string strValue = entry[strKey];
						if (strValue != null)
						{
							objWriter.WriteLine(FILE_PROPERTY, strKey, Properties.Encode(strValue));
						}
					}

					// Write Footer
					objWriter.WriteLine(FILE_DEVICE_OUT);
				}

				if (blnSO)
				{
					objWriter.WriteLine(FILE_SERVICEOBJECT_OUT);
				}
				objWriter.WriteLine(FILE_POSCONFIG_OUT);
			}
			finally
			{
				if (objWriter != null)
				{
					objWriter.Close();
				}

				// Added for EPurasSupport 2011/4/1
				m_objhtSetupPOSPortList.Clear();
			}
		}

		/// <summary>
		/// This method adds all the devices from the specified file onto this collection </summary>
		/// <param name="strFilename"> </param>
		/// <returns> An array of SetupPOSExceptions, one for each Entry which had a conflict </returns>
		public SetupPOSException[] Import(string strFilename)
		{
			// This temporary manager runs Restore and LoadPortSetting in its constructor. Both
			// write the static port tables, so the SetupPOS port list is cleared and the PCS port
			// list is reloaded as a side effect of importing.
			EntryManager objOtherManager = new EntryManager(strFilename);
			Entry[] objEntryList = objOtherManager.GetEntries();
			ArrayList objExceptionArray = new ArrayList();
			foreach (Entry objEntry in objEntryList)
			{
				try
				{
					AddEntry(objEntry);
				}
				catch (SetupPOSException e)
				{
					objExceptionArray.Add(e);
				}
			}
			return (SetupPOSException[]) objExceptionArray.ToArray(typeof (SetupPOSException));
		}

		/// <summary>
		/// This method is almost identical to import, except it is a peek, and will return an array
		/// of SetupPOSExceptions for every entry which has a conflict </summary>
		/// <param name="strFilename"> </param>
		/// <returns> An array of SetupPOSExceptions, one for each Entry with a conflict </returns>
		public SetupPOSException[] Peek(string strFilename)
		{
			EntryManager objOtherManager = new EntryManager(strFilename);
			Entry[] objEntryList = objOtherManager.GetEntries();
			ArrayList objExceptionArray = new ArrayList();
			foreach (Entry objEntry in objEntryList)
			{
				string strNewName = objEntry[PROP_LOGICALNAME_NAME];
				string strNewPath = objEntry[PROP_DEVICE_PATH];
				ArrayList objNames = null;
				ArrayList objPaths = null;
				if (objEntry.IsSupportedDevice)
				{
					objNames = GetLogicalNames();
					objPaths = GetHardwarePaths();
				}
				else
				{
					string strServiceType = objEntry[PROP_SERVICEOBJECT_TYPE];
					objNames = GetLogicalNames(strServiceType);
					objPaths = GetHardwarePaths(strServiceType);
				}
				if (objPaths.Contains(strNewPath) || objNames.Contains(strNewName))
				{
					objExceptionArray.Add(new SetupPOSException("Conflict with : " + objEntry[PROP_SERVICEOBJECT_NAME]));
				}
			}
			return (SetupPOSException[]) objExceptionArray.ToArray(typeof(SetupPOSException));
		}

		/// <summary>
		/// Returns all the LogicalNames of managed Entries in the internal memory </summary>
		/// <returns> Array of Strings </returns>
		public ArrayList GetLogicalNames()
		{
			return GetLogicalNames(null);
		}

		/// <summary>
		/// Returns all the LogicalNames of the specified Entries in the internal memory </summary>
		/// <param name="strServiceType"> The type of Entries which we want LogicalNames from </param>
		/// <returns> Array of Strings </returns>
		public ArrayList GetLogicalNames(string strServiceType)
		{
			ArrayList list = new ArrayList();
			foreach (Entry Entry in m_listEntries)
			{
				if (strServiceType == null || strServiceType == Entry[PROP_SERVICEOBJECT_TYPE])
				{
					string strName = Entry[PROP_LOGICALNAME_NAME];
					int iName = 2;
					while (strName != null)
					{
						list.Add(strName);
						strName = Entry["LogicalName.Name." + iName.ToString()];
						iName++;
					}
				}
			}
			return list;
		}
		
		/// <summary>
		/// Returns all the HardwarePaths of managed Entries in the internal memory </summary>
		/// <returns> Array of Strings </returns>
		public ArrayList GetHardwarePaths()
		{
			return GetHardwarePaths(null);
		}

		/// <summary>
		/// Returns all the HardwarePaths of the specified Entries in the internal memory </summary>
		/// <param name="strServiceType"> The type of Entries which we want HardwarePaths from </param>
		/// <returns> Array of Strings </returns>
		public ArrayList GetHardwarePaths(string strServiceType)
		{
			ArrayList list = new ArrayList();
			foreach (Entry Entry in m_listEntries)
			{
				if (strServiceType == null || strServiceType == Entry[PROP_SERVICEOBJECT_TYPE])
				{
					list.Add(Entry[PROP_DEVICE_PATH]);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets instance of the Entry from corresponding LogicalName </summary>
		/// <param name="strLogicalName"> The LogicalName used </param>
		/// <returns> The Entry for which that LogicalName is used, or null if nothing matches </returns>
		public Entry GetEntry(string strLogicalName)
		{
			return GetEntry(strLogicalName, null);
		}
		
		/// <summary>
		/// Gets instance of the Entry from corresponding LogicalName, also restricts the search for devices of the specified type.
		/// When device_check is set and device_Duplicate is true, the Entry must also match device_check
		/// by HardwarePath, or by ServiceObject type. device_check is reset afterwards. </summary>
		/// <param name="strLogicalName"> The LogicalName used </param>
		/// <param name="strServiceType"> The type of Entry being searched for </param>
		/// <returns> The Entry for which that LogicalName is used, or null if nothing matches </returns>
		public Entry GetEntry(string strLogicalName, string strServiceType)
		{
			foreach (Entry Entry in m_listEntries)
			{
				if (strServiceType == null || strServiceType == Entry[PROP_SERVICEOBJECT_TYPE])
				{
					string strName = Entry[PROP_LOGICALNAME_NAME];
					int iName = 2;
					while (strName != null)
					{
						string strType = Entry[PROP_SERVICEOBJECT_TYPE];
						string strPath = Entry[PROP_DEVICE_PATH];
						if (device_check != null && device_Duplicate)
						{
							if (strName == strLogicalName && (strPath == device_check || strType == device_check))
							{
								device_check = null;
								return Entry;
							}
						}
						else if (strName == strLogicalName)
						{
							return Entry;
						}
						strName = Entry["LogicalName.Name." + iName.ToString()];
						iName++;
					}
				}
			}
			device_check = null;
			return null;
		}

		/// <summary>
		/// Says whether or not an Entry is currently being managed by the EntryManager </summary>
		/// <param name="objEntry"> Have to supply the ACTUAL object that the EntryManager is managing </param>
		/// <returns> True if Entry is managed, false if it is not </returns>
		public bool IsManaged(Entry objEntry)
		{
			return m_listEntries.Contains(objEntry);
		}

		/// <summary>
		/// This method adds an Entry to the internal list </summary>
		/// <param name="objNewEntry"> Entry to add </param>
		public void AddEntry(Entry objNewEntry)
		{
			if (m_listEntries.Contains(objNewEntry))
			{
				return;
			}

			// Check the LogicalName and HardwarePath to see if they already exist
			string strServiceType = objNewEntry[PROP_SERVICEOBJECT_TYPE];
			ArrayList objNames = GetLogicalNames(strServiceType);
			string strName = objNewEntry[PROP_LOGICALNAME_NAME];
			int iName = 2;
			while (strName != null)
			{
				if (objNames.Contains(strName))
				{
					throw new SetupPOSException("Logical Name Matches, cannot add entry");
				}
				strName = objNewEntry["LogicalName.Name." + iName.ToString()];
				iName++;
			}

			ArrayList objPaths = GetHardwarePaths(strServiceType);
			string strPath = objNewEntry[PROP_DEVICE_PATH];
			if (objPaths.Contains(strPath))
			{
				throw new SetupPOSException("Hardware Path matches current entry, cannot add");
			}

			// Set up the notifications
			objNewEntry.Notify = true;

			// Add the new entry
			m_listEntries.Add(objNewEntry);

			// Add the PCS Port (EPurasSupport)
			string portinterfacename = "";
			try
			{
				portinterfacename = objNewEntry["PortInterfaceName"];
			}
			catch (Exception)
			{}
			string logicalportname = objNewEntry["LogicalPortName"];
			if (objNewEntry["EPurasSupport"] != null 
				&& objNewEntry["EPurasSupport"].Equals("TRUE")
				&& portinterfacename.Equals("USB")
				&& logicalportname != null
				&& !logicalportname.Equals("")
				&& logicalportname.IndexOf("CreatePort") != -1
				)
			{
				string strNewPortName = CreateNewLogicalPortName(objNewEntry);

				if (strNewPortName != null && !strNewPortName.Equals(""))
				{
					AddPCSPort(objNewEntry, strNewPortName);
				}
				objNewEntry["LogicalPortName"] = strNewPortName;
			}
		}
		
		/// <summary>
		/// Deletes the Entry with the supplied logical name </summary>
		/// <param name="strLogicalName"> LogicalName of Entry which should be deleted </param>
		public void DeleteEntry(string strLogicalName)
		{
			DeleteEntry(GetEntry(strLogicalName, null));
		}
		
		/// <summary>
		/// Deletes the Entry with the supplied logical name and of the requested type </summary>
		/// <param name="strLogicalName"> LogicalName of Entry which should be deleted </param>
		/// <param name="strServiceType"> The ServiceType of the Entries which we can remove </param>
		public void DeleteEntry(string strLogicalName, string strServiceType)
		{
			DeleteEntry(GetEntry(strLogicalName, strServiceType));
		}
		
		/// <summary>
		/// Deletes an Entry by actual instance, if Entry is not controlled by manager,
		/// nothing will happen </summary>
		/// <param name="objOldEntry"> Entry to delete </param>
		public void DeleteEntry(Entry objOldEntry)
		{
			objOldEntry.Notify = false;

			// Remove EPurasSupport
			string strLogicalPortName = objOldEntry["LogicalPortName"];
			RemovePCSPort(objOldEntry, strLogicalPortName);

			m_listEntries.Remove(objOldEntry);
		}

		/// <summary>
		/// Sets a property to the given value in all the ServiceObjects
		/// </summary>
		/// <param name="strName"> The name of the property to set</param>
		/// <param name="strValue"> The value to set the property to </param>
		public void SetGlobalProperty(string strName, string strValue)
		{
			foreach (Entry Entry in m_listEntries)
			{
				if (Entry.IsSupportedDevice)
				{
					Entry[strName] = strValue;
				}
			}
		}

		/// <summary>
		/// Returns all values of the requested property within the ServiceObjects
		/// </summary>
		/// <param name="strName"> The name of the property </param>
		/// <returns> Array of Strings </returns>
		public string[] GetGlobalProperty(string strName)
		{
			ArrayList list = new ArrayList();
			foreach (Entry Entry in m_listEntries)
			{
				if (Entry.IsSupportedDevice)
				{
					string strValue = Entry[strName];
					if (!list.Contains(strValue))
					{
						list.Add(strValue);
					}
				}
			}
			return (string[]) list.ToArray(typeof(string));
		}

		/// <summary>
		/// Returns the entries which have a LogicalName </summary>
		/// <returns> Array of Entries </returns>
		// Added for EPurasSupport 2011/4/1
		public Entry[] GetEntries()
		{
			ArrayList list = new ArrayList();			
			foreach (Entry Entry in m_listEntries)
			{
				if (Entry[PROP_LOGICALNAME_NAME] != null)
				{
					list.Add(Entry);
				}
			}
			return (Entry[]) list.ToArray(typeof(Entry));
		}

		// Added for EPurasSupport 2011/4/1
		//floating
		public void UpdateFloatedEntryPort()
		{
			bool isPortInfoEmpty = false;
			Entry[] entryArr = Instance.GetEntries();
			ArrayList FloatedEntries = new ArrayList(); // Added for EPurasSupport 2011/7/7
			
			foreach(Entry entry in entryArr)
			{
				string epurassupprt = entry["EPurasSupport"]; 
				string logicalportname = entry["LogicalPortName"];
				string portInterfaceName = entry["PortInterfaceName"];

				if (epurassupprt != null && !epurassupprt.Equals("FALSE") && logicalportname != null)
				{
					if(!m_objhtPCSPortList.ContainsKey(logicalportname))
					{
						isPortInfoEmpty = true;
						break;
					}
					else
					{
						PCSPortInfo portInfo = (PCSPortInfo)m_objhtPCSPortList[logicalportname];
						int pf = portInfo.PortType;
						switch(pf)
						{
							case PCSPortInfo.PORTTYPE_SERIAL:
								if (portInterfaceName.Equals("Serial"))
								{
									continue;
								}
								else
								{
									FloatedEntries.Add(entry);
									continue;
								}
							case PCSPortInfo.PORTTYPE_PARALLEL:
								if (portInterfaceName.Equals("Parallel"))
								{
									continue;
								}
								else
								{
									FloatedEntries.Add(entry);
									continue;
								}
							case PCSPortInfo.PORTTYPE_USB:
								if (portInterfaceName.Equals("USB"))
								{
									continue;
								}
								else
								{
									FloatedEntries.Add(entry);
									continue;
								}
							case PCSPortInfo.PORTTYPE_ETHERNET:
								if ((portInterfaceName.Equals("Ethernet")) || (portInterfaceName.Equals("Wireless")))
								{
									continue;
								}
								else
								{
									FloatedEntries.Add(entry);
									continue;
								}
							default:
								FloatedEntries.Add(entry);
								break;
						}
					}
				}
			}
			if(isPortInfoEmpty)
			{
				foreach (Entry Entry in Instance.GetEntries())
				{
					if (Entry["logicalportname"] != null)
					{
						if (Entry["EPurasSupport"] != null && Entry["EPurasSupport"] == "TRUE")
						{
							string portinterfacename = "";
							try
							{
								portinterfacename = Entry["PortInterfaceName"];
							}
							catch (Exception)
							{}
							if (portinterfacename.Equals("USB"))
							{
								string tmpStr = Instance.CreateNewLogicalPortName(Entry);
								if (tmpStr != null && !tmpStr.Equals(""))
								{
									Entry["LogicalPortName"] = tmpStr;
								}
								AddPCSPort(Entry, tmpStr);
							}
						}
					}
				}
			}
			else if(FloatedEntries.Count > 0)
			{
				for (int i = 0; i < FloatedEntries.Count; i++)
				{
					Entry entry = (Entry)FloatedEntries[i];
					if(entry["logicalportname"] != null)
					{
						if (entry["EPurasSupport"] != null && entry["EPurasSupport"] == "TRUE")
						{
							string tmpStr = Instance.CreateNewLogicalPortName(entry);
							entry["LogicalPortName"] = tmpStr;
							AddPCSPort(entry, tmpStr);
						}
					}
				}
			}
		}


		/// <summary>
		/// This method is used in the creation of the TableModel for the combo box on the main screen
		/// of SetupPOS </summary>
		/// <returns> A hashtable from LogicalPortName -> Description value </returns>
		public static Hashtable GetLogicalPortSelectionList()
		{
			Hashtable htReturn = new Hashtable();

			// add create new port
			string strCreatePort = "CreatePort";
			string strCreateItem = "create new port";
			try
			{
				strCreateItem = Localize.Instance.GetString("CreateLogicalPortItem");
			}
			catch (SetupPOSException)
			{}
			StringWriter objwriter = new StringWriter();
			objwriter.Write(strCreateItem);
			htReturn.Add(strCreatePort, objwriter);

			// add all PCS port
			foreach (string strKey in m_objhtPCSPortList.Keys)
			{
				PCSPortInfo objPortInfo = (PCSPortInfo)m_objhtPCSPortList[strKey];
				if (objPortInfo.PortType == PCSPortInfo.PORTTYPE_USB)
				{
					StringWriter objPortName = new StringWriter();
					string strPortname = strKey;
					objPortName.Write(strPortname.Replace("ESDPRT", "TMPORT"));
					objPortName.Write("[");
					if (objPortInfo.ModelName != null)
					{
						objPortName.Write(objPortInfo.ModelName);
					}
					objPortName.Write("]");
					htReturn.Add(strKey, objPortName);
				}
			}

			// Add the PCS Port currently managed by SetupPOS
			foreach (string strKey in m_objhtSetupPOSPortList.Keys)
			{
				string strEntry = (string)m_objhtSetupPOSPortList[strKey];
				try
				{
					string ModelName = GetModelNameByEntry(Instance.GetEntry(strEntry));
					StringWriter objPortName = new StringWriter();
					objPortName.Write("NewTMPORT");
					objPortName.Write("[");
					objPortName.Write(ModelName);
					objPortName.Write("]");
					htReturn.Add(strKey, objPortName);
				}
				catch (SetupPOSException e)
				{
					Log.Warn(e);
				}
			}

			//---- Added from here (2011/7/7) -----
			// Adds the USB device name in the PCS port combobox.
			foreach (Entry Entry in Instance.GetEntries())
			{
				string portinterfacename = "";
				try
				{
					// Logical names are stored as "LogicalName.Name", then "LogicalName.Name.2",
					// "LogicalName.Name.3" and so on. Every reader stops at the first missing key,
					// so the numbering must stay contiguous. Example: a Device with three
					// LogicalName children gets keys with no suffix, .2 and .3.
					portinterfacename = Entry["PortInterfaceName"];
				}
				catch (Exception)
				{}
				if (Entry["EPurasSupport"] != null && Entry["EPurasSupport"].Equals("TRUE")
				&& portinterfacename.Equals("USB")
				&& Entry["LogicalPortName"] != null
				)
				{
					//Get the LogicalPortName
					StringWriter tmpStrWriter = (StringWriter)htReturn[Entry["LogicalPortName"]];
					//A device name is added only for Port which is managed by SetupPOS
					if (tmpStrWriter != null && Entry["EPurasSupport"].Equals("TRUE"))
					{
						if (!tmpStrWriter.ToString().EndsWith("]"))
						{
							tmpStrWriter.Write(", ");
						}
						tmpStrWriter.Write(Entry[XML_LOGICALNAME]);
					}
				}
			}
			//---- Added until here 2011/7/7 -----
			
			return htReturn;
		}

		/// <summary>
		/// Gets the port that the device is currently configured for, if its there </summary>
		/// <param name="entry">Entry</param>
		/// <returns> String of port configured, null if invalid </returns>
		public static string GetRecommendationPort(Entry entry)
		{
			string AssignedPort = "";
			AssignedPort = entry["LogicalPortName"];
			string strConnectionType = entry["ConnectionType"]; // for DM-D30 & 70 check
			string doesEPurasSupport = entry["EPurasSupport"];

			// this device does not use floating
			if (doesEPurasSupport == null || doesEPurasSupport.Equals("FALSE"))
			{
				return "";
			}

			// port is present, but not for same type of device as current port
			PCSPortInfo tmpPort = (PCSPortInfo)m_objhtPCSPortList[AssignedPort];
			if ((tmpPort != null) && entry["PortInterfaceName"].Equals("USB") && tmpPort.PortType != PCSPortInfo.PORTTYPE_USB)
			{
				AssignedPort = "CreatePort";
			}

			if (AssignedPort != null && !AssignedPort.Equals("") && !AssignedPort.Equals("CreatePort"))
			{
				return AssignedPort;
			}
			else if ((m_objhtSetupPOSPortList.Count == 0) && (m_objhtPCSPortList.Count == 0))
			{
				AssignedPort = "CreatePort";
				return AssignedPort;
			}

			bool is_in_SetupPOSPortList = false;
			string strNewTMPortN = entry[PROP_SERVICEOBJECT_TYPE];
			string model = GetModelNameByEntry(entry);

			if (model == null)
			{
				return "CreatePort";
			}

			//---- Added from here (2011/7/7) -----
			// Continues the CreateNewPort rather than Auto append.
			foreach (Entry Entry in Instance.GetEntries())
			{
				string entrymodelname = GetModelNameByEntry(Entry);
				string entryStrNewTMPort = Entry[PROP_SERVICEOBJECT_TYPE];

				if (model.Equals(entrymodelname))
				{
					if ((model.Equals("DM-D30") && strConnectionType.Equals("0")) 
						|| (model.Equals("DM-D70") && strConnectionType.Equals("0")) 
						|| (model.Equals("TM-T60")) 
						|| (model.Equals("TM-J7200"))
						|| (model.Equals("TM-J7700")))
					{
						break;
					}
					else
					{
						is_in_SetupPOSPortList = true;
						if (strNewTMPortN.Equals(entryStrNewTMPort))
						{
							AssignedPort = "CreatePort";
							break;
						}
						AssignedPort = Entry["LogicalPortName"];
					}
				}
			}
			//---- Added until here 2011/7/7 -----

			// if not present already, search PCS ports
			if (!is_in_SetupPOSPortList)
			{
				foreach (PCSPortInfo objInfo in m_objhtPCSPortList.Values)
				{
					if (objInfo.ModelName != null)
					{
						if (objInfo.ModelName.Equals(model))
						{
							is_in_SetupPOSPortList = true;
							AssignedPort = objInfo.PortName;
							break;
						}
						else if (objInfo.ModelName.Equals(model) && objInfo.ModelName.Equals("DM-D30") && strConnectionType.Equals("0"))
						{
							is_in_SetupPOSPortList = true;
							// AddEntry throws SetupPOSException on a name or path conflict. That
							// ends the whole read: entries added so far stay, and the constructor
							// logs the exception.
							AssignedPort = objInfo.PortName;
							break;
						}
						else if (objInfo.ModelName.Equals(model) && objInfo.ModelName.Equals("DM-D70") && strConnectionType.Equals("0"))
						{
							is_in_SetupPOSPortList = true;
							AssignedPort = objInfo.PortName;
							break;
						}
						else if (objInfo.ModelName.Equals(model) && objInfo.ModelName.Equals("TM-T60"))
						{
							is_in_SetupPOSPortList = true;
							AssignedPort = objInfo.PortName;
							break;
						}
						else if (objInfo.ModelName.Equals(model) && objInfo.ModelName.Equals("TM-J7200"))
						{
							is_in_SetupPOSPortList = true;
							AssignedPort = objInfo.PortName;
							break;
						}
						else if (objInfo.ModelName.Equals(model) && objInfo.ModelName.Equals("TM-J7700"))
						{
							is_in_SetupPOSPortList = true;
							AssignedPort = objInfo.PortName;
							break;
						}
					}
				}
			}
			if (AssignedPort == null)
			{
				AssignedPort = "CreatePort";
			}
			if (AssignedPort.Equals(""))
			{
				AssignedPort = "CreatePort";
			}
			return AssignedPort;
		}
		
		/// <summary>
		/// Loads the available PCS ports and, once, the port setting specification lists </summary>
		public void LoadPortSetting()
		{
			m_objhtPCSPortList = UposPortConfig.GetEPurasPortList();
			if (m_saPCSNoSupportList != null && m_htVaguenessModelNameList != null)
			{
				return;
			}

			string strFileName = "PortSettingSpec.properties";
			Properties prop = new Properties();
			try
			{
				prop.Load(strFileName);
			}
			catch (Exception)
			{
				Log.Warn("File read Error : PortSettingSpec.properties");
				return;
			}
			if (m_saPCSNoSupportList == null) // Reading the global variable
			{
				string oStr = prop["PCSNoSupportList", ""];
				if (!oStr.Equals(""))
				{
					m_saPCSNoSupportList = oStr.Split(new char[] {','}, System.StringSplitOptions.RemoveEmptyEntries);
				}
				else
				{
					Log.Trace("PCSNoSupportList is Empty");
					m_saPCSNoSupportList = new string[0];
				}
			}
			if (m_htVaguenessModelNameList == null) // Reading the global variable
			{
				m_htVaguenessModelNameList = new Hashtable();
				string oStr = prop["VaguenessModelNameList", ""];
				if (!oStr.Equals(""))
				{
					string[] strArray = oStr.Split(new char[] {','}, System.StringSplitOptions.RemoveEmptyEntries);

					for (int i = 0; i < strArray.Length; i++)
					{
						string[] str = strArray[i].Split(new char[] {':'}, System.StringSplitOptions.RemoveEmptyEntries);
						if (str.Length == 2)
						{
							m_htVaguenessModelNameList.Add(str[0], str[1]); // Added for EPurasSupport 2011/5/30
						}
					}
				}
				else
				{
					Log.Trace("VaguenessModelNameList is Empty");
				}
			}
		}

		/// <summary>
		/// Create new port name </summary>
		/// <param name="entry">Entry</param>
		/// <returns>Return new port name</returns>
		public string CreateNewLogicalPortName(Entry entry)
		{
			if (entry["PhysicalDevice"] == null)
			{
				return "";
			}

			// The matching entry is removed, and the method returns before the foreach moves on,
			// so the enumerator never sees the modified list. A clone is returned because Export
			// nulls properties as it writes them, and that must not touch the managed entries.
			string ModelName = GetModelNameByEntry(entry);

			if (m_saPCSNoSupportList != null)
			{
				for (int i = 0; i < m_saPCSNoSupportList.Length; i++)
				{
					if (m_saPCSNoSupportList[i].Equals(ModelName))
					{
						return "";
					}
				}
			}

			StringWriter strWriter = new StringWriter();
			strWriter.Write("NewPort_");
			strWriter.Write(ModelName);
			strWriter.Write("_");

			// Adding the next port no.
			int iCounter = 0;
			do
			{
				++iCounter;
			} while (m_objhtSetupPOSPortList[strWriter.ToString() + iCounter.ToString()] != null);
			strWriter.Write(iCounter.ToString());
			return strWriter.ToString();
		}
		
		
		/// <summary>
		/// This method returns detailed port information added at the automatic addition of a port
		/// to determine a parent device. </summary>
		/// <param name="strPortName"> It is Port name of the checking object. </param>
		/// <returns> It is parent device name. </returns>
		public static string GetRecommendationParentDevice(string strPortName)
		{
			string ParentDeviceName = "";
			string strConnectionType = "";

			//Get the port name of the DM-D connection for USB
			foreach (Entry Entry in Instance.GetEntries())
			{
				if(Entry["PhysicalDevice"].Equals("DM-D30") && Entry["ConnectionType"].Equals("0"))
				{
					strConnectionType = Entry["PhysicalDevice"];
					break;
				}
				else if(Entry["PhysicalDevice"].Equals("DM-D70") && Entry["ConnectionType"].Equals("0"))
				{
					strConnectionType = Entry["PhysicalDevice"];
					break;
				}
				else if(Entry["PhysicalDevice"].Equals("DM-D70SA") && Entry["ConnectionType"].Equals("0"))
				{
					strConnectionType = Entry["PhysicalDevice"];
					break;
				}
				else if (strPortName.Equals(Entry["LogicalPortName"]) && Entry["PhysicalPrinterName"] != null)
				{
					strConnectionType = Entry["PhysicalPrinterName"];
					break;
				}
			}

			// search in SetupPOSList
			if(strConnectionType == null || strConnectionType.Equals(""))
			{
				foreach (string strKey in m_objhtSetupPOSPortList.Keys)
				{
					string strEntry = (string)m_objhtSetupPOSPortList[strKey];
					if (strEntry != null)
					{
						try
						{
							ParentDeviceName = GetModelNameByEntry(Instance.GetEntry(strEntry));
						}
						catch (SetupPOSException)
						{}
						if (strPortName.IndexOf("NewPort_") != -1)
						{
							int iStart = strPortName.Length - ("NewPort_".Length + (strPortName.Length - strPortName.LastIndexOf("_")));
							if (strPortName.Substring("".Length, iStart).Equals(ParentDeviceName))
							{
								strConnectionType = ParentDeviceName;
							}
						}
					}
				}
			}

			//Adjust to the combo box.
			if(strConnectionType == null || strConnectionType.Equals(""))
			{
				PCSPortInfo portInfo = (PCSPortInfo)m_objhtPCSPortList[strPortName];
				if (portInfo != null)
				{
					strConnectionType = portInfo.ModelName;
				}
			}

			if (strConnectionType != null && m_htVaguenessModelNameList != null && m_htVaguenessModelNameList.ContainsValue(strConnectionType))
			{
				ICollection oKeys = m_htVaguenessModelNameList.Keys;
				// A ServiceObject header is written only when none is open. If type or name is
				// null, the entry is skipped and blnSO stays false, so the next entry opens a new
				// header.
				ArrayList strConnectionTypeList = new ArrayList();
				foreach (string strKey in oKeys)
				{
					if (m_htVaguenessModelNameList[strKey] != null)
					{
						if (m_htVaguenessModelNameList[strKey].Equals(strConnectionType))
						{
							strConnectionTypeList.Add(strKey);
						}
					}
				}
				strConnectionTypeList.Sort();
				// A change in type or name closes the current ServiceObject and opens a new one.
				// Because of the grouping in GetNextEntry, each ServiceObject block appears as few
				// times as possible.
				strConnectionType = (string)strConnectionTypeList[0];
			}
			return strConnectionType;
		}

		
		/// <summary>
		/// Returns a list of PCS port
		/// </summary>
		public Hashtable GetPCSPortLis()
		{
			return m_objhtPCSPortList;
		}
		
		/// <summary>
		/// Returns a list of PCS port managed for SetupPOS.
		/// </summary>
		public Hashtable GetSetupPOSPortList()
		{
			return m_objhtSetupPOSPortList;
		}

		/// <summary>
		/// Removes the specified PCSPort.
		/// If another device still uses the port, the port stays managed by SetupPOS for that device's LogicalName.
		/// This method is called when a SetupPOS device changes or deletes a fixed port.
		/// </summary>
		/// <param name="objJposEntry"> It is the object of previous JavaPOS configuration. </param>
		/// <param name="strPCSPortName"> It is PCSPortName which should be deleted. </param>
		public static void RemovePCSPort(Entry objJposEntry, string strPCSPortName)
		{
			if (objJposEntry == null || strPCSPortName == null)
			{
				return;
			}

			// Search corresponding PCS port name.
			string LogicalName = "";
			bool isDevice_not_manipulated = false;
			foreach (Entry Entry in Instance.GetEntries())
			{
				if (Entry["LogicalPortName"] != null)
				{
					if (Entry["LogicalPortName"].Equals(strPCSPortName) && !objJposEntry[PROP_LOGICALNAME_NAME].Equals(Entry[PROP_LOGICALNAME_NAME]))
					{
						LogicalName = Entry[PROP_LOGICALNAME_NAME];
						isDevice_not_manipulated = true;
						break;
					}
					else if (Entry["PhysicalDevice"].Equals("DM-D30") && Entry["ConnectionType"].Equals("0") && !objJposEntry[PROP_LOGICALNAME_NAME].Equals(Entry[PROP_LOGICALNAME_NAME]))
					{
						LogicalName = Entry[PROP_LOGICALNAME_NAME];
						isDevice_not_manipulated = true;
						break;
					}
					else if (Entry["PhysicalDevice"].Equals("DM-D70") && Entry["ConnectionType"].Equals("0") && !objJposEntry[PROP_LOGICALNAME_NAME].Equals(Entry[PROP_LOGICALNAME_NAME]))
					{
						LogicalName = Entry[PROP_LOGICALNAME_NAME];
						isDevice_not_manipulated = true;
						break;
					}
					else if (Entry["PhysicalDevice"].Equals("DM-D70SA") && Entry["ConnectionType"].Equals("0") && !objJposEntry[PROP_LOGICALNAME_NAME].Equals(Entry[PROP_LOGICALNAME_NAME]))
					{
						LogicalName = Entry[PROP_LOGICALNAME_NAME];
						isDevice_not_manipulated = true;
						break;
					}
				}
			}

			// Delete
			if (!isDevice_not_manipulated)
			{
				m_objhtSetupPOSPortList.Remove(strPCSPortName);
			}
			else
			{
				// Reassign the port to the device still using it
				m_objhtSetupPOSPortList.Remove(strPCSPortName);
				if (strPCSPortName.IndexOf("NewPort") != -1)
				{
					m_objhtSetupPOSPortList.Add(strPCSPortName, LogicalName);
				}
			}
		}

					
		/// <summary>
		/// Returns the modelname corresponding to a JavaPOS device.
		/// TM-U220A is changed into TM-U220.(Examples of change)
		/// </summary>
		/// <param name="entry"> The JavaPOS device which we need to get modelname from. </param>
		/// <returns> The modelname which I got. </returns>
		protected static string GetModelNameByEntry(Entry entry)
		{
			string connectionType;
			string ModelName = entry["PhysicalDevice"];
			// modelname for DM-D
			connectionType = connectionType = entry["ConnectionType"];
			if (ModelName == null ||  (ModelName.IndexOf("TM") == -1))
			{
				// Logical names are written in suffix order so the file keeps the same name order.
				// Restore then rebuilds the same keys.
				if (ModelName == null
					|| (!ModelName.Equals("DM-D30") && !ModelName.Equals("DM-D70") && !ModelName.Equals("DM-D70SA"))
					|| !connectionType.Equals("0"))
				{
					ModelName = entry["PhysicalPrinterName"];
				}
			}

			// if there is an alternative hashmap, put new name in
			if (ModelName != null && m_htVaguenessModelNameList != null)
			{
				// Properties are sorted by key so that repeated exports produce the same file for
				// the same data.
				if (m_htVaguenessModelNameList.ContainsKey(ModelName))
				{
					ModelName = (string)m_htVaguenessModelNameList[ModelName];
				}
			}
			
			return ModelName;
		}
		

		/// <summary>
		/// Gets the List of models which overlap as the AutoSearch function.
		/// </summary>
		public static Hashtable GetVaguenessModelNameList()
		{
			// A header opened for the last group still needs its closing tag.
			return m_htVaguenessModelNameList;
		}

		/// <summary>
		/// Adds a specified port to a property of SetupPOS.
		/// </summary>
		/// <param name="objJposEntry"> The Entry within a JavaPOS device. </param>
		/// <param name="strPCSPortName"> The port name of the PCS port to use. </param>
		public static void AddPCSPort(Entry objJposEntry, string strPCSPortName)
		{
			if (objJposEntry == null || strPCSPortName == null)
			{
				return;
			}
			// Judgment of PCS Port.
			if (strPCSPortName.IndexOf("NewPort") != -1)
			{
				if (m_objhtSetupPOSPortList.ContainsKey(strPCSPortName))
				{
					m_objhtSetupPOSPortList.Remove(strPCSPortName);
				}
				m_objhtSetupPOSPortList.Add(strPCSPortName, objJposEntry[PROP_LOGICALNAME_NAME]);
			}
		}


		#region EPurasSupport variable definition

		/// <summary>
		/// DICTIONARY object for AVAILABLE PCS port.
		/// </summary>
		protected static Hashtable m_objhtPCSPortList = new Hashtable();

		/// <summary>
		/// DICTIONARY object for PCS port managed for SetupPOS.
		/// </summary>
		protected static Hashtable m_objhtSetupPOSPortList = new Hashtable();

		/// <summary>
		/// List of models which creation is prohibited by Port ID use.In newly made port.
		/// </summary>
		public static string[] m_saPCSNoSupportList = null;

		/// <summary>
		/// The List of models which overlap as the AutoSearch function.
		/// </summary>
		public static Hashtable m_htVaguenessModelNameList = null;

		#endregion EPurasSupport variable definition
	}
}
