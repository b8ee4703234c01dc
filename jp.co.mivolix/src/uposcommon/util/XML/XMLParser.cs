namespace jp.co.mivolix.uposcommon.util.XML
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// Reads the device XML files (the ConfigurationFile of an entry, PrinterInfo.xml, ...).
	/// </summary>
	/// <remarks>
	/// <para>Layout: any root element holding <c>Device</c> elements, each named by its
	/// <c>Name</c> attribute. A child element of a device that holds only text is a value of the
	/// device; a child element that holds elements is a function, and its text-only children
	/// are the values of that function.</para>
	/// <code>
	/// &lt;DeviceList&gt;
	///   &lt;Device Name="TM-m30II"&gt;
	///     &lt;PortInterfaceName&gt;Ether&lt;/PortInterfaceName&gt;
	///     &lt;PrinterIO&gt;
	///       &lt;ResponseAnalyzer&gt;...&lt;/ResponseAnalyzer&gt;
	///     &lt;/PrinterIO&gt;
	///   &lt;/Device&gt;
	/// &lt;/DeviceList&gt;
	/// </code>
	/// <para>ExecuteParser adds the devices of a file to the devices of the files parsed before,
	/// a device of the same name being replaced. GetDeviceInfo and LoadDeviceTree look the
	/// device up among all of them.</para>
	/// </remarks>
	public class XMLParser
	{
		/// <summary>
		/// Element name of a device.
		/// </summary>
		protected const String XML_TAG_DEVICE = "Device";
		/// <summary>
		/// Attribute holding the device name.
		/// </summary>
		protected const String XML_ATTR_NAME = "Name";

		/// <summary>
		/// Devices of every parsed file, by name.
		/// </summary>
		private static Dictionary<String, XmlElement> g_objDevices = new Dictionary<String, XmlElement>();

		/// <summary>
		/// Device tree read by LoadDeviceTree.
		/// </summary>
		protected BaseXMLDeviceInfo m_objDeviceTree = null;

		/// <summary>
		/// Parses a device XML file and keeps its devices.
		/// </summary>
		/// <param name="strFileName">Path of the file</param>
		/// <exception cref="XMLParserException">The file can't be read or is not well-formed.</exception>
		public static void ExecuteParser(String strFileName)
		{
			XmlDocument objDocument = new XmlDocument();
			try
			{
				using (FileStream objStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
				{
					objDocument.Load(objStream);
				}
			}
			catch (Exception e)
			{
				throw new XMLParserException("The XML file could not be parsed. (" + strFileName + ")", e);
			}
			lock (g_objDevices)
			{
				foreach (XmlNode objNode in objDocument.DocumentElement.ChildNodes)
				{
					XmlElement objDevice = objNode as XmlElement;
					if (objDevice != null && objDevice.Name.Equals(XML_TAG_DEVICE))
					{
						g_objDevices[objDevice.GetAttribute(XML_ATTR_NAME)] = objDevice;
					}
				}
			}
		}

		/// <summary>
		/// Settings of a device of the parsed files.
		/// </summary>
		/// <param name="strDeviceName">Device name</param>
		/// <exception cref="XMLParserException">No parsed file describes the device.</exception>
		public virtual BaseXMLDeviceInfo GetDeviceInfo(String strDeviceName)
		{
			XmlElement objDevice = null;
			lock (g_objDevices)
			{
				if (strDeviceName != null)
				{
					g_objDevices.TryGetValue(strDeviceName, out objDevice);
				}
			}
			if (objDevice == null)
			{
				throw new XMLParserException("The device is not described in XML. (" + strDeviceName + ")");
			}
			return new XMLDeviceInfo(objDevice);
		}

		/// <summary>
		/// Reads the settings of a device for GetValue.
		/// </summary>
		/// <param name="strDeviceName">Device name</param>
		/// <exception cref="XMLParserException">No parsed file describes the device.</exception>
		public virtual void LoadDeviceTree(String strDeviceName)
		{
			m_objDeviceTree = GetDeviceInfo(strDeviceName);
		}

		/// <summary>
		/// Value of a function of the device read by LoadDeviceTree. A function or key that is not
		/// described gives "".
		/// </summary>
		/// <param name="strFunction">Function name</param>
		/// <param name="strKey">Key name</param>
		/// <exception cref="XMLParserException">No device tree has been read.</exception>
		public virtual String GetValue(String strFunction, String strKey)
		{
			if (m_objDeviceTree == null)
			{
				throw new XMLParserException("The device tree is not loaded.");
			}
			return m_objDeviceTree.GetValue(strFunction, strKey);
		}

		/// <summary>
		/// Folder for the files the service keeps between runs ("DeviceInfo", "Statistics",
		/// "NVImage", "CSMemory", ...), created when missing. It sits in the folder that SetupPOS
		/// clears (SetupPOS.GetServiceTemporaryPath): &lt;common application data&gt;\MIVOLIX\pos\tm
		/// on Microsoft OSes, the current folder elsewhere.
		/// </summary>
		/// <param name="strKind">Kind of data</param>
		public static String GetServiceTemporaryPath(String strKind)
		{
			String strDir = "";
			if (Environment.OSVersion.ToString().ToLower().StartsWith("microsoft"))
			{
				DirectoryInfo objDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
				strDir = (Environment.OSVersion.Version.Major >= 6) ? objDir.FullName : objDir.Parent.FullName;
				strDir = Path.Combine(Path.Combine(Path.Combine(strDir, "MIVOLIX"), "pos"), "tm");
			}
			strDir = Path.GetFullPath(Path.Combine(strDir, strKind));
			try
			{
				Directory.CreateDirectory(strDir);
			}
			catch (Exception)
			{
			}
			return strDir;
		}

		/// <summary>
		/// BaseXMLDeviceInfo over a Device element.
		/// </summary>
		protected class XMLDeviceInfo : BaseXMLDeviceInfo
		{
			/// <summary>
			/// Device element
			/// </summary>
			private XmlElement m_objDevice;

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="objDevice">Device element</param>
			public XMLDeviceInfo(XmlElement objDevice)
			{
				m_objDevice = objDevice;
			}

			public virtual String GetDeviceName()
			{
				return m_objDevice.GetAttribute(XML_ATTR_NAME);
			}

			public virtual bool IsFunction(String strFunction)
			{
				return GetFunction(strFunction) != null;
			}

			public virtual String GetValue(String strKey)
			{
				return GetText(m_objDevice, strKey);
			}

			public virtual String GetValue(String strFunction, String strKey)
			{
				XmlElement objFunction = GetFunction(strFunction);
				if (objFunction == null)
				{
					return "";
				}
				return GetText(objFunction, strKey);
			}

			/// <summary>
			/// Child element that holds elements, or null.
			/// </summary>
			private XmlElement GetFunction(String strFunction)
			{
				foreach (XmlNode objNode in m_objDevice.ChildNodes)
				{
					if (objNode is XmlElement && objNode.Name.Equals(strFunction) && HasElement(objNode))
					{
						return (XmlElement)objNode;
					}
				}
				return null;
			}

			/// <summary>
			/// Text of the text-only child element, or "".
			/// </summary>
			private static String GetText(XmlElement objParent, String strKey)
			{
				foreach (XmlNode objNode in objParent.ChildNodes)
				{
					if (objNode is XmlElement && objNode.Name.Equals(strKey) && !HasElement(objNode))
					{
						return objNode.InnerText.Trim();
					}
				}
				return "";
			}

			private static bool HasElement(XmlNode objNode)
			{
				foreach (XmlNode objChild in objNode.ChildNodes)
				{
					if (objChild is XmlElement)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
