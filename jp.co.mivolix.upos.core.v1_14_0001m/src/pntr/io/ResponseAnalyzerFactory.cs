/*
 * Keeps one response analyzer per port and counts how many callers share it. CreateInstance builds
 * the analyzer by reflection on the first request for a port, binds it to that port, and stores it
 * with a count of one. Later requests naming the same full class name get the same analyzer and
 * raise the count. DeleteInstance lowers the count and, when it reaches zero, unbinds the analyzer
 * from the port and removes the entry.
 */
using System.Collections;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	/// <summary>
	/// Instances exist only to own the per-port records made through GetResponseStruct.
	/// </summary>
	public class ResponseAnalyzerFactory
	{
		private ResponseAnalyzerFactory()
		{
			return ;
		}
		private PrinterResponseStruct GetResponseStruct()
		{
			return new PrinterResponseStruct(this);
		}
		//
		// このポートで利用しているレシートパースクラスの受け渡しのため。
		//
		private class PrinterResponseStruct
		{
			private ResponseAnalyzerFactory enclosingInstance;
			private int m_iOpenCounter;
			private BasePrinterResponseAnalyzer m_Object;
			
			public PrinterResponseStruct(ResponseAnalyzerFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
				return ;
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
			public virtual BasePrinterResponseAnalyzer GetObject()
			{
				return m_Object;
			}
			public virtual void SetObject(BasePrinterResponseAnalyzer obj)
			{
				m_Object = obj;
			}
			
			public ResponseAnalyzerFactory GetEnclosing_Instance()
			{
				return enclosingInstance;
			}
			
			public virtual void IncrementOpenCounter()
			{
				m_iOpenCounter++;
			}
			
			/// <summary>
			/// The count is floored at zero, so an extra release cannot push it negative.
			/// </summary>
			public virtual void DecrementOpenCounter()
			{
				m_iOpenCounter--;
				if (m_iOpenCounter < 0)
				{
					m_iOpenCounter = 0;
				}
			}
		}
		
		public static BasePrinterResponseAnalyzer CreateInstance(BasePortControl port, System.String strClassName, System.String strClassAssem)
		{
			BasePrinterResponseAnalyzer objReturn = null;
			PrinterResponseStruct objAddStruct = null;
			
			if (port == null)
			{
				return null;
			}
			
			try
			{
				objAddStruct = (PrinterResponseStruct) g_Hashtable[port];
			}
			catch (System.Exception e)
			{
			}
			
			if (objAddStruct == null)
			{
				try
				{
					// Without an assembly name, the type is resolved by Type.GetType and built
					// with its public parameterless constructor, invoked at most once by the loop.
					// With one, Activator.CreateInstance loads it from that assembly.
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						System.Type type = System.Type.GetType(strClassName);
						System.Reflection.ConstructorInfo[] ctor = type.GetConstructors();			
						for (int index = 0; index < ctor.Length; index++)
						{							
							System.Reflection.ParameterInfo[] parameter = ctor[index].GetParameters();
							System.Type[] ctformat = new System.Type[0];
							objReturn = (BasePrinterResponseAnalyzer)type.GetConstructor(ctformat).Invoke(new System.Object[]{});
							break;
						}
					}
					else
					{
						objReturn = (BasePrinterResponseAnalyzer) System.Activator.CreateInstance(strClassAssem, strClassName).Unwrap();
					}
					
					// The analyzer is bound to its port before anyone else can receive it.
					objReturn.SetBasePortControl(port);
					
					objAddStruct = new ResponseAnalyzerFactory().GetResponseStruct();
					objAddStruct.SetObject(objReturn);
					objAddStruct.IncrementOpenCounter();
					// Adding inside the try means any failure here also returns null, with nothing
					// stored.
					g_Hashtable.Add(port, objAddStruct);
				}
				catch (System.Exception e)
				{
					return null;
				}
			}
			else
			{
				objReturn = objAddStruct.GetObject();
				// Reuse requires Type.FullName to equal strClassName exactly. A different name
				// returns null and leaves the count alone.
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
			PrinterResponseStruct objAddStruct = null;
			
			if (port == null)
			{
				return ;
			}
			
			try
			{
				objAddStruct = (PrinterResponseStruct) g_Hashtable[port];
			}
			catch (System.Exception e)
			{
			}
			
			if (objAddStruct != null)
			{
				objAddStruct.DecrementOpenCounter();
				if (objAddStruct.IsOpenCounterEmpty())
				{
					// Example: after two creates, the first delete leaves the count at 1; the
					// second reaches 0, unbinds the port and drops the entry.
					objAddStruct.GetObject().SetBasePortControl(null);
					objAddStruct.SetObject(null);
					g_Hashtable.Remove(port);
				}
			}
		}
		
		/// <summary>
		/// Keyed by the port object, so lookups depend on its equality and hash code.
		/// </summary>
		private static Hashtable g_Hashtable;
		
		/// <summary>
		/// Builds the table once, before any static member of this class is used.
		/// </summary>
		static ResponseAnalyzerFactory()
		{
			g_Hashtable = new Hashtable(0);
			g_Hashtable = new Hashtable(0);
		}
	}
}
