using System;
using System.Reflection;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.uposcommon.util
{
	
	/// <summary> Common I∏O Link for POSforDotNET
	/// </summary>
	public class CommHelper
	{
		public CommHelper()
		{
		}

		/// <param name="xmlPortInfo">xmlPortInfo is a object that value of I/O device was contained.</param>
		/// <returns>An instance of InitStruct is returned. </returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
		/// <remarks> This method creates PortInitStruct that inherited from PortInitStruct class.
		/// The structure of xmlPortInfo please be seen and please be seen to the sample about the 
		/// meaning of xmlPortInfo and allow setting format(XML path) of xmlPortInfo. 
		/// </remarks>
		public static PortInitStruct GetIoStruct(BaseXMLDeviceInfo xmlPortInfo)
		{
			// A null argument fails with code 106 before any lookup is tried.
			if (null == xmlPortInfo) throw new IllegalParameterException(106);
			
			BaseXMLDeviceInfo objLogPortInfo = null;
			// A non-empty LogObject value means the log settings live in the same device info, so
			// it is reused as the log source. Otherwise no log struct is attached.
			if (!(xmlPortInfo.GetValue("LogObject") == null || xmlPortInfo.GetValue("LogObject").Equals("")))
			{
				objLogPortInfo = xmlPortInfo;
			}
			return GetIoStruct(xmlPortInfo, objLogPortInfo);
		}
		
		/// <param name="xmlPortInfo">property value of I/O device that is used when call the class member. xmlInfo is 
		/// built about delivery-class member, when get string that become the argument of the object.
		/// The structure of xmlPortInfo please be seen the sample and allow setting format(XML path) of xmlPortInfo.
		/// </param>
		/// <param name="xmlLogPortInfo">property value of I/O device that is used when call the class member. xmlInfo is 
		/// built about delivery-class member, when get string that become the argument for the object.
		/// The structure of xmlPortInfo please be seen the sample and allow setting format(XML path) of xmlPortInfo.
		/// </param>
		/// <returns>An instance of InitStruct is returned. </returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
		/// <remarks> This method creates PortInitStruct that derived from PortInitStruct class.
		/// The structure of xmlPortInfo please be seen to the sample and allow setting format(XML path) of xmlPortInfo.
		/// </remarks>
		public static PortInitStruct GetIoStruct(BaseXMLDeviceInfo xmlPortInfo, BaseXMLDeviceInfo xmlLogPortInfo)
		{
			if (null == xmlPortInfo) throw new IllegalParameterException(106);

			String strInterface = "Serial";
            // The PortInterfaceName value read from the device info names the function section
            // that CreateIoStruct reads.
            strInterface = xmlPortInfo.GetValue("PortInterfaceName");			
			// No registry entry is passed, so every setting comes from the XML device info alone.
			PortInitStruct initStruct = CreateIoStruct(null, xmlPortInfo, strInterface);
			if (null != xmlLogPortInfo)
			{
				// The log struct is always read from the CommunicationLog section of the given log
				// info.
				initStruct.SetLogStruct(CreateLogStruct(null, xmlLogPortInfo, "CommunicationLog"));
			}
			
			return initStruct;
		}
		
		/// <param name="objEntry">property value of I/O device that is used when call the class member. Entry is built 
		/// about delivery-class member, when get string that become the argument for the object.
		/// </param>
		/// <returns> An instance of InitStruct is returned.</returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
		/// <remarks> This method creates PortInitStruct that derived from PortInitStruct class.
		/// </remarks>
		public static PortInitStruct GetIoStruct(UPOSEntry objEntry)
		{
			if (null == objEntry) throw new IllegalParameterException(106);
			
			String strConfigFile = objEntry.GetStringValue("ConfigurationFile");
			String strInterface = objEntry.GetStringValue("PortInterfaceName");
			String strEpuras = null;
			try
			{
				// EPurasSupport is optional: a failed read is swallowed and PortInterfaceName
				// stays in use. Only the exact, case-sensitive value "TRUE" switches to
				// LogicalPortInterfaceName.
				strEpuras = objEntry.GetStringValue("EPurasSupport");
				if (null != strEpuras && strEpuras.Equals("TRUE"))
				{
					strInterface = objEntry.GetStringValue("LogicalPortInterfaceName");					
				}
			}
			catch (Exception)
			{
			}
			
			// Resolving configuration file
			XMLParser.ExecuteParser(strConfigFile);
			// The static call above parses the file before a new XMLParser is asked for the
			// PhysicalDevice section, so keep this order.
			String strDeviceName = objEntry.GetStringValue("PhysicalDevice");
			BaseXMLDeviceInfo xmlPortInfo = (new XMLParser()).GetDeviceInfo(strDeviceName);
			
			PortInitStruct initStruct = CreateIoStruct(objEntry, xmlPortInfo, strInterface);
			// LogObject is searched in the registry entry first, then in the CommunicationLog
			// section, then at the top level of the device info. Only a non-empty result attaches
			// a log struct.
			String strLogObject = GetValue("CommunicationLog", "LogObject", objEntry, xmlPortInfo);
			if (!(strLogObject == null || strLogObject.Equals("")))
			{
				initStruct.SetLogStruct(CreateLogStruct(objEntry, xmlPortInfo, "CommunicationLog"));
			}
			
			return initStruct;
		}
		
		/// <param name="objEntry"> property value of I/O device that is used when call the class member. Entry is built 
		/// about delivery-class member, when get string that become the argument for the object.
		/// </param>
		/// <param name="strDeviceName">Device name that is about the physical characteristics inserted configuration file. </param>
		/// <returns> An instance of InitStruct is returned. </returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
		/// <remarks> This method creates PortInitStruct that derived from PortInitStruct class.
		/// The device name is a character string in the DeviceInformation element of configuration file. 
		/// </remarks>
		public static PortInitStruct GetIoStruct(UPOSEntry objEntry, String strDeviceName)
		{
			if (null == objEntry) throw new IllegalParameterException(106);
			
			String strConfigFile = objEntry.GetStringValue("ConfigurationFile");
			String strInterface = objEntry.GetStringValue("PortInterfaceName");
			String strEpuras = null;
			try
			{
				strEpuras = objEntry.GetStringValue("EPurasSupport");
				if (null != strEpuras && strEpuras.Equals("TRUE"))
				{
					strInterface = objEntry.GetStringValue("LogicalPortInterfaceName");					
				}
			}
			catch (Exception)
			{
			}
						
			// Resolving configuration file
			XMLParser.ExecuteParser(strConfigFile);
			// This follows the overload above, except that the caller names the device section
			// instead of PhysicalDevice.
			BaseXMLDeviceInfo xmlPortInfo = (new XMLParser()).GetDeviceInfo(strDeviceName);
			PortInitStruct initStruct = CreateIoStruct(objEntry, xmlPortInfo, strInterface);
			String strLogObject = GetValue("CommunicationLog", "LogObject", objEntry, xmlPortInfo);
			if (!(strLogObject == null || strLogObject.Equals("")))
			{
				initStruct.SetLogStruct(CreateLogStruct(objEntry, xmlPortInfo, "CommunicationLog"));
			}
			
			return initStruct;
		}
		
		/// <param name="strInterfaceName">Interface name registered in configuration file. </param>
		/// <param name="xmlPortInfo">property value of I/O device that is used when call the class member. xmlInfo is built 
		/// about delivery-class member, when get string that become the argument of the object. </param>
		/// <param name="xmlLogPortInfo">property value of I/O device that is used when call the class member. xmlLogInfo is built 
		/// about delivery-class member, when get string that become the argument of the object. </param>
		/// <returns> An instance of InitStruct is returned. </returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
		/// <remarks> This method creates PortInitStruct that derived from PortInitStruct class.
		/// The structure of xmlPortInfo please be seen and please be seen to the sample about the 
		/// meaning of xmlPortInfo and allow setting format(XML path) of xmlPortInfo.
		/// The name that becomes interface name is a character string in the Entry element of configuration file.
		/// </remarks>
		public static PortInitStruct GetIoStruct(String strInterfaceName, BaseXMLDeviceInfo xmlPortInfo, BaseXMLDeviceInfo xmlLogPortInfo)
		{
			// Both the interface name and the port info are required. Either being null fails with
			// code 1004.
			if (null == strInterfaceName||null == xmlPortInfo) throw new IllegalParameterException(1004, "xmlPortInfo");
			
			// strInterfaceName names the function section directly, with no registry lookup.
			PortInitStruct initStruct = CreateIoStruct(null, xmlPortInfo, strInterfaceName);
			if (null != xmlLogPortInfo)
			{
				initStruct.SetLogStruct(CreateLogStruct(null, xmlLogPortInfo, "CommunicationLog"));
			}
			return initStruct;
		}
		
		/// <param name="objEntry">property value of I/O device that is used when call the class member. Entry is built 
		/// about delivery-class member, when get string that become the argument for the object. </param>
		/// <param name="xmlPortInfo">property value of I/O device that is used when call the class member. xmlInfo is built 
		/// about delivery-class member, when get string that become the argument of the object. </param>
		/// <param name="strFunction">Function name that is call. </param>
		/// <returns>An instance of InitStruct is returned. </returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
		/// <remarks> This procedure creates instance of the class I/O completely.</remarks>
		protected static PortInitStruct CreateIoStruct(UPOSEntry objEntry, BaseXMLDeviceInfo xmlPortInfo, String strFunction)
		{
			
			// Create instance
			String strInstanceName = "";
			// The init struct is filled in two passes: first from the section named by
			// strFunction, then, when a registry entry exists, from the printer's section of
			// PrinterInfo.xml. The setters simply run again, so a later non-empty value overwrites
			// an earlier one.
			PortInitStruct initStruct = null;
			MethodInfo[] aobjMethds = null;

            // A function without its own section falls back to a WIN_-prefixed one, e.g. "Serial"
            // becomes "WIN_Serial". The prefixed name is then used for every later lookup in this
            // pass.
            if (!xmlPortInfo.IsFunction(strFunction))
            {
                strFunction = "WIN_" + strFunction;
            }
			// InitStructAssemblyName and InitStructName pick the assembly and type to instantiate.
			// The type needs a public parameterless constructor and must derive from
			// PortInitStruct, or the cast throws InvalidCastException.
			strInstanceName = GetValue(strFunction, "InitStructName", objEntry, xmlPortInfo);
            initStruct = (PortInitStruct)System.Activator.CreateInstance(GetValue(strFunction, "InitStructAssemblyName", objEntry, xmlPortInfo), strInstanceName).Unwrap();

			// Beginning property information acquisition & BaseSerialInitStruct property value being made
			// at ioProperty there is an instance which is stored while establishing property value

            aobjMethds = initStruct.GetType().GetMethods();
			// The same method list is reused for the printer pass below.
			SetMethodParameter(aobjMethds, initStruct, objEntry, xmlPortInfo, strFunction);
	
			// Without a registry entry there is no printer name, so the printer pass is skipped.
			if (objEntry == null)
			{
				return initStruct;
			}
			
			String objPrinter = null;
			try
			{
				// PhysicalPrinterName is optional. A failed read or an empty value falls back to
				// PhysicalDevice.
				objPrinter = objEntry.GetStringValue("PhysicalPrinterName");
			}
			catch
			{
			}
			if (objPrinter == null || objPrinter.Length == 0)
			{
				objPrinter = objEntry.GetStringValue("PhysicalDevice");
			}
			
			// The printer name serves as the section name here, so PrinterInfo.xml values for that
			// printer are applied over the port values. Registry entry values still take
			// precedence, because GetValue reads them first.
			XMLParser.ExecuteParser("mivolix/xml/Setting/PrinterInfo.xml");
			BaseXMLDeviceInfo printerInfo = (new XMLParser()).GetDeviceInfo("PrinterInfo");
			SetMethodParameter(aobjMethds, initStruct, objEntry, printerInfo, objPrinter);			
			return initStruct;
		}
		
		/// <param name="objEntry">property value of I/O device that is used when call the class member. Entry is built 
		/// about delivery-class member, when get string that become the argument for the object. </param>
		/// <param name="xmlLogIoInfo">property value of I/O device that is used when call the class member. xmlInfo was built 
		/// about class members who calls the method, when get string that become the argument of the object.  </param>
		/// <param name="strFunction">Function name that is call</param> 
		/// <returns> An instance of InitStruct is returned. </returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
        /// <exception cref="Exception">When occur exception, this method is called.</exception>
		protected static PortLogStruct CreateLogStruct(UPOSEntry objEntry, BaseXMLDeviceInfo xmlLogIoInfo, String strFunction)
		{
			// This uses the same reflection pattern as CreateIoStruct, but in one pass and without
			// the WIN_ fallback. The created type must derive from PortLogStruct.
			String strInstanceName = "";
			PortLogStruct logStruct = null;			
			strInstanceName = GetValue(strFunction, "InitStructName", objEntry, xmlLogIoInfo);
            logStruct = (PortLogStruct)System.Activator.CreateInstance(GetValue(strFunction, "InitStructAssemblyName", objEntry, xmlLogIoInfo), strInstanceName).Unwrap();
			SetMethodParameter(logStruct.GetType().GetMethods(), logStruct, objEntry, xmlLogIoInfo, strFunction);
  
			return logStruct;
		}
		
		/// <param name="aobjMethds">method of I/O instance. </param>
        /// <param name="objInstance">instance of I/O. </param>
		/// <param name="objEntry">property value of I/O device that is used when call the class member. Entry is built 
		/// about delivery-class member, when get string that become the argument for the object. </param>
		/// <param name="xmlValues">property value of I/O device that is used when call the class member. xmlPropertyValues is built 
		/// about delivery-class member, when get string that become the argument for the object. </param>
		/// <param name="strFunction">Function name that is call </param>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
        /// <exception cref="Exception">When occur exception, this method is called.</exception>
		protected static void SetMethodParameter(MethodInfo[] aobjMethds, Object objInstance, UPOSEntry objEntry, BaseXMLDeviceInfo xmlValues, String strFunction)
		{
			// Each public Set method of the instance is treated as a setting, and its name without
			// "Set" is the lookup key, e.g. SetBaudRate reads "BaudRate". Every such method must
			// take at least one parameter, because its first parameter type is read without a
			// check.
			String strValue = "";
			String strMethodName = "";
			Object[] objKeyValue = null;
			
			// Method gets parameter and parameters do invoke
			for (int iIndex = 0; iIndex < aobjMethds.Length; iIndex++)
			{                
				strMethodName = aobjMethds[iIndex].Name;
                if (!strMethodName.StartsWith("Set"))
                {
                    continue;
                }
                // SetLogStruct takes a log struct object rather than a configuration string, so it
                // is never filled from settings.
                if (strMethodName.Equals("SetLogStruct"))
                {
                    continue;
                }

                strMethodName = strMethodName.Substring(3, (strMethodName.Length - (3)));
                // On a 64-bit OS the Parallel function reads its IoClassName from the
                // TmlptIoClassName key, while still calling SetIoClassName.
                if (strFunction.Equals("Parallel") && strMethodName.Equals("IoClassName") && opos.process.ProcessBitness.Is64BitOperatingSystem())
                {
                    strMethodName = "TmlptIoClassName";
                }
				strValue = GetValue(strFunction, strMethodName, objEntry, xmlValues);

				// An empty value means the setting is not configured: the setter is not called and
				// the instance keeps its own default.
				if (strValue.Length <= 0)
				{
					continue;
				}


				objKeyValue = new Object[1];
				objKeyValue[0] = strValue;
				
				// Only Int32 parameters are converted, and int.Parse throws FormatException on a
				// non-numeric value such as "9600bps". Any other parameter type receives the raw
				// string, so Invoke throws ArgumentException unless that type can take a string.
				if (aobjMethds[iIndex].GetParameters()[0].ParameterType.FullName.Equals("System.Int32"))
				{
                    objKeyValue[0] = int.Parse(strValue);
				}
				
				aobjMethds[iIndex].Invoke(objInstance, objKeyValue);
            }
		}
		
		/// <param name="strFunction">Function name that call I/O </param>
		/// <param name="strKey">property string of I/O. </param>
		/// <param name="objEntry">property value of I/O device that is used when call the class member. Entry is built 
		/// about delivery-class member, when get string that become the argument for the object. </param>
		/// <param name="xmlValues">property value of I/O device that is used when call the class member. xmlPropertyValues is built 
		/// about delivery-class member, when get string that become the argument for the object. </param>
		/// <returns> The string as result is returned. </returns>
		/// <exception cref="IllegalParamter">When property of entry is incomplete, or when property of entry isn't supported, this exception is called.</exception>
		/// <remarks> This method acquires information that become I/O target and sets it to parameter of class member. </remarks>
		protected static String GetValue(String strFunction, String strKey, UPOSEntry objEntry, BaseXMLDeviceInfo xmlValues)
		{
			// The lookup order is the registry entry key, then the key inside the strFunction
			// section, then the key at the top level of the XML info. An exception from any source
			// is swallowed and counts as not found.
			String strValue = null;
			try
			{
				if (null != objEntry)
				{
					strValue = objEntry.GetStringValue(strKey);
				}
			}
			catch(Exception)
			{
			}

			try
			{
				// An entry value of "" is treated like a missing one, so the XML can still supply
				// the value.
				if (strValue == null || strValue.Equals(""))
				{
					if (null != xmlValues)
					{
						strValue = xmlValues.GetValue(strFunction, strKey);
						if (strValue.Equals(""))
						{
							strValue = xmlValues.GetValue(strKey);
						}
					}
				}
			}
			catch(Exception)
			{
			}
            //MYPOS-12497 null全て""に変換
            if (strValue == null)
            {
                strValue = "";
            }

			return strValue;
		}
		
		/// <param name="iPowerStatus">The value that gets form I/O</param>
		/// <param name="iCapPowerReporting">Value of power report handling when used UPOS</param>
		/// <param name="objInitStruct">Object of InitStruct</param>
		/// <returns> Value of Power status that converted UPOS status.</returns>
		/// <remarks> If connect serial and printer, Power status conversions by handling; 
		/// otherwise return converted Power status by Power Report handling. </remarks>
		public static int GetPowerStatus(int iPowerStatus, int iCapPowerReporting, PortInitStruct objInitStruct)
		{
			// Serial ports convert signals by their own flow type. Port-handler structs with port
			// type 0 use flow 1, or flow 2 when the device type is 2. Everything else passes the
			// raw status straight to the UPOS mapping.
			if (objInitStruct is SerialInitStruct)
			{
				return GetPowerStatus(iPowerStatus, iCapPowerReporting, ((SerialInitStruct) objInitStruct).GetFlowType());
			}
			// Status of printer is Auto or Online is Printer connection status
			if ((objInitStruct is PortHandlerInitStruct) && (objInitStruct.GetPortType() == 0))
			{
				int iFlow = 1; 
				if (((PortHandlerInitStruct) objInitStruct).GetDeviceType() == 2)
				{
					iFlow = 2;
				}
				return GetPowerStatus(iPowerStatus, iCapPowerReporting, iFlow);
			}
			
			// Here a status other than 0, 3 or 4 maps to 2000.
			return GetUaltaNoStatus(iPowerStatus, iCapPowerReporting);
		}
		
		/// <param name="iPowerStatus">The value that gets form I/O</param>
		/// <param name="iCapPowerReporting">Value of power report handling when used UPOS</param>
		/// <param name="objInitStruct">Object of InitStruct</param>
		/// <returns> Value of Event power status that converted UPOS status.</returns>
		/// <remarks> If connect serial and printer, Power status conversion by handling; 
		/// otherwise return converted Power status by Power Report handling. </remarks>
		public static int GetEventPowerStatus(int iPowerStatus, int iCapPowerReporting, PortInitStruct objInitStruct)
		{
			// The dispatch is the same as in GetPowerStatus, but non-serial ports end in the event
			// mapping.
			if (objInitStruct is SerialInitStruct)
			{
				return GetEventPowerStatus(iPowerStatus, iCapPowerReporting, ((SerialInitStruct) objInitStruct).GetFlowType());
			}
			// Status of printer is Auto or Online is Printer connection status
			if ((objInitStruct is PortHandlerInitStruct) && (objInitStruct.GetPortType() == 0))
			{
				int iFlow = 1; 
				if (((PortHandlerInitStruct) objInitStruct).GetDeviceType() == 2)
				{
					iFlow = 2;
				}
				return GetPowerStatus(iPowerStatus, iCapPowerReporting, iFlow);
			}
			return GetUposEventPowerStatus(iPowerStatus, iCapPowerReporting);
		}
		
		/// <param name="iPowerStatus">The value that gets form I/O</param>
		/// <param name="iCapPowerReporting">Value of power report handling when used UPOS</param>
		/// <param name="iFlow">Value that handshake method is set</param>
		/// <returns> Value of Power Status that converted UPOS Status.</returns>
		/// <remarks> Acquire UPOS status by type of flow control. </remarks>
		public static int GetPowerStatus(int iPowerStatus, int iCapPowerReporting, int iFlow)
		{
			
			// Example: status 0x01 with flow 1 becomes 3, which yields 2003 with power reporting 2
			// and 2004 with power reporting 1.
			return GetUaltaNoStatus(GetSerialPowerStatus(iPowerStatus, iFlow), iCapPowerReporting);
		}
		
		/// <param name="iPowerStatus">The value that gets form I/O</param>
		/// <param name="iCapPowerReporting">Value of power report handling when used UPOS</param>
		/// <param name="iFlow">Value that handshake method is set</param>
		/// <returns> Value of Event power status that converted UPOS status.</returns>
		/// <remarks> Acquire UPOS Status in the method on the basis of type of flow control. </remarks>
		public static int GetEventPowerStatus(int iPowerStatus, int iCapPowerReporting, int iFlow)
		{
			
			return GetUposEventPowerStatus(GetSerialPowerStatus(iPowerStatus, iFlow), iCapPowerReporting);
		}
		
		/// <param name="iPowerStatus">The value that gets form I/O </param>
		/// <param name="iCapPowerReporting">Value of power report handling when used UPOS</param>
		/// <returns> Value of Event power status that converted UPOS status.</returns>
		/// <remarks> Acquire UPOS Status according to power report handling value. </remarks>
		protected static int GetUaltaNoStatus(int iPowerStatus, int iCapPowerReporting)
		{
			// Power reporting 0 always gives 2000, whatever the signals are.
			if (iCapPowerReporting == 0)
			{
				return 2000;
			}
			
			int iUposStatus = 2000; 
			// For reporting 1 or 2, status 0 maps to 2001. Status 3 maps to 2004 (reporting 1) or
			// 2003 (reporting 2), and status 4 maps to 2004 (reporting 1) or 2002 (reporting 2).
			// Any other status stays 2000, and so do 3 and 4 when reporting is above 2.
			switch (iPowerStatus)
			{
				
				case 0: 
					iUposStatus = 2001;
					break;
				
				case 3: 
					if (iCapPowerReporting == 1)
					{
						iUposStatus = 2004;
					}
					else if (iCapPowerReporting == 2)
					{
						iUposStatus = 2003;
					}
					break;
				
				case 4: 
					if (iCapPowerReporting == 1)
					{
						iUposStatus = 2004;
					}
					else if (iCapPowerReporting == 2)
					{
						iUposStatus = 2002;
					}
					break;
				}
			
			return iUposStatus;
		}
		
		/// <param name="iPowerStatus">The value that gets form I/O </param>
		/// <param name="iCapPowerReporting">Value of power report handling when used UPOS</param>
		/// <returns> Value of power status that converted UPOS status.</returns>
		/// <remarks> Acquire UPOS Event Status according to power report handling value.</remarks>
		protected static int GetUposEventPowerStatus(int iPowerStatus, int iCapPowerReporting)
		{
			// Unlike GetUaltaNoStatus, reporting 0 is not special-cased and the fallback is
			// 2002, so an unknown status reports 2002 rather than 2000. Status 4 with reporting 2
			// also stays 2002.
			int iUposStatus = 2002; 
			switch (iPowerStatus)
			{
				
				case 0: 
					iUposStatus = 2001;
					break;
				
				case 3: 
					if (iCapPowerReporting == 1)
					{
						iUposStatus = 2004;
					}
					else if (iCapPowerReporting == 2)
					{
						iUposStatus = 2003;
					}
					break;
				
				case 4: 
					if (iCapPowerReporting == 1)
					{
						iUposStatus = 2004;
					}
					break;
				}
			
			return iUposStatus;
		}
		
		/// <param name="iPowerStatus">The value that gets form I/O </param>
		/// <param name="iFlow">Value that handshake method is set</param>
		/// <returns> Value of Power Status changed handshake.</returns>
		/// <remarks> Status was changed according to handshake method. </remarks>
		protected static int GetSerialPowerStatus(int iPowerStatus, int iFlow)
		{
			// Flow 1 tests bit 0 and flow 2 tests bit 1: a set bit yields 3 and a clear bit yields
			// 0. Any other flow value returns the status unchanged, e.g. flow 0 with status 4
			// stays 4.
			int iNewStatus = iPowerStatus;
			if (iFlow == 1)
			{
				if ((iPowerStatus & 1) == 1)
				{
					iNewStatus = 3;
				}
				else
				{
					iNewStatus = 0;
				}
			}
			else if (iFlow == 2)
			{
				if ((iPowerStatus & 2) == 2)
				{
					iNewStatus = 3;
				}
				else
				{
					iNewStatus = 0;
				}
			}
			
			return iNewStatus;
		}
		
		/// <param name="objInitStruct">Description : Handling type or handshake method handling.</param>
		/// <returns> Used handshake during serial I/O communications. </returns>
		public static int GetFlowType(PortInitStruct objInitStruct)
		{
			// Structs that are not serial report flow type 1.
			int iFlop = 1; 
			
			
			if (objInitStruct is SerialInitStruct)
			{
				iFlop = ((SerialInitStruct) objInitStruct).GetFlowType();
			}
			
			return iFlop;
		}
	}
}
