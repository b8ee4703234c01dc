/*
 * Keeps one response analyzer per BasePortControl in a static Hashtable with a use count, so
 * repeated opens on one port share a single instance. On first use, CreateInstance builds the
 * analyzer by reflection from a type name, or from an assembly and type name. It then attaches the
 * port and stores the analyzer. Later calls return the stored object and raise its count.
 * DeleteInstance lowers the count and, at zero, detaches the port and drops the entry. Failures
 * return null instead of throwing.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.Remoting;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	/// <summary>
	/// BasePrinterResponseAnalyzerを継承するレスポンス解析クラスの管理クラス。(e-Default Panel Printer用)
	/// </summary>
	public class ResponseAnalyzerFactory
	{
		/// <summary>
		/// BasePrinterResponseAnalyzerを継承したインスタンスを保管するハッシュテーブル
		/// </summary>
		private static System.Collections.Hashtable g_Hashtable;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private ResponseAnalyzerFactory()
		{
		}

		/// <summary>
		/// スタティック初期化子
		/// </summary>
		static ResponseAnalyzerFactory()
		{
			g_Hashtable = new System.Collections.Hashtable(0);
			g_Hashtable = new System.Collections.Hashtable(0);
		}

		/// <summary>
		/// 保存用のPrinterResponseStructクラスのインスタンスを取得する。
		/// </summary>
		/// <returns>ResponseAnalyzerFactory.PrinterResponseStructクラスのインスタンス</returns>
		private PrinterResponseStruct GetResponseStruct()
		{
			return new PrinterResponseStruct(this);
		}

		/// <summary>
		/// BasePrinterResponseAnalyzerの継承クラスのインスタンスを取得する。
		/// </summary>
		/// <param name="port">レスポンス解析クラスで使用するBasePortControlクラス</param>
		/// <param name="strClassName">namespaceを含めたクラス名</param>
		/// <param name="strClassAssem">BasePrinterResponseAnalyzerの実装クラスのアセンブリ</param>
		/// <returns>BasePrinterResponseAnalyzerを継承したインスタンス</returns>
		public static BasePrinterResponseAnalyzer CreateInstance(
			BasePortControl port, String strClassName, String strClassAssem)
		{
			// Passes bOfflineCommand as false, so the type name is used unchanged.
			return CreateInstance(port, strClassName, strClassAssem, false );
		}

		/// <summary>
		/// BasePrinterResponseAnalyzerの継承クラスのインスタンスを取得する。
		/// </summary>
		/// <param name="port">レスポンス解析クラスで使用するBasePortControlクラス</param>
		/// <param name="strClassName">namespaceを含めたクラス名</param>
		/// <param name="strClassAssem">BasePrinterResponseAnalyzerの実装クラスのアセンブリ</param>
		/// <param name="bOfflineCommand">セミオフラインの値</param>
		/// <returns>BasePrinterResponseAnalyzerを継承したインスタンス</returns>
		public static BasePrinterResponseAnalyzer CreateInstance(
			BasePortControl port, String strClassName, String strClassAssem, bool bOfflineCommand )
		{
			BasePrinterResponseAnalyzer responsePrinter = null;
			PrinterResponseStruct responseStruct = null;
			if (port == null)
			{
				return null;
			}

			try
			{
				// The Hashtable indexer returns null for a missing key, so a port with no entry
				// yields null here.
				responseStruct = (PrinterResponseStruct)g_Hashtable[port];
			}
			catch (Exception)
			{
			}
			
			String strClassNewName;

			// Offline mode appends "ForOfflineCommand" to the given type name. The same suffixed
			// name is used both to create the analyzer and to compare it against a stored
			// instance.
			if( bOfflineCommand )
			{
				StringBuilder sbClassName = new StringBuilder( strClassName );
				sbClassName.Append( "ForOfflineCommand" );
				strClassNewName = sbClassName.ToString();
			}
			else
			{
				strClassNewName = strClassName;
			}

			if (responseStruct == null)
			{
				//リストにBasePrinterResponseAnalyzerを継承したインスタンスが無い場合
				try
				{
					//コンストラクタの引数なし。引数有りの場合はアセンブリが必須
					if (strClassAssem == null || strClassAssem.Equals(""))
					{
						// If Type.GetType cannot resolve the bare name it returns null, the next
						// line then throws, and the catch turns that into a null result.
						System.Type responseType = System.Type.GetType( strClassNewName );
						System.Reflection.ConstructorInfo[] cInfo = responseType.GetConstructors();
						System.Type[] paramsType = new System.Type[0];

						// The body runs at most once and calls the public parameterless
						// constructor; if the type has none, the resulting exception leads to
						// null.
						for (int ss = 0; ss < cInfo.Length; ss++)
						{
							cInfo[ss].GetParameters();
							responsePrinter = 
								(BasePrinterResponseAnalyzer)responseType.GetConstructor(paramsType).Invoke(
									new object[0]
									);
							break;
						}
					}
					else
					{
						ObjectHandle wrap = null;
						// With an assembly name, Activator builds the object with its default
						// constructor and returns a handle that must be unwrapped before the cast.
						wrap = Activator.CreateInstance(strClassAssem, strClassNewName);
						object responseObj = wrap.Unwrap();
						responsePrinter = (BasePrinterResponseAnalyzer)responseObj;
					}
					
					// The port is attached and the count set to 1 before the entry is added, so
					// the first caller already holds one reference.
					responsePrinter.SetBasePortControl(port);
					responseStruct = new ResponseAnalyzerFactory().GetResponseStruct();
					responseStruct.SetObject(responsePrinter);
					responseStruct.IncrementOpenCounter();
					g_Hashtable.Add(port, responseStruct);
				}
				catch (Exception)
				{
					return null;
				}
			}
			else
			{
				//すでにインスタンスが生成されている場合

				responsePrinter = responseStruct.GetObject();
				
				// A port already bound to an analyzer of a different type, including the offline
				// variant, gets null and its count is not raised.
				if (!responsePrinter.GetType().FullName.Equals( strClassNewName ) )
				{
					return null;
				}
				responseStruct.IncrementOpenCounter();
			}

			//BasePrinterResponseAnalyzerを継承したインスタンスを返す。
			return responsePrinter;
		}

		/// <summary>
		/// 保存されているインスタンスを削除する。
		/// </summary>
		/// <param name="port">レスポンス解析クラスで使用しているBasePortControlクラス</param>
		public static void DeleteInstance(BasePortControl port)
		{
			BasePrinterResponseAnalyzer responsePrinter = null;
			PrinterResponseStruct responseStruct = null;

			if (port == null)
			{
				return;
			}

			try
			{
				responseStruct = 
					(PrinterResponseStruct)g_Hashtable[port];
			}
			catch (Exception)
			{
			}

			if (responseStruct != null)
			{
				// Each DeleteInstance undoes one successful CreateInstance; two creates followed
				// by one delete leave the entry with count 1.
				responseStruct.DecrementOpenCounter();
				if (responseStruct.IsOpenCounterEmpty())
				{
					responsePrinter = responseStruct.GetObject();
					responsePrinter.SetBasePortControl(null);
					responseStruct.SetObject(null);
					// The analyzer is detached and released before the entry is removed, so the
					// next CreateInstance for this port builds a new object.
					g_Hashtable.Remove(port);
				}
			}
		}

		/// <summary>
		/// BasePrinterResponseAnalyzerを継承したインスタンスをインスタンスを保管するための構造体
		/// </summary>
		private class PrinterResponseStruct
		{
			/// <summary>
			/// 使用されている数。
			/// </summary>
			private int m_iOpenCounter;

			/// <summary>
			/// BasePrinterResponseAnalyzerを継承したインスタンス
			/// </summary>
			private BasePrinterResponseAnalyzer m_Object;


			/// <summary>
			/// 返還コンストラクタ。
			/// Java,C++コンバータで、インナークラスに外部クラスのthisへのアクセスが発生するため、対処している。
			/// </summary>
			private ResponseAnalyzerFactory enclosingInstance;
			public PrinterResponseStruct(ResponseAnalyzerFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			/// <summary>
			/// 使用されている数が０かどうかのチェック
			/// </summary>
			public virtual bool IsOpenCounterEmpty()
			{
				return (m_iOpenCounter == 0);
			}

			/// <summary>
			/// BasePrinterResponseAnalyzerを継承したインスタンスを取得する。
			/// </summary>
			/// <returns>BasePrinterResponseAnalyzerを継承したインスタンス</returns>
			public virtual BasePrinterResponseAnalyzer GetObject()
			{
				return m_Object;
			}

			/// <summary>
			/// BasePrinterResponseAnalyzerを継承したインスタンスを保管する。
			/// </summary>
			/// <param name="obj">BasePrinterResponseAnalyzerを継承したインスタンス</param>
			public virtual void SetObject(BasePrinterResponseAnalyzer obj)
			{
				m_Object = obj;
			}
			public ResponseAnalyzerFactory GetEnclosing_Instance()
			{
				return enclosingInstance;
			}

			/// <summary>
			/// 使用されている数を増加させる。
			/// </summary>
			public virtual void IncrementOpenCounter()
			{
				m_iOpenCounter += 1;
			}

			/// <summary>
			/// 使用されている数を減少させる。
			/// </summary>
			public virtual void DecrementOpenCounter()
			{
				// The count is clamped at zero, so extra deletes cannot make it negative.
				m_iOpenCounter -= 1;
				if (m_iOpenCounter < 0)
				{
					m_iOpenCounter = 0;
				}
			}
		}
	}
}
