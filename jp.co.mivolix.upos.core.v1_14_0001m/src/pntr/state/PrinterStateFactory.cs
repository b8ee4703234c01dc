/*
 * Builds printer state confirmation objects and shares them by reference count. The UPOSEntry
 * overload reads device settings, may parse a configuration file and may swap the main class name
 * for USB-serial ports, then hands off to the struct overload. That overload looks in the static
 * list for an entry with equal device info and class names and reuses its object, or creates one
 * by reflection, calls Initialize on it and records it. DeleteInstance lowers the count and drops
 * the entry at zero. Both list methods lock on the factory type, so every read and write of the
 * list goes through that lock.
 */
using System;
using System.Collections;
using System.Reflection;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	public class PrinterStateFactory
	{
		/// <summary>
		/// Static list of InstanceStruct entries, one per live confirmation object; the static
		/// constructor creates it empty, and it is read and changed only under the lock on the
		/// factory type.
		/// </summary>
		private static ArrayList g_vInstance;
		private InstanceStruct m_instance;
		
		/// <summary>
		/// Private, so the only factory objects are the short-lived ones made in CreateInstance to
		/// obtain a new InstanceStruct bound to them.
		/// </summary>
		private PrinterStateFactory()
		{
			m_instance = new InstanceStruct(this);
		}
		
		
		public static BaseConfirmState CreateInstance(UPOSEntry uposEntry, System.String strDeviceName)
		{
			try
			{
				// Only the LineDisplay category parses the configuration file here; a failure
				// while parsing, or while reading deviceCategory, returns null before any struct
				// is built.
				if (uposEntry.GetStringValue("deviceCategory").Equals("LineDisplay"))
				{
					try
					{
						XMLParser.ExecuteParser(uposEntry.GetStringValue("PrinterConfigurationFile"));
					}
					catch (Exception e)
					{
						return null;
					}
				}
			}
			catch (Exception e)
			{
				return null;
			}

			DeviceInfoStruct deviceInfo = InitStructCreator.CreateDeviceInfoStruct(uposEntry);
			PrinterStateClassNameStruct classNameStruct = InitStructCreator.CreateClassNameStruct(strDeviceName);
			// If either struct comes back null, creation ends with null.
			if (deviceInfo == null || classNameStruct == null)
			{
				return null;
			}
			
			try
			{
				int iPortType = uposEntry.GetIntValue("PortType");
				bool bUSBSerialCompatibleEnabled = uposEntry.GetBooleanValue("Upos.USB_Serial");
				// For port type 2 with the USB_Serial flag set, a main class name ending in
				// ".CommonPrinterState" keeps its namespace and gets its last segment swapped,
				// e.g. "a.b.CommonPrinterState" becomes "a.b.PrinterState_USBSerialCompatible".
				// Any exception in this block leaves the name unchanged and creation carries on.
				if ((iPortType == 2) && bUSBSerialCompatibleEnabled)	//USB
				{
					String strControlCode = classNameStruct.GetMainClassName();
					if (strControlCode.EndsWith(".CommonPrinterState"))
					{
						strControlCode = strControlCode.Substring(0, strControlCode.LastIndexOf('.'));
						strControlCode += ".PrinterState_USBSerialCompatible";
						classNameStruct.SetMainClassName(strControlCode);
					}
				}
			}
			catch (Exception e)
			{
				// Does not do any processing even if it carries out error in here.
			}
			
			return CreateInstance(deviceInfo, classNameStruct);
		}
		
		//--------------------------------------------------
		//	Generate instance and initial processign running
		//--------------------------------------------------
		//	@param	deviceInfo	Device information
		//	@param	className	Class names of the confirmation class
		//	@return	Return the confirmation class which succeeds generation
		//--------------------------------------------------
		public static BaseConfirmState CreateInstance(DeviceInfoStruct deviceInfo, PrinterStateClassNameStruct className)
		{
			lock (typeof(PrinterStateFactory))
			{
				if (deviceInfo == null || className == null)
				{
					return null;
				}
				
				//Check whether if instance which conditions coincided to the inside of List exists.
				InstanceStruct instanceStruct = null;
				// Each entry is compared with Equals, so a second caller with equal device info
				// and class names gets the same object, and its count goes up by one instead of a
				// new object being created.
				for (int i = 0; i < g_vInstance.Count; i++)
				{
					instanceStruct = (InstanceStruct) g_vInstance[i];
					if (instanceStruct.GetDeviceInfo().Equals(deviceInfo) && instanceStruct.GetClassNames().Equals(className))
					{
						instanceStruct.IncrementCounter();
						return instanceStruct.GetPrinterState();
					}
				}

				//Instance generation of operation class
				System.String classNameCtl = className.GetMainClassName();
				System.String classNameAssem = className.GetMainClassAssemName();
				
				BaseConfirmState confirmState = null;
				try
				{
					// With no assembly name, the type is resolved by Type.GetType from the class
					// name alone; otherwise Activator loads it from the named assembly.
					if (classNameAssem == null || classNameAssem.Equals(""))
					{
						//----------------------
						//Create instance of specified namespace.
						//----------------------
						Type type = System.Type.GetType(classNameCtl);
						ConstructorInfo[] conInfo;	//Get information of constructor.
						conInfo = type.GetConstructors();
						Type[] argType = new Type[0];
						// The loop runs at most once and always invokes the parameterless
						// constructor. If the type has no public constructors, confirmState stays
						// null and the Initialize call throws into the catch, so null is returned.
						for (int i = 0; i < conInfo.Length; i++)
						{
							ParameterInfo[] paramsNum = conInfo[i].GetParameters();
							Object[] arg = new Object[0];
							confirmState = (BaseConfirmState) type.GetConstructor(argType).Invoke(arg);
							break;
						}
					}
					else
					{
						//----------------------
						//Create instance of specified namespace. (dll specification)
						//----------------------
						confirmState = (BaseConfirmState) System.Activator.CreateInstance(classNameAssem, classNameCtl).Unwrap();
					}
					// Initialize receives the class-name struct before the object is shared. Any
					// failure in lookup, construction or Initialize returns null, and nothing is
					// added to the list.
					confirmState.Initialize(className);
				}
				catch (Exception e)
				{
					return null;
				}

				//Assignment process of confirmation instance
				instanceStruct = new PrinterStateFactory().GetInstanceStruct();
				instanceStruct.SetConfirmState(confirmState);
				instanceStruct.SetDeviceInfo(deviceInfo);
				instanceStruct.SetClassNames(className);
				
				// A new entry starts with a count of one, matching the single caller that received
				// it.
				instanceStruct.IncrementCounter();
				g_vInstance.Add(instanceStruct);
				
				return confirmState;
			}
		}
		
		//--------------------------------------------------
		//	Delete instance
		//--------------------------------------------------
		//	@param	confirmState  	Confirmation class which becomes removal object
		//--------------------------------------------------
		public static void  DeleteInstance(BaseConfirmState confirmState)
		{
			lock (typeof(PrinterStateFactory))
			{
				if (confirmState == null)
				{
					return ;
				}
				
				InstanceStruct instanceStruct = null;
				for (int i = 0; i < g_vInstance.Count; i++)
				{
					instanceStruct = (InstanceStruct) g_vInstance[i];
					// Entries are matched by reference here, not by Equals; passing an object that
					// is not in the list does nothing.
					if (instanceStruct.GetPrinterState() == confirmState)
					{
						instanceStruct.DecrementCounter();
						// While other holders remain, the entry stays and the loop stops. At zero
						// its references are cleared, the entry is removed and the list capacity
						// is trimmed.
						if (instanceStruct.IsExist())
						{
							break;
						}
						instanceStruct.SetClassNames(null);
						instanceStruct.SetDeviceInfo(null);
						instanceStruct.SetConfirmState(null);
						g_vInstance.RemoveAt(i);
						g_vInstance.TrimToSize();
						return ;
					}
				}
			}
		}

		static PrinterStateFactory()
		{
			g_vInstance = new ArrayList(0);
		}

		public virtual InstanceStruct GetInstanceStruct()
		{
			return m_instance;
		}

		/// <summary>
		/// Bookkeeping record for one shared confirmation object: the object, the device info and
		/// class names it was built for, and how many callers hold it.
		/// </summary>
		public class InstanceStruct
		{
			private BaseConfirmState m_ConfirmState;
			private DeviceInfoStruct m_DeviceInfo;
			private PrinterStateClassNameStruct m_ClassNames;
			private int m_iCreateCounter;
			private PrinterStateFactory enclosingInstance;
			
			public InstanceStruct(PrinterStateFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			public virtual void SetConfirmState(BaseConfirmState confirmState)
			{
				m_ConfirmState = confirmState;
			}
			
			public virtual BaseConfirmState GetPrinterState()
			{
				return m_ConfirmState;
			}
			
			public virtual DeviceInfoStruct GetDeviceInfo()
			{
				return m_DeviceInfo;
			}
			
			public virtual void SetDeviceInfo(DeviceInfoStruct deviceInfo)
			{
				m_DeviceInfo = deviceInfo;
			}
			
			public virtual PrinterStateClassNameStruct GetClassNames()
			{
				return m_ClassNames;
			}
			
			public virtual void SetClassNames(PrinterStateClassNameStruct classNames)
			{
				m_ClassNames = classNames;
			}
			
			public virtual bool IsExist()
			{
				if (m_iCreateCounter == 0)
				{
					return false;
				}
				return true;
			}
			
			public PrinterStateFactory GetEnclosing_Instance()
			{
				return enclosingInstance;
			}
			
			public virtual void IncrementCounter()
			{
				m_iCreateCounter++;
			}
			
			/// <summary>
			/// The count is held at zero, so extra deletes for the same object leave it at zero
			/// rather than going negative.
			/// </summary>
			public virtual void DecrementCounter()
			{
				m_iCreateCounter--;
				if (m_iCreateCounter < 0)
				{
					m_iCreateCounter = 0;
				}
			}
		}
	}
}
