/*
 * Keeps one shared initialization object per port object, with an open count, in a static
 * Hashtable keyed by the port. CreateInstance builds the object by reflection on first use and
 * returns the same object on later calls for that port and class name. DeleteInstance lowers the
 * count and closes and removes the object at zero, so each successful CreateInstance needs one
 * matching DeleteInstance.
 */
using System;
using jp.co.mivolix.pos.comm.v3_0001;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.pntr.init
{
	public class PrinterInitializeFactory
	{
		private static System.Collections.Hashtable g_MapTable = new System.Collections.Hashtable(0);

		private class PrinterInitializeStruct
		{
			private void InitBlock(PrinterInitializeFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public PrinterInitializeFactory getEnclosing_Instance()
			{
				return enclosingInstance;
			}
			private PrinterInitializeFactory enclosingInstance;
			private int m_iOpenCounter;
			private BasePrinterInitialization m_Object;

			public PrinterInitializeStruct(PrinterInitializeFactory enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			public virtual bool IsOpenCounterEmpty()
			{
				return m_iOpenCounter == 0;
			}

			public virtual BasePrinterInitialization GetObject()
			{
				return m_Object;
			}

			public virtual void SetObject(BasePrinterInitialization obj)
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

		private PrinterInitializeFactory()
		{
		}
		
		private PrinterInitializeStruct GetResponseStruct()
		{
			return new PrinterInitializeStruct(this);
		}

		/// <summary>
		/// Returns null for a null port, for any failure while building, and when the port already
		/// holds an object of another class; in that last case the count is not raised.
		/// </summary>
		public static BasePrinterInitialization CreateInstance(BasePortControl port, String strClassName, String strClassAssem)
		{
			BasePrinterInitialization initObj= null;
			PrinterInitializeStruct pStruct = null;

			if(port == null)
			{
				return null;
			}

			// テーブルから取得してみる。
			try
			{
				// 同一ポートのインスタンスであれば、Hashtableに登録されたものを共有する。
				// アンマネは応答情報が並存すると問題が起こるので、それを避けるため。
					pStruct = (PrinterInitializeStruct)g_MapTable[port];
			}
			catch(Exception){}

			if(pStruct == null)	// 無い場合
			{
				// ポートオブジェクトから、初期化オブジェクトを取得する。
				try
				{
					// 関数ポインタ作成
					if(strClassAssem == null || strClassAssem.Equals(""))
					{
						// Without an assembly name the type must resolve through Type.GetType. A
						// null type or a missing parameterless constructor throws, and the catch
						// turns that into null; the loop body runs at most once.
						System.Type thisType = System.Type.GetType(strClassName);
						System.Reflection.ConstructorInfo[] constructors = thisType.GetConstructors();
						System.Type[] objTypes = new Type[0];
						for (int i =0; i < constructors.Length; i++)
						{
							initObj = (BasePrinterInitialization) thisType.
								GetConstructor(objTypes).Invoke(new Object[]{});			// コンストラクタ引数無し
							break;		// 一つしか登録できないのでbreak;
						}
					}
					else
					{
						initObj =
							(BasePrinterInitialization) System.Activator.CreateInstance(
							strClassAssem, strClassName).Unwrap();
					}

					pStruct = (new PrinterInitializeFactory()).GetResponseStruct();
					pStruct.SetObject(initObj);
					// A new entry starts with count 1 and is added to the table only after the
					// whole try block succeeded.
					pStruct.IncrementOpenCounter();
					initObj.SetPortControl(port);
				}
				catch(Exception)
				{
					return null;
				}

				g_MapTable.Add(port, pStruct);	// キー : BasePortControlを通して、プリンタを同定する。
			}
			else	// ある場合
			{
				// The stored object's FullName must equal strClassName exactly for it to be
				// reused.
				initObj = pStruct.GetObject();

				// 生成済みのオブジェクトが同じタイプか判定する
				if (!(initObj.GetType().FullName.Equals(strClassName)))
				{
					// 違うので異常とする。
					return null;
				}

				pStruct.IncrementOpenCounter();
			}

			return initObj;
		}

		public static void DeleteInstance(BasePortControl port)
		{
			PrinterInitializeStruct pStruct = null;

			if(port == null)
			{
				return;
			}

			try
			{
				pStruct = (PrinterInitializeStruct)g_MapTable[port];
			}
			catch(Exception){}

			if(pStruct != null)
			{
				pStruct.DecrementOpenCounter();
				// Close runs only when the last open is released, so one port's object survives
				// until every CreateInstance has been matched.
				if (pStruct.IsOpenCounterEmpty())
				{
					pStruct.GetObject().Close();
					pStruct.SetObject(null);
					g_MapTable.Remove(port);
				}
			}
		}
	}
}
