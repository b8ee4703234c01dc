/*
 * Keeps one shared BaseConfirmState per pairing of DeviceInfoStruct and
 * PrinterStateClassNameStruct in the static list g_vInstance, each wrapped in an InstanceStruct
 * with a use counter. The UPOSEntry overload builds both structs from the entry, may rename the
 * main class for USB serial ports, then calls the struct overload. That overload either returns a
 * cached object and bumps its counter, or loads the class by reflection, calls Initialize and
 * registers it with a count of one. DeleteInstance drops an entry once its counter falls to zero,
 * so each successful create needs one matching delete.
 */
using System;
using System.Collections;
using System.Reflection;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	/// <summary>プリンタ状態取得クラスのインスタンスを監理するためのファクトリークラス</summary>
	public class PrinterStateFactory
	{
		/// <summary>装置、PrinterState系のパラメータ、PrinterStateのインスタンス同士の関連付けをするためのinnerクラス</summary>
		public class InstanceStruct
		{
			private void  InitBlock(PrinterStateFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private PrinterStateFactory enclosingInstance;
			/// <summary>プリンタ状態取得クラスのインスタンス</summary>
			private BaseConfirmState m_ConfirmState;
			/// <summary>機器情報</summary>
			private DeviceInfoStruct m_DeviceInfo;
			/// <summary>動的ロードするクラスのクラス名とクラスが存在するアセンブリ名</summary>
			private PrinterStateClassNameStruct m_ClassNames;
			/// <summary>プリンタ状態取得クラスのインスタンス生成回数</summary>
			private int m_iCreateCounter;
			
			public InstanceStruct(PrinterStateFactory enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			
			/// <summary>プリンタ状態取得クラスのインスタンスをセット</summary>
			/// <param name="confirmState">プリンタ状態取得クラスのインスタンス</param>
			public virtual void SetConfirmState(BaseConfirmState confirmState)
			{
				m_ConfirmState = confirmState;
			}
			
			/// <summary>プリンタ状態取得クラスのインスタンスの取得</summary>
			/// <returns>プリンタ状態取得クラスのインスタンスを返却</returns>
			public virtual BaseConfirmState GetPrinterState()
			{
				return m_ConfirmState;
			}
			
			/// <summary>機器情報のセット</summary>
			/// <param name="deviceInfo">機器情報</param>
			public virtual void SetDeviceInfo(DeviceInfoStruct deviceInfo)
			{
				m_DeviceInfo = deviceInfo;
			}
			
			/// <summary>機器情報の取得</summary>
			/// <returns>機器情報</returns>
			public virtual DeviceInfoStruct GetDeviceInfo()
			{
				return m_DeviceInfo;
			}
			
			/// <summary>動的ロードするクラスのクラス名とクラスが存在するアセンブリ名のセット</summary>
			/// <param name="classNames">動的ロードするクラスのクラス名とクラスが存在するアセンブリ名</param>
			public virtual void SetClassNames(PrinterStateClassNameStruct classNames)
			{
				m_ClassNames = classNames;
			}
			
			/// <summary>動的ロードするクラスのクラス名とクラスが存在するアセンブリ名の取得</summary>
			/// <returns>動的ロードするクラスのクラス名とクラスが存在するアセンブリ名</returns>
			public virtual PrinterStateClassNameStruct GetClassNames()
			{
				return m_ClassNames;
			}
			
			/// <summary>プリンタ状態取得クラスのインスタンスが存在するか確認</summary>
			/// <returns>存在しない場合false</returns>
			public virtual bool IsExist()
			{
				// A count of zero means every create has been matched by a delete; DeleteInstance
				// uses this to decide removal.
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
			
			/// <summary>インスタンスの生成回数を加算</summary>
			public virtual void  IncrementCounter()
			{
				m_iCreateCounter++;
			}
			
			/// <summary>インスタンスの生成回数をデクリメント</summary>
			public virtual void  DecrementCounter()
			{
				m_iCreateCounter--;
				// Clamping keeps an extra decrement from leaving a negative count, so a later
				// increment still yields 1.
				if (m_iCreateCounter < 0)
				{
					m_iCreateCounter = 0;
				}
			}
		}
		
		/// <summary>装置、PrinterState系のパラメータ、PrinterStateのインスタンス同士の関連付け</summary>
		private InstanceStruct m_instance;
		
		/// <summary>
		/// Private: factories are made only inside CreateInstance, just to get a fresh
		/// InstanceStruct bound to them.
		/// </summary>
		private PrinterStateFactory()
		{
			m_instance = new InstanceStruct(this);
		}
		
		static PrinterStateFactory()
		{
			g_vInstance = new System.Collections.ArrayList(0);
		}
		
		/// <returns>
		/// プラットフォーム依存インスタンス変数を返却
		/// </returns>
		/// <summary>
		/// クラス内での排他処理用にInstanceStructを返却
		/// </summary>	
		public virtual InstanceStruct GetInstanceStruct()
		{
			return m_instance;
		}
		
		/// <summary>生成済みインスタンスの一覧</summary>
		private static System.Collections.ArrayList g_vInstance;
		
		///<summary>UPOSエントリと装置名からプリンタ状態取得クラスのインスタンスを生成する。</summary>
		public static BaseConfirmState CreateInstance(jp.co.mivolix.uposcommon.util.UPOSEntry uposEntry, System.String strDeviceName)
		{
			// If GetStringValue returns null for deviceCategory, the Equals call throws and this
			// outer catch returns null.
			try
			{
				//LineDisplayの場合には、ConfigurationファイルをParseして取得。
				if (uposEntry.GetStringValue("deviceCategory").Equals("LineDisplay"))
				{
					// A LineDisplay entry has the printer configuration file parsed first; a parse
					// failure returns null before any lookup.
					try
					{
						//プリンタファイルを解析して取得
						XMLParser.ExecuteParser(uposEntry.GetStringValue("PrinterConfigurationFile"));
					}
					catch (System.Exception)
					{
						return null;
					}
				}
			}
			catch (System.Exception)
			{
				return null;
			}
			
			DeviceInfoStruct deviceInfo = InitStructCreator.CreateDeviceInfoStruct(uposEntry);
			PrinterStateClassNameStruct classNames = InitStructCreator.CreateClassNameStruct(strDeviceName);
			if (deviceInfo == null || classNames == null)
			{
				return null;
			}
			
			//ポート種別が2でUSBシリアルの場合、ドライバ名を変更
			try
			{
				int iPortType = uposEntry.GetIntValue("PortType");
				bool bUSBSerial = uposEntry.GetBooleanValue("Upos.USB_Serial");
				// The driver switches only for port type 2 with the USB serial flag set; a failure
				// reading either value is swallowed below and the name stays unchanged.
				if (iPortType == 2 && bUSBSerial)
				{
					if (classNames.GetMainClassName().EndsWith(".CommonPrinterState"))
					{						
						//入っていたドライバを変更する
						System.String strDriverName = classNames.GetMainClassName();
						// Example: "a.b.CommonPrinterState" is cut at the last dot to "a.b" and
						// becomes "a.b.PrinterState_USBSerialCompatible". The change is made
						// inside classNames, so the cache lookup that follows keys on the new
						// name.
						strDriverName = strDriverName.Substring(0, strDriverName.LastIndexOf('.'));
						strDriverName += ".PrinterState_USBSerialCompatible";
						classNames.SetMainClassName(strDriverName);
					}
				}
			}
			catch (System.Exception)
			{
			}
			
			return CreateInstance(deviceInfo, classNames);
		}
		
		///<summary>プリンターステータス監視をするインスタンスを作る。</summary>
		public static BaseConfirmState CreateInstance(DeviceInfoStruct deviceInfo, PrinterStateClassNameStruct className)
		{
			// Locking on the type object serializes all creates and deletes, guarding the static
			// list and the counters.
			lock (typeof(PrinterStateFactory))
			{
				if (deviceInfo == null || className == null)
				{
					return null;
				}
				
				InstanceStruct instance = null;
				
				//一致したらそのインスタンスを返す
				for (int i = 0; i < g_vInstance.Count; i++)
				{
					instance = (InstanceStruct) g_vInstance[i];
					// Reuse is decided by the structs' Equals, not by reference; a match shares
					// the already initialized object and counts one more user.
					if (instance.GetDeviceInfo().Equals(deviceInfo) && instance.GetClassNames().Equals(className))
					{
						instance.IncrementCounter();
						return instance.GetPrinterState();
					}
				}
				
				//一致しなかったら新しく生成して返す
				string strMainClassName = className.GetMainClassName();
				string strMainClassAssemName = className.GetMainClassAssemName();
				BaseConfirmState confirmState = null;
				
				try
				{
					// With no assembly name the class is resolved by Type.GetType; an unresolved
					// name gives null, and the next call throws into the catch below.
					if (strMainClassAssemName == null || strMainClassAssemName.Equals(""))
					{
						// for .Net
						System.Type cls = System.Type.GetType(strMainClassName);
						System.Reflection.ConstructorInfo[] constructors = cls.GetConstructors();
						System.Type[] argsType = new System.Type[0];
						// The body runs at most once and invokes the public parameterless
						// constructor; with no public constructors confirmState stays null, and
						// Initialize throws into the catch.
						for (int i = 0; i < constructors.Length; i++)
						{
							System.Reflection.ParameterInfo[] paramTypes = constructors[i].GetParameters();
							confirmState = (BaseConfirmState) cls.GetConstructor(argsType).Invoke(new System.Object[0]);
							break;
						}
					}
					else
					{
						// for .NET
						confirmState = (BaseConfirmState) System.Activator.CreateInstance(strMainClassAssemName, strMainClassName).Unwrap();
					}
					
					// 初期化
					confirmState.Initialize(className);
				}
				catch (System.Exception)
				{
					// Any load, cast, constructor or Initialize failure returns null and registers
					// nothing.
					return null;
				}
				
				//プラットホーム依存インスタンスを生成して保持
				instance = new PrinterStateFactory().GetInstanceStruct();
				instance.SetConfirmState(confirmState);
				instance.SetDeviceInfo(deviceInfo);
				instance.SetClassNames(className);
				// The counter starts at 1 for this caller.
				instance.IncrementCounter();
				
				g_vInstance.Add(instance);
				
				return confirmState;
			}
		}
		
		///<summary>プリンターステータス監視のインスタンスを削除する。</summary>
		public static void  DeleteInstance(BaseConfirmState confirmState)
		{
			lock (typeof(PrinterStateFactory))
			{
				if (confirmState == null)
				{
					return ;
				}
				
				InstanceStruct instance = null;
				for (int i = 0; i < g_vInstance.Count; i++)
				{
					instance = (InstanceStruct) g_vInstance[i];
					// Matching is by reference, so only an object this factory handed out is
					// found; an unknown one falls through with no effect.
					if (instance.GetPrinterState() == confirmState)
					{
						instance.DecrementCounter();
						// Other users remain, so the entry and its object stay cached.
						if (instance.IsExist())
						{
							break;
						}
						
						//instance内の参照を削除しておく
						instance.SetClassNames(null);
						instance.SetDeviceInfo(null);
						instance.SetConfirmState(null);
						
						g_vInstance.RemoveAt(i);
						// Shrinks the list's capacity to its new count after the removal.
						g_vInstance.TrimToSize();
						return ;
					}
				}
			}
		}
	}
}
