namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init
{
	using System;
	using System.Collections;
    using System.Reflection;
	
    using BasePortControl = jp.co.mivolix.pos.comm.v3_0001.BasePortControl;
	
	/// <summary> Class that the instance for initialization control is generated to AdminToServiceUE3 Package from
	/// PrinterInitalizeFactory Package.
	/// </summary>
	public class PrinterInitializeFactory
	{
		/// <summary>
		/// Maps each port object to one shared initialization object and its open count. It is
		/// static, so every caller in the process shares the same table.
		/// </summary>
		private static Hashtable g_MapTable = new Hashtable(0);

		/// <summary>
		/// Private, so instances are only made inside this class to own a PrinterInitializeStruct.
		/// </summary>
		private PrinterInitializeFactory()
		{
		}
		/// <summary>
		/// Overload for the normal class name, with no ForOfflineCommand suffix added.
		/// </summary>
		public static BasePrinterInitialization CreateInstance(BasePortControl port, System.String strClassName, System.String strClassAssem)
		{
			return CreateInstance(port, strClassName, strClassAssem, false);
		}

		private PrinterInitializeStruct GetResponseStruct()
		{
			// The nested struct needs a factory instance to be constructed, and this method
			// supplies one.
			return new PrinterInitializeStruct(this);
		}
		
		//GroupScan Security related response [5011:20090204] Here
		/// <summary> The method that the instance for initialization control is generated to the generation of constructor (Class method) and the setting of Class Member. </summary>
		/// <param name="port">												：Object of jp.co.mivolix.pos.comm.BasePortControl  </param>
		/// <param name="strClassName">										：Assembly qualified name of Initializing class.</param>
		/// <param name="strClassAssem">									：Path of Initializing class library file. </param>
		/// <param name="bOfflineCommand">									：Initializing class library file name conversion (XXX ⇒ XXXForOfflineCommand) </param>
		/// <returns> 
		/// Object of the initialized object in initialization control of Printer that cover Mivolix type.
		/// The instance already registered for the port is shared.
		/// Null is returned when the instance cannot be generated or the registered class differs.
		/// </returns>
		public static BasePrinterInitialization CreateInstance(BasePortControl port, System.String strClassName, System.String strClassAssem, bool bOfflineCommand)
		{
			// With bOfflineCommand set, "ForOfflineCommand" is added to the given name. For
			// example "A.B.Init" becomes "A.B.InitForOfflineCommand".
			System.String strInitClassName;
			if (bOfflineCommand)
			{
				System.Text.StringBuilder b = new System.Text.StringBuilder(strClassName);
				b.Append("ForOfflineCommand");
				strInitClassName = b.ToString();
			}
			else
			{
				strInitClassName = strClassName;
			}
			
			BasePrinterInitialization objRet = null;
			PrinterInitializeStruct objPrinterIniStruct = null;

			// No entry can be keyed on a null port, so null is returned at once.
			if (port == null)
			{
				return null;
			}
			try
			{
				// A missing key gives null here, which leads to the create path below.
				objPrinterIniStruct = (PrinterInitializeStruct) g_MapTable[port];
			}
			catch (System.Exception)
			{
			}
			
			if (objPrinterIniStruct == null)
			{
				// Only the duplicate generation check of Instance
				//
				// Create the instance from the class name
				try
				{
					// With no assembly path, the name is resolved by Type.GetType. It then has to
					// be assembly-qualified unless the type is in this assembly or mscorlib.
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						Type objClass = Type.GetType(strInitClassName);
						
						// Constructor without arguments
						ConstructorInfo[] cis = objClass.GetConstructors();
						Type[] objClassArgs = new Type[0];
						for (int i = 0; i < cis.Length; ++i)
						{
							ParameterInfo[] tmppif = cis[i].GetParameters();
							// Calls the constructor that takes no parameters. Any failure, such as
							// a type that is not found or has no such constructor, is caught below
							// and turns into a null return.
							objRet = (BasePrinterInitialization) objClass.GetConstructor(objClassArgs).Invoke(new System.Object[]{});
							break;
						}
					}
					else
					{
						System.Runtime.Remoting.ObjectHandle obj = null;
						// Loads the named type from the given assembly. The cast below throws if
						// the type does not derive from BasePrinterInitialization.
						obj = System.Activator.CreateInstance(strClassAssem, strInitClassName);
						System.Object tmpObj = obj.Unwrap();
						objRet = (BasePrinterInitialization) tmpObj;
					}
					
					objPrinterIniStruct = new PrinterInitializeFactory().GetResponseStruct();
					objPrinterIniStruct.SetObject(objRet);
					// The first user starts the count at 1. Each DeleteInstance call must be
					// matched by one successful CreateInstance call.
					objPrinterIniStruct.IncrementOpenCounter();
					// The port is attached only to a newly made object. Later users get the object
					// already bound to this port.
					objRet.SetPortControl(port);
				}
				catch (System.Exception)
				{
					return null;
				}
				// The entry is added only after creation has fully succeeded, so a failed attempt
				// leaves nothing in the table.
				g_MapTable.Add(port, objPrinterIniStruct);
			}
			else
			{
				objRet = objPrinterIniStruct.GetObject();
				// A second user must ask for the same class, with the suffix applied, as the
				// first. Otherwise it gets null and the count is not raised.
				if (!objRet.GetType().FullName.Equals(strInitClassName))
				{
					// Return null when object of Component differs
					return null;
				}	
				objPrinterIniStruct.IncrementOpenCounter();
			}
			return objRet;
		}
		
		/// <summary> The method that the instance for initialization control method to operate one elimination by the following method.
		/// 　jp.co.mivolix.upos.pntr.init.BasePrinterInitialization.close
		/// 　jp.co.mivolix.upos.pntr.init.BasePrinterInitializationForOfflineCommand.close
		/// </summary>
		/// <param name="port">												：Object of jp.co.mivolix.pos.comm.BasePortControl</param>
		public static void  DeleteInstance(BasePortControl port)
		{
			// Each call releases one use of the port's shared object. The object is closed only
			// when the last use is gone.
			BasePrinterInitialization objRet = null;
			PrinterInitializeStruct objPrinterIniStruct = null;
			// A null port or a port that is not registered is ignored.
			if (port == null)
			{
				return ;
			}
			
			try
			{
				objPrinterIniStruct = (PrinterInitializeStruct) g_MapTable[port];
			}
			catch (System.Exception)
			{
			}
			if (objPrinterIniStruct != null)
			{
				objPrinterIniStruct.DecrementOpenCounter();
				// When the count reaches 0, the object is closed, cleared and removed. The next
				// CreateInstance for this port then builds a new object.
				if (objPrinterIniStruct.IsOpenCounterEmpty())
				{
					objRet = objPrinterIniStruct.GetObject();
					objRet.Close();
					objPrinterIniStruct.SetObject(null);
					g_MapTable.Remove(port);
				}
			}
		}
		
		/// <summary> Class that defined the bottom of Class that is created to PrinterInitializeFactory only</summary>
		private class PrinterInitializeStruct
		{
			/// <summary>
			/// Reference to the factory instance that built this struct. Nothing else reads it
			/// inside the class.
			/// </summary>
			private PrinterInitializeFactory enclosingInstance;
			public PrinterInitializeFactory getEnclosing_Instance()
			{
				return enclosingInstance;
			}
			/// <summary> Opened count of Value for management.	</summary>
			private int m_iOpenCounter;
			
			/// <summary> Instance variable Object for management. </summary>
			private BasePrinterInitialization m_Object;
			
			public PrinterInitializeStruct(PrinterInitializeFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			/// <summary> Method to judge whether the open counter is "Empty"</summary>
			/// <returns> 
			/// The Open counter judge Whether "Empty" or not 
			/// 　　True：Empty
			/// 　　False：Have   
			/// </returns>
			public virtual bool IsOpenCounterEmpty()
			{
				// Only exactly 0 counts as empty. A count driven below 0 by extra releases would
				// not trigger the close.
				return (m_iOpenCounter == 0);
			}
			
			/// <summary> Method to seek the management Object of initilization control.</summary>
			/// <returns> Object of current management of initilization control </returns>
			public virtual BasePrinterInitialization GetObject()
			{
				return m_Object;
			}
			
			/// <summary> Method to setting the management Object of initilization control.</summary>
			/// <param name="obj"> Object of management of initilization control</param>
			public virtual void  SetObject(BasePrinterInitialization obj)
			{
				m_Object = obj;
			}
			
			/// <summary> The method to count up one opened count value. </summary>
			public virtual void  IncrementOpenCounter()
			{
				// Counts one more user of the shared object on this port.
				m_iOpenCounter++;
			}
			
			/// <summary> The method to count down one closed count value. </summary>
			public virtual void  DecrementOpenCounter()
			{
				// Counts one user fewer. No lower limit is enforced here.
				m_iOpenCounter--;
			}
		}
	}
}
