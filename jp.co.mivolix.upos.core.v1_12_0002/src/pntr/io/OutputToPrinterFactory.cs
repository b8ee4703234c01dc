// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/io/OutputToPrinterFactory.cs).
/// <summary>
/// プリンタ出力観察の EJ 連携クラス生成用 factory ファイル。<br>
/// 1つの出力ポートに対する プリンタ出力観察の EJ 連携クラスの
/// シリアライズ前の出力機を作成する。<br>
/// プリンタ出力観察の EJ 連携クラスは、シリアライズ前の出力機を含み、
/// 通信クラスが行う通信設定・開閉処理を保証するクラス。<br>
/// 使用説明等は BaseOutputToPrinter.cs を参照下さい。
/// </summary>

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
	using System.Collections;
	
	using jp.co.mivolix.pos.comm.v4_0001;
	
	/// <summary>
	/// Hands out one shared output object per port, reference counted: every successful
	/// CreateInstance must be balanced by one DeleteInstance, and the object is closed only when
	/// the count returns to zero.
	/// </summary>
	public class OutputToPrinterFactory
	{

		/// <summary> 各アクセスサービスの 識別キー, アクセスサービス を対応づける Hashtable
		///
		/// </summary>
		private static Hashtable g_MapTable = new Hashtable(0);

		private OutputToPrinterFactory()
		{
		}

		/// <summary> 構造体を生成する。
		///
		/// </summary>
		private OutputToPrinterStruct GetOutputStruct()
		{
			return new OutputToPrinterStruct(this);
		}

		/// <summary>指定したポートに対する EJ連携を行うクラスのオブジェクトを生成する。</summary>
		/// <param name="port">(I)ポート</param>
		/// <param name="strClassName">(I)生成するクラスの名前</param>
		/// <param name="strClassAssem">(I)生成するクラスの存在するアセンブリ名</param>
		/// <returns>成功したら、生成したオブジェクトを返す。 失敗したら、null を返す。</returns>
		public static BaseOutputToPrinter CreateInstance(BasePortControl port, string strClassName, string strClassAssem)
		{
			BaseOutputToPrinter outputToPrinter = null;
			OutputToPrinterStruct struct_Renamed = null;
			
			if (port == null)
			{
				return null;
			}
			
			try
			{
				// A missing key yields null rather than throwing; the catch only covers a failing
				// cast or key lookup.
				struct_Renamed = (OutputToPrinterStruct) (g_MapTable[port]);
			}
			catch (System.Exception)
			{
			}
			
			if (struct_Renamed == null)
			{
				try
				{
					// Empty or null assembly name means the class is resolved by Type.GetType,
					// which needs an assembly-qualified name unless the type lives in this
					// assembly or mscorlib.
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						//ローカルクラスの場合
						System.Type classType = System.Type.GetType(strClassName);
						System.Reflection.ConstructorInfo[] objs = classType.GetConstructors();
						System.Type[] types = new System.Type[0];
						
						// Only uses the loop to check that at least one public constructor exists;
						// the parameterless one is always the one invoked, and a type without it
						// throws and returns null.
						for (int i = 0; i < objs.Length; i++)
						{
							objs[i].GetParameters();
							outputToPrinter = (BaseOutputToPrinter) (classType.GetConstructor(types).Invoke(new System.Object[0]));
							break;
						}
					}
					else
					{
						//アセンブリが存在する場合
						outputToPrinter = (BaseOutputToPrinter) (System.Activator.CreateInstance(strClassAssem, strClassName).Unwrap());
					}

                    // Counter starts at one for the caller that created it.
                    struct_Renamed = new OutputToPrinterFactory().GetOutputStruct();
                    struct_Renamed.SetObject(outputToPrinter);
                    struct_Renamed.IncrementOpenCounter();
				}
				catch (System.Exception)
				{
					return null;
				}
				// Added outside the try, so a failed creation never leaves an entry behind.
				g_MapTable.Add(port, struct_Renamed);
			}
			else
			{
				outputToPrinter = struct_Renamed.GetObject();
				// A second caller asking the same port for a different class gets null and does
				// not bump the counter; the comparison is against FullName, so strClassName must
				// be the full type name, not assembly-qualified.
				if (!outputToPrinter.GetType().FullName.Equals(strClassName))
				{
					return null;
				}
				struct_Renamed.IncrementOpenCounter();
			}
			return outputToPrinter;
		}

		/// <summary>指定したポートをキーとする EJ連携クラスのオブジェクトを削除する。</summary>
		/// <param name="port">(I)ポート</param>
		public static void  DeleteInstance(BasePortControl port)
		{
			OutputToPrinterStruct struct_Renamed = null;
			
			if (port == null)
			{
				return ;
			}
			
			try
			{
				struct_Renamed = (OutputToPrinterStruct) (g_MapTable[port]);
			}
			catch (System.Exception)
			{
				return ;
			}
			
			if (struct_Renamed != null)
			{
				// The counter here is not clamped, so an extra DeleteInstance drives it negative
				// and the object is then never closed or removed.
				struct_Renamed.DecrementOpenCounter();
				if (struct_Renamed.IsOpenCounterEmpty())
				{
					// Close runs before removal so the next CreateInstance for this port builds a
					// fresh object.
					struct_Renamed.GetObject().Close();
					struct_Renamed.SetObject(null);
					g_MapTable.Remove(port);
				}
			}
		}

		/// <summary>
		/// このクラス内部のみ使用する構造体。<br>
		/// 各アクセスサービス と BaseOutputToPrinter クラスを関連づけする。
		/// </summary>
		private class OutputToPrinterStruct
		{
			private int m_iOpenCounter;
			private BaseOutputToPrinter m_Object;
			public OutputToPrinterStruct(OutputToPrinterFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			public virtual bool IsOpenCounterEmpty()
			{
				return m_iOpenCounter == 0;
			}
			
			public virtual BaseOutputToPrinter GetObject()
			{
				return m_Object;
			}
			
			public virtual void  SetObject(BaseOutputToPrinter obj)
			{
				m_Object = obj;
			}
			
			public OutputToPrinterFactory getEnclosing_Instance()
			{
				return enclosingInstance;
			}
			
			public virtual void  IncrementOpenCounter()
			{
				m_iOpenCounter++;
			}
			
			public virtual void  DecrementOpenCounter()
			{
				m_iOpenCounter--;
			}
			private OutputToPrinterFactory enclosingInstance;
		}
	}
}
