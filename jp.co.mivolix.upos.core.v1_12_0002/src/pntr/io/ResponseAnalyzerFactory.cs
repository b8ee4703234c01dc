/*
 * Keeps one response analyzer per port in a static table and counts how many callers have opened
 * it. CreateInstance builds the analyzer by reflection on first use for a port and returns the
 * same object on later calls. Each call should be matched by a DeleteInstance, which detaches the
 * analyzer from its port and drops the entry once the count returns to zero.
 */
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
	using System;
	using System.Collections;
    using System.Reflection;
    using Microsoft.PointOfService;

	public class ResponseAnalyzerFactory
	{
		private static Hashtable g_Hashtable;

		private ResponseAnalyzerFactory()
		{
		}

		static ResponseAnalyzerFactory()
		{
			g_Hashtable = new Hashtable(0);
			g_Hashtable = new Hashtable(0);
		}

		private PrinterResponseStruct GetResponseStruct()
		{
			return new PrinterResponseStruct(this);
		}

		// Factory 用static メソッド
		public static BasePrinterResponseAnalyzer CreateInstance(BasePortControl port, string strClassName, string strClassAssem)
		{
			BasePrinterResponseAnalyzer obj = null;
			PrinterResponseStruct responseStruct = null;

			if (port == null)
			{
				return null;
			}

			try
			{
				// The Hashtable indexer yields null for a port not yet in the table, which sends
				// control to the creation branch.
				responseStruct = (PrinterResponseStruct)g_Hashtable[port];
			}
			catch (Exception)
			{
			}

			if (responseStruct == null)
			{
				try
				{
					//クラスのインスタンスを取得
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						//クラス名からクラスのＩＤを取得
						Type type = Type.GetType(strClassName);
						ConstructorInfo [] ctor = type.GetConstructors();

						Type[] paramTypes = new Type[0];
						for (int i = 0; i < ctor.Length;i++)
						{
							//パラメータの取得
							ParameterInfo [] paramInfo = ctor[i].GetParameters();
							// The loop body runs at most once: if the type has any public
							// constructor, the parameterless one is invoked. Without a
							// parameterless constructor GetConstructor returns null, and the
							// resulting exception ends in the catch below, which returns null.
							obj = (BasePrinterResponseAnalyzer)type.GetConstructor(paramTypes).Invoke(new object[]{});
							break;
						}
					}  // if end
					else
					{
						System.Runtime.Remoting.ObjectHandle objHandle = null;
						objHandle = Activator.CreateInstance(strClassAssem, strClassName);
						object obj_temp = objHandle.Unwrap();
						obj = (BasePrinterResponseAnalyzer)obj_temp;
					}
					// If no analyzer was built or it could not be cast, the failure surfaces here
					// or earlier and is caught, so nothing is stored for the port.
					obj.SetBasePortControl(port);
					ResponseAnalyzerFactory factory = new ResponseAnalyzerFactory();
					responseStruct = factory.GetResponseStruct();
					responseStruct.SetObject(obj);
					responseStruct.IncrementOpenCounter();
					// The entry enters the table with a count of 1. Add comes after every step
					// that can fail, so a failed creation leaves no entry.
					g_Hashtable.Add(port, responseStruct);
				}
				catch (Exception)
				{
					return null;
				}
			}
			else
			{
				//既に生成されているものが、求めている ClassName のObject かどうかのチェック
				obj = responseStruct.GetObject();
				// Only the type's full name is compared, so a caller asking for a different class
				// on an already used port gets null and the count stays unchanged.
				if (!obj.GetType().FullName.Equals(strClassName))
				{
					//指定された名称が、まったく別のクラスなら、nullを返す
					return null;
				}
				else
				{
					responseStruct.IncrementOpenCounter();
				}
			}
			return obj;
		}

		public static void DeleteInstance(BasePortControl port)
		{
			BasePrinterResponseAnalyzer obj = null;
			PrinterResponseStruct responseStruct = null;

			if (port == null)
			{
				return;
			}

			try
			{
				responseStruct = (PrinterResponseStruct)g_Hashtable[port];
			}
			catch (Exception)
			{
			}

			if (responseStruct != null)
			{
				responseStruct.DecrementOpenCounter();
				// Until the count reaches zero the shared analyzer stays bound to the port. On the
				// last release it loses its port and the entry is removed, so a later
				// CreateInstance builds a fresh one.
				if (responseStruct.IsOpenCounterEmpty())
				{
					obj = responseStruct.GetObject();
					obj.SetBasePortControl(null);
					responseStruct.SetObject(null);
					g_Hashtable.Remove(port);
				}
			}
		}

		private class PrinterResponseStruct
		{
			private int m_iOpenCounter = 0;
			private BasePrinterResponseAnalyzer m_Object = null;
			private ResponseAnalyzerFactory enclosingInstance;

			public PrinterResponseStruct(ResponseAnalyzerFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
            }

			public virtual bool IsOpenCounterEmpty()
			{
				return m_iOpenCounter == 0;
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
			public virtual void DecrementOpenCounter()
			{
				m_iOpenCounter--;
				if (m_iOpenCounter < 0)
				{
					m_iOpenCounter = 0;
				}
			}
		}
	}
}
