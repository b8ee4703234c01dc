/*
 * Keeps one shared printer-output object per port and counts how many callers hold it.
 * CreateInstance looks the port up in the static table. On a miss it builds the object by
 * reflection from a class name and an optional assembly name, then stores it with a count of one.
 * On a hit it returns the stored object and raises the count. DeleteInstance lowers the count and,
 * at zero, closes the object and removes the port, so each successful CreateInstance pairs with
 * one DeleteInstance on the same port.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	using System;
	using System.Collections;

	using jp.co.mivolix.pos.comm.v4_0001;

	using Microsoft.PointOfService;

	public class OutputToPrinterFactory
	{
		/// <summary>
		/// Instances exist only to own the per-port records made through GetOutputStruct.
		/// </summary>
		private OutputToPrinterFactory()
		{
			return ;
		}
		
		private OutputToPrinterStruct GetOutputStruct()
		{
			return new OutputToPrinterStruct(this);
		}
		
		/// <summary>
		/// Maps each port object to its record, so lookups depend on the port's equality and hash
		/// code.
		/// </summary>
		private static Hashtable g_MapTable = new  Hashtable(0);
		
		/// <summary>
		/// Holds the shared output object together with the number of unreleased CreateInstance
		/// calls for its port.
		/// </summary>
		private class OutputToPrinterStruct
		{
			private OutputToPrinterFactory enclosingInstance;
			private int m_iOpenCounter;
			private BaseOutputToPrinter m_Object;
			
			public OutputToPrinterStruct(OutputToPrinterFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
				return ;
			}
			
			public OutputToPrinterFactory getEnclosing_Instance()
			{
				return enclosingInstance;
			}
			
			public virtual bool IsOpenCounterEmpty()
			{
				if (m_iOpenCounter == 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			
			public virtual BaseOutputToPrinter GetObject()
			{
				return m_Object;
			}
			
			public virtual void SetObject(BaseOutputToPrinter obj)
			{
				m_Object = obj;
			}
			
			public virtual void IncrementOpenCounter()
			{
				m_iOpenCounter++;
			}
			
			public virtual void DecrementOpenCounter()
			{
				m_iOpenCounter--;
			}
		}
		
		public static BaseOutputToPrinter CreateInstance(BasePortControl port, System.String strClassName, System.String strClassAssem)
		{	
			BaseOutputToPrinter objReturn = null;
			OutputToPrinterStruct objAddStruct = null;
			
			if (port == null)
			{
				return null;
			}
			
			try
			{
				objAddStruct = (OutputToPrinterStruct) g_MapTable[port];
			}
			catch (System.Exception e)
			{
			}
			
			if (objAddStruct == null)
			{
				try
				{
					// With no assembly name, the type is resolved with Type.GetType and built
					// through its public parameterless constructor, and the loop breaks after one
					// pass. Any exception while building returns null and leaves the table
					// unchanged.
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						System.Type type = System.Type.GetType(strClassName);
						System.Reflection.ConstructorInfo[] ctor = type.GetConstructors();			
						for (int index = 0; index < ctor.Length; index++)
						{							
							System.Reflection.ParameterInfo[] parameter = ctor[index].GetParameters();
							System.Type[] ctformat = new System.Type[0];
							objReturn = (BaseOutputToPrinter)type.GetConstructor(ctformat).Invoke(new System.Object[]{});
							break;
						}
					}
					else
					{
						objReturn = (BaseOutputToPrinter) System.Activator.CreateInstance(strClassAssem, strClassName).Unwrap();
					}
					
					objAddStruct = new OutputToPrinterFactory().GetOutputStruct();
					objAddStruct.SetObject(objReturn);
					objAddStruct.IncrementOpenCounter();
				}
				catch (System.Exception e)
				{
					return null;
				}
				
				g_MapTable.Add(port, objAddStruct);
			}
            else
            {
                objReturn = objAddStruct.GetObject();
                // The stored object is reused only when its Type.FullName equals strClassName
                // exactly, so an assembly-qualified name never matches. On a mismatch the result
                // is null and the count is left as it was.
                if (!objReturn.GetType().FullName.Equals(strClassName))
                {
                    return null;
                }

                objAddStruct.IncrementOpenCounter();
            }
			
			return objReturn;
		}
		
		public static void  DeleteInstance(BasePortControl port)
		{
			OutputToPrinterStruct objAddStruct = null;
			
			if (port == null)
			{
				return ;
			}
			
			try
			{
				objAddStruct = (OutputToPrinterStruct) g_MapTable[port];
			}
			catch (System.Exception e)
			{
			}
			
			if (objAddStruct != null)
			{
				objAddStruct.DecrementOpenCounter();
				// Example: two CreateInstance calls leave the count at 2. The first DeleteInstance
				// keeps the object open, and the second closes it and drops the port.
				if (objAddStruct.IsOpenCounterEmpty())
				{
					objAddStruct.GetObject().Close();
					objAddStruct.SetObject(null);
					g_MapTable.Remove(port);
				}
			}
		}
	}
}
