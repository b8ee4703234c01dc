/// <summary>
/// プリンタの応答解析クラス生成用 factory。<br>
/// </summary>

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	using System.Collections;
	
	using jp.co.mivolix.pos.comm.v4_0001;
	
	/*
	*  CreateInstance の第2引数で指定された応答解析用クラスを生成し、
	*  第1引数のポートを設定する。<br>
	*  出力観察クラスと異なり、1つの ポートについて1つだけ作成される応答解析用
	*  アセンブリを返すが、異なるアクセスサービスから要求があったときには以下の
	*  制約がある。以下同時刻にアクセスすると想定して制約を記述する。<br>
	*
	*  最初にそのポートにアクセスしようとしたサービスよりも新しくaeccess（open）
	*  されたアクセスサービスの要求(CreateInstance)に対し、同じアセンブリが戻り
	*  あたかも同時通信として処理が行われる場合がある。<br>
	*
	*  プリンタの応答を元に状態通知を行う際には UPOS由来以外の共通応答から
	*  ポートオープンしたアクセスサービスを特定して通知を行わない。<br>
	*
	*  単一ポートで実装するアクセスサービスを1つにしない事によって、制御内容の
	*  混在が発生して特殊アプリケーション実装時に不正応答となる可能性がある。<br>
	*/
	
	public class ResponseAnalyzerFactory
	{

		/// <summary>
		/// Maps each port to its PrinterResponseStruct, so every caller of one port shares one
		/// analyzer.
		/// </summary>
		private static Hashtable g_Hashtable;

		/// <summary>
		/// Runs once before the class is first used, so CreateInstance always finds a table.
		/// </summary>
		static ResponseAnalyzerFactory()
		{
			g_Hashtable = new Hashtable(0);
			g_Hashtable = new Hashtable(0);
		}

		/// <summary>
		/// Private; instances exist only to create the nested struct.
		/// </summary>
		private ResponseAnalyzerFactory()
		{
		}

		private PrinterResponseStruct GetResponseStruct()
		{
			return new PrinterResponseStruct(this);
		}

		/// <summary>
		/// Same lookup and counting as the output factory, but the analyzer is bound to the port
		/// when created and unbound when the last user leaves. It returns null for a null port, a
		/// failed creation, or a class name that doesn't match the registered analyzer.
		/// </summary>
		public static BasePrinterResponseAnalyzer CreateInstance(BasePortControl port, System.String strClassName, System.String strClassAssem)
		{

			BasePrinterResponseAnalyzer responseAnalyzer = null;
			PrinterResponseStruct struct_Renamed = null;
			if (port == null)
			{
				return null;
			}

			try
			{
				// A missing key gives null, which leads to creation below.
				struct_Renamed = (PrinterResponseStruct)(g_Hashtable[port]);
			}
			catch (System.Exception)
			{
			}
			if (struct_Renamed == null)
			{
				try
				{
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						//ローカルクラスの場合
						System.Type classType = System.Type.GetType(strClassName);
						System.Reflection.ConstructorInfo[] objs = classType.GetConstructors();
						System.Type[] types = new System.Type[0];

						// The body runs at most once and calls the parameterless constructor. If
						// that constructor or the type is missing, the call throws and the catch
						// returns null.
						for (int i = 0; i < objs.Length; i++)
						{
							objs[i].GetParameters();
							responseAnalyzer = (BasePrinterResponseAnalyzer)(classType.GetConstructor(types).Invoke(new System.Object[0]));
							break;
						}
					}
					else
					{
						//アセンブリが存在する場合
						responseAnalyzer = (BasePrinterResponseAnalyzer)(System.Activator.CreateInstance(strClassAssem, strClassName).Unwrap());
					}
					// Binding happens before registration. Add is inside the try here, so a
					// duplicate key also ends in a null result.
					responseAnalyzer.SetBasePortControl(port);
					
					struct_Renamed = new ResponseAnalyzerFactory().GetResponseStruct();
					struct_Renamed.SetObject(responseAnalyzer);
					struct_Renamed.IncrementOpenCounter();
					g_Hashtable.Add(port, struct_Renamed);
				}
				catch (System.Exception)
				{
					return null;
				}
			}
			else
			{
				responseAnalyzer = struct_Renamed.GetObject();
				// A different class name for an already bound port returns null and leaves the
				// count unchanged.
				if (!(responseAnalyzer.GetType().FullName.Equals(strClassName)))
				{
					return null;
				}
				// Each reuse adds one, and a matching DeleteInstance is needed for each.
				struct_Renamed.IncrementOpenCounter();
			}
			return responseAnalyzer;
		}

		public static void DeleteInstance(BasePortControl port)
		{
			PrinterResponseStruct struct_Renamed = null;

			if (port == null)
			{
				return ;
			}

			try
			{
				// On an exception struct_Renamed stays null, and the method then does nothing.
				struct_Renamed = (PrinterResponseStruct)(g_Hashtable[port]);
			}
			catch (System.Exception)
			{
			}

			if (struct_Renamed != null)
			{
				struct_Renamed.DecrementOpenCounter();
				if (struct_Renamed.IsOpenCounterEmpty())
				{
					// The analyzer is unbound from the port rather than closed, then the entry is
					// dropped so the next CreateInstance builds a new analyzer.
					struct_Renamed.GetObject().SetBasePortControl(null);
					struct_Renamed.SetObject(null);
					g_Hashtable.Remove(port);
				}
			}
		}

		/// <summary>
		/// ResponseAnalyzerFactoryが使用する内部構造体。<br>
		/// ResponseのFactory機能を持つAPIが使用している<br>
		/// port と BasePrinterResponseAnalyzer の間を取り持つ。
		/// </summary>
		private class PrinterResponseStruct
		{
			public PrinterResponseStruct(ResponseAnalyzerFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			/// <summary>
			/// Starts at 0 and becomes 1 as soon as CreateInstance registers the struct.
			/// </summary>
			private int m_iOpenCounter = 0;

			private BasePrinterResponseAnalyzer m_Object;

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
				// Clamped at zero, so IsOpenCounterEmpty stays true after extra decrements.
				if (m_iOpenCounter < 0)
				{
					m_iOpenCounter = 0;
				}
			}
			private ResponseAnalyzerFactory enclosingInstance;
		}
	}
}
