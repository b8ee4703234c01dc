/*
 * Creates and shares BaseConfirmState objects, one per equal pair of device info and class names.
 * Each object is reference counted in the static list g_vInstance under a lock on the type. The
 * UPOSEntry overload may parse an XML file, builds both structs, and adjusts the main class name
 * for USB-serial mode and offline commands. It then delegates to the struct overload, which reuses
 * a matching entry or creates one by reflection and calls Initialize. DeleteInstance decrements
 * the count and removes the entry at zero. Failures return null rather than throw.
 */
using System;
using System.Collections;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.util;


namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{

	public class PrinterStateFactory
	{
		private static System.Collections.ArrayList g_vInstance;
		private InstanceStruct m_instance;

		public static BaseConfirmState CreateInstance(jp.co.mivolix.uposcommon.util.UPOSEntry uposEntry, System.String strDeviceName)
		{
			return CreateInstance(uposEntry, strDeviceName, false);
		}

		/// <summary>
		/// An instance exists only to build an InstanceStruct bound to it; callers use the static
		/// methods.
		/// </summary>
		private PrinterStateFactory()  //add 2008/09/19
		{
			m_instance = new InstanceStruct(this);
		}

		static PrinterStateFactory()
		{
			g_vInstance = new System.Collections.ArrayList(0);
		}

		public static BaseConfirmState CreateInstance(jp.co.mivolix.uposcommon.util.UPOSEntry uposEntry, System.String strDeviceName, bool bOfflineCommandExecute)
		{
			//add XML analysis
			System.String strXMLFile;
			try
			{
				// Only the LineDisplay category parses the XML file. A failure to read the
				// category or to parse the file returns null.
				if (uposEntry.GetStringValue("deviceCategory").Equals("LineDisplay"))
				{
					//---------------------------------------------------------
					// XML Open
					try
					{
						strXMLFile = uposEntry.GetStringValue("PrinterConfigurationFile");
						XMLParser.ExecuteParser(strXMLFile);
					}
					catch (System.Exception)
					{
						return null;
					}
					//---- XML Parser execute end ----------------------
					//---------------------------------------------------------
				}
			}
			catch (System.Exception)
			{
				return null;
			}
			DeviceInfoStruct deviceInfo = InitStructCreator.CreateDeviceInfoStruct(uposEntry);
			PrinterStateClassNameStruct classNames = InitStructCreator.CreateClassNameStruct(strDeviceName);
			if ((deviceInfo == null) || (classNames == null))
			{
				return null;
			}

			int iPortType;
			bool bUSBSerialCompatible;

			try
			{
				iPortType = uposEntry.GetIntValue("PortType");
				bUSBSerialCompatible = uposEntry.GetBooleanValue(jp.co.mivolix.uposcommon.MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_USB_SERIAL_COMPATIBLE);
				// With port type 2 and the USB-serial flag, a name such as a.b.CommonPrinterState
				// becomes a.b.PrinterState_USBSerialCompatible. The offline option then appends
				// ForOfflineCommand to whatever name results.
				if (iPortType == 2)
				{
					if (bUSBSerialCompatible)
					{
						if (classNames.GetMainClassName().EndsWith(".CommonPrinterState"))
						{
							System.String strMainClsName = classNames.GetMainClassName();
							strMainClsName = strMainClsName.Substring(0, (strMainClsName.LastIndexOf('.')) - (0));
							strMainClsName = strMainClsName + ".PrinterState_USBSerialCompatible";
							classNames.SetMainClassName(strMainClsName);
						}
					}
				}

				if (bOfflineCommandExecute)
				{
					System.String strMainClsName = classNames.GetMainClassName();
					strMainClsName = strMainClsName + "ForOfflineCommand";
					classNames.SetMainClassName(strMainClsName);
				}
			}
			catch (System.Exception)
			{
			}

			// Exceptions while reading PortType or the flag are swallowed, and creation goes on
			// with the class name as adjusted so far.
			return CreateInstance(deviceInfo, classNames);
		}

		public static BaseConfirmState CreateInstance(DeviceInfoStruct deviceInfo, PrinterStateClassNameStruct className)
		{
			lock (typeof(PrinterStateFactory))
			{
				if ((deviceInfo == null) || (className == null))
				{
					return null;
				}

				InstanceStruct iStruct = null;
				// Matches use Equals on both structs; a match increments its count and returns the
				// same object, so callers share it.
				for (int t = 0; t < g_vInstance.Count; t++)
				{
					iStruct = (InstanceStruct)g_vInstance[t];
					if ((iStruct.GetDeviceInfo().Equals(deviceInfo)) && (iStruct.GetClassNames().Equals(className)))
					{
						iStruct.IncrementCounter();
						return iStruct.GetPrinterState();
					}
				}

				System.String mainClassName = className.GetMainClassName();
				System.String mainAssemNM = className.GetMainClassAssemName();
				BaseConfirmState core = null;
				try
				{
					// Without an assembly name, the type is looked up by name and its
					// parameterless constructor runs. An unknown type or a type with no public
					// constructor leaves the lookup or core null, the next call throws, and null
					// is returned.
					if ((mainAssemNM == null) || (mainAssemNM.Equals("")))
					{
						System.Type type = System.Type.GetType(mainClassName);
						System.Reflection.ConstructorInfo[] cinfo = type.GetConstructors();
						System.Type[] types = new System.Type[0];
						for (int i = 0; i < cinfo.Length; i++)
						{
							System.Reflection.ParameterInfo[] pinfo = cinfo[i].GetParameters();
							core = (BaseConfirmState)type.GetConstructor(types).Invoke(new Object[]{});
							break;
						}
					}
					else
					{
						System.Runtime.Remoting.ObjectHandle h = null;
						// With an assembly name, Activator creates the object in that assembly and
						// returns a handle, which Unwrap turns into the instance.
						h = System.Activator.CreateInstance(mainAssemNM, mainClassName);
						System.Object oo = h.Unwrap();
						core = (BaseConfirmState)oo;
					}
					core.Initialize(className);
				}
				catch (System.Exception)
				{
					return null;
				}

				// A new entry starts at count 1 and is added only after Initialize succeeds.
				iStruct = (new PrinterStateFactory()).GetInstanceStruct();  //add 2008/09/19
				iStruct.SetConfirmState(core);
				iStruct.SetDeviceInfo(deviceInfo);
				iStruct.SetClassNames(className);
				iStruct.IncrementCounter();
				g_vInstance.Add(iStruct);
				return core;
			}
		}//end of Method

		/// <summary>
		/// The entry is found by reference. For example, after two CreateInstance calls the first
		/// delete leaves count 1; the second clears the entry and removes it. An unknown or null
		/// object changes nothing.
		/// </summary>
		public static void  DeleteInstance(BaseConfirmState confirmState)
		{
			lock (typeof(PrinterStateFactory))
			{
				if (confirmState == null)
				{
					return;
				}

				InstanceStruct iStruct = null;
				for (int t = 0; t < g_vInstance.Count; t++)
				{
					iStruct = (InstanceStruct) g_vInstance[t];
					if (iStruct.GetPrinterState() == confirmState)
					{
						iStruct.DecrementCounter();
						if (iStruct.IsExist())
						{
							break;  //goto end
						}
						else
						{
							iStruct.SetClassNames(null);
							iStruct.SetDeviceInfo(null);
							iStruct.SetConfirmState(null);
							g_vInstance.RemoveAt(t);
							g_vInstance.TrimToSize();
							break;  //goto end
						}
					}
				}
			}
		}//end of Method

		public virtual InstanceStruct GetInstanceStruct()  //add 2008/09/19
		{
			return m_instance;
		}

		//add start 2008/09/19
		public class InstanceStruct
		{
			private BaseConfirmState m_ConfirmState;
			private DeviceInfoStruct m_DeviceInfo;
			private PrinterStateClassNameStruct m_ClassNames;
			private int m_iCreateCounter;

			//add end 2008/09/19
			private PrinterStateFactory enclosingInstance;

			public InstanceStruct(PrinterStateFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			//add start 2008/09/19
			public virtual void  SetConfirmState(BaseConfirmState confirmState)
			{
				m_ConfirmState = confirmState;
			}
			//add start 2008/09/25
			public virtual BaseConfirmState GetPrinterState()
			{
				return m_ConfirmState;
			}
			public virtual DeviceInfoStruct GetDeviceInfo()
			{
				return m_DeviceInfo;
			}
			public virtual void  SetDeviceInfo(DeviceInfoStruct deviceInfo)
			{
				m_DeviceInfo = deviceInfo;
			}
			public virtual PrinterStateClassNameStruct GetClassNames()
			{
				return m_ClassNames;
			}
			public virtual void  SetClassNames(PrinterStateClassNameStruct classNames)
			{
				m_ClassNames = classNames;
			}
			public virtual bool IsExist()
			{
				if (m_iCreateCounter == 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			//add end 2008/09/25

			public PrinterStateFactory GetEnclosing_Instance()
			{
				return enclosingInstance;
			}
			public virtual void  IncrementCounter()
			{
				m_iCreateCounter++;
			}
			public virtual void  DecrementCounter()
			{
				// The count never goes below zero, so an extra decrement still leaves the entry
				// reported as not existing.
				m_iCreateCounter--;
				if (m_iCreateCounter < 0)
					m_iCreateCounter = 0;
			}
		}
		//add end 2008/09/19
	}
}
