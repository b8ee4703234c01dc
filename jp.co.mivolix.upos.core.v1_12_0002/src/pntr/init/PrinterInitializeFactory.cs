// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/init/PrinterInitializeFactory.cs).
using System;
using jp.co.mivolix.pos.comm.v4_0001;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	/// <summary>
	/// The factory for BasePrinterInitialization class
	/// </summary>
	public class PrinterInitializeFactory
	{
		// Constants its users name that were missing here (values: the literals other core versions use at the same places, else UPOS values).
		public const string ENTRY_OFFLINE_EXECUTIION_DEVICE_KEY = "OfflineExecutionDevice";
		public const string ENTRY_OFFLINE_EXECUTIION_INITIALIZE_KEY = "OfflineExecutionInitializeSetting";
		
		// constructor
		private PrinterInitializeFactory()
		{
		}

		// implementation
		private PrinterInitializeStruct GetResponseStruct()
		{
			return new PrinterInitializeStruct(this);
		}
		/// <summary>
		/// Shared by all callers and keyed by port. Hashtable supports one writer with many readers
		/// but takes no lock here, so concurrent creates or deletes on the same port are not
		/// serialised.
		/// </summary>
		private static System.Collections.Hashtable g_MapTable = new System.Collections.Hashtable(0);

		/// <summary>
		/// Instantiates a concrete type of PrinterInitializeControl object based on strClassName parameter.<BR>
		/// This factory should be instantiated only once by upos.core.pntr.init Package. 
		/// Proper object should be gotten inside upos.core.pntr.init Package according to strClassName 
		/// from PntrPropertyInitilize.xml. Proper object means an object that has done proper initialization 
		/// actions for upos.core.pntr Package. 
		/// When the single port environment is composed, simply generate an instance of PrinterInitializeControl. 
		/// Procedure of preventing multiple instantiations is complicated since this factory is mandatory 
		/// for functions that require bi-directional communication.</P>
		/// </summary>
		/// <param name="port">BasePortControl object</param>
		/// <param name="strClassName">Proper class name(qualified class name)</param>
		/// <param name="strClassAssem">Namespace</param>
		/// <returns>Returns an instance of PrinterInitializeControl object which has been created based on strClassName parameter.</returns>
		public static BasePrinterInitialization CreateInstance(BasePortControl port, System.String strClassName, System.String strClassAssem)
		{
			// There is one initializer per port. The first call builds it, and later calls reuse
			// it and count one more open.
			BasePrinterInitialization obj = null;
			PrinterInitializeStruct iStruct = null;
			if (port == null)
			{
				return null;
			}
			try
			{
				iStruct = (PrinterInitializeStruct) g_MapTable[port];
			}
			catch (System.Exception)
			{
				;
			}
			if (iStruct == null)
			{
				try
				{
					// With no assembly name, Type.GetType resolves only assembly-qualified names
					// or types in this or the core assembly. An unresolved name gives null,
					// throws, and the catch returns null.
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						System.Type type = System.Type.GetType(strClassName);
						
						// Get the count of constructor
						System.Reflection.ConstructorInfo[] conInfo = type.GetConstructors();
						System.Type[] argTypes = new System.Type[]{};
						// Only looks for whether any constructor exists. It always invokes the
						// parameterless one, and a type without it throws and yields null.
						for (int i = 0; i < conInfo.Length; i++)
						{
							/*
							Get the count of constructor parameter (Null is int)
							*/
							int paramCount = conInfo[i].GetParameters().Length;
							
							/*
							Generate an instance according to the count of parameter
							In the example below, a constructor with no parameter is given.
							*/
							obj = (BasePrinterInitialization) type.GetConstructor(argTypes).Invoke(new System.Object[]{});
							break;
						}
					}
					else
					{
						obj = (BasePrinterInitialization) System.Activator.CreateInstance(strClassAssem, strClassName).Unwrap();
					}
					// The open count is raised before SetPortControl. If that throws, nothing is
					// stored in the table, so no count leaks.
					iStruct = new PrinterInitializeFactory().GetResponseStruct();
					iStruct.SetObject(obj);
					
					/*
                    Obtains the number of open counters
					*/
					iStruct.IncrementOpenCounter();
					
					/*
                    Set PortControl
					*/
					obj.SetPortControl(port);
				}
				catch (System.Exception)
				{
					return null;
				}
				
				/*
				Produce the hash table.
				*/
				g_MapTable.Add(port, iStruct);
			}
			else
			{
				
				obj = iStruct.GetObject();
				/*
				Compare QN of the object in the case of UnifiedPOSDevice2. If not, generate an exception.
				*/
				if (!obj.GetType().FullName.Equals(strClassName))
				{
					return null;
				}

				/*
                Obtains the number of open counters
				*/
				iStruct.IncrementOpenCounter();
				
				/*
				If not the firstly generated instance(Object), 
				the method is the same as CreateInstance. 
				Object is returned here
				*/
			}
			return obj;
		}
		
		/// <summary>
		/// Discard the objcet corresponding to port parameter from the hash table.
		/// </summary>
		/// <param name="port">PortControl object</param>
		public static void  DeleteInstance(BasePortControl port)
		{
			PrinterInitializeStruct iStruct = null;
			if (port == null)
			{
				return ;
			}
			
			try
			{
				iStruct = (PrinterInitializeStruct) g_MapTable[port];
			}
			catch (System.Exception)
			{
				;
			}
			// Each successful CreateInstance must be matched by one DeleteInstance. Extra calls
			// drive the count negative, and the instance then stays in the table forever.
			if (iStruct != null)
			{
				/*
                Decrements the number of open counters
				*/
				iStruct.DecrementOpenCounter();
				
				/*
				Release the created hash table and destroy the instance.
				If the number of open counters becomes 0.
				*/
				if (iStruct.IsOpenCounterEmpty())
				{
					/*
					Close BasePrinterInitialization
					*/
					iStruct.GetObject().Close();
					
					/* Release the created object
					*/
					iStruct.SetObject(null);
					
					/*
					Release the created Hashtable
					*/
					g_MapTable.Remove(port);
				}
			}
		}

		/// <summary>
		/// Retains instance and co-relation key(?) of each open counter
		/// </summary>
		private class PrinterInitializeStruct
		{
			/// <summary>
			/// The enclosing factory reference is kept only to mirror the outer instance and is not
			/// used by the counter logic.
			/// </summary>
			public PrinterInitializeStruct(PrinterInitializeFactory enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			private void  InitBlock(PrinterInitializeFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			private PrinterInitializeFactory enclosingInstance;
			public PrinterInitializeFactory getEnclosing_Instance()
			{
				return enclosingInstance;
			}
			private int m_iOpenCounter;
			private BasePrinterInitialization m_Object;

			virtual public bool IsOpenCounterEmpty()
			{
				return m_iOpenCounter == 0;
			}
			virtual public BasePrinterInitialization GetObject()
			{
				return m_Object;
			}
			virtual public void  SetObject(BasePrinterInitialization obj)
			{
				m_Object = obj;
			}
			virtual public void  IncrementOpenCounter()
			{
				m_iOpenCounter++;
			}
			virtual public void  DecrementOpenCounter()
			{
				m_iOpenCounter--;
			}
		}
	}
}
