/*
 * Creates and shares printer state objects: callers with an equal pair of device info and class
 * names get the same BaseConfirmState, and a per-entry counter tracks how many callers hold it.
 * The entry-based CreateInstance first reads configuration, parsing the printer XML file when the
 * category is LineDisplay and choosing a USB-serial variant class when configured. It then hands
 * the two built structures to the second CreateInstance, which searches or extends the static list
 * under a lock. DeleteInstance releases one hold and removes the entry only when no holders
 * remain.
 */
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	using System;
	using System.Collections;
	using System.Reflection;

	public class PrinterStateFactory
	{
		/// <summary>
		/// Each element is an InstanceStruct. Elements are appended on creation and removed by
		/// DeleteInstance, and both happen only while holding the lock on the factory type.
		/// </summary>
		private static ArrayList g_vInstance;

		private InstanceStruct m_instance = null;

		/// <summary>
		/// A factory object is made only to supply a fresh InstanceStruct bound to it.
		/// </summary>
		private PrinterStateFactory()
		{
			// Instance方の生成.
			m_instance = new InstanceStruct(this);
		}

		static PrinterStateFactory()
		{
			g_vInstance = new ArrayList(0);
		}

		public static BaseConfirmState CreateInstance(jp.co.mivolix.uposcommon.util.UPOSEntry uposEntry, string strDeviceName)
		{
			// Printerクラス以外の場合、XMLの読み込みを行う
			try
			{
				// Any exception while reading the category or the configuration path, or while
				// parsing, makes the whole call return null before any state is looked up.
				if (uposEntry.GetStringValue("deviceCategory").Equals("LineDisplay"))
				{
					try
					{
						string strPrinterConfigurationFilePath = uposEntry.GetStringValue("PrinterConfigurationFile");
						jp.co.mivolix.uposcommon.util.XML.XMLParser.ExecuteParser(strPrinterConfigurationFilePath);
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
			catch (Exception)
			{
				return null;
			}

			// デバイス情報構造体のインスタンスを取得する
			DeviceInfoStruct deviceinfo = InitStructCreator.CreateDeviceInfoStruct(uposEntry);
			// クラス名構造体のインスタンスを取得する
			PrinterStateClassNameStruct classname = InitStructCreator.CreateClassNameStruct(strDeviceName);

			if (deviceinfo == null || classname == null)
				return null;

			// USBシリアル接続装置対応を判断して接続種別のクラス情報設定.
			try
			{
				// Failures in this block are swallowed, and the class name stays as built.
				// Example: with PortType 2, the flag set and a main class name of
				// a.b.CommonPrinterState, the name becomes a.b.PrinterState_USBSerialCompatible,
				// keeping the namespace and replacing only the last segment.
				int iPortType = uposEntry.GetIntValue("PortType");
				bool bUSBSerialCompatible = uposEntry.GetBooleanValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_USB_SERIAL_COMPATIBLE);
				if (iPortType == 2)
				{
					if (bUSBSerialCompatible && classname.GetMainClassName().EndsWith(".CommonPrinterState"))
					{
						string strClassText = classname.GetMainClassName();
						strClassText = strClassText.Substring(0, strClassText.LastIndexOf('.'));
						strClassText += ".PrinterState_USBSerialCompatible";
						classname.SetMainClassName(strClassText);
					}
				}
			}
			catch (Exception)
			{
			}

			return PrinterStateFactory.CreateInstance(deviceinfo, classname);
		}

		public static BaseConfirmState CreateInstance(DeviceInfoStruct deviceInfo, PrinterStateClassNameStruct className)
		{
			// Searching and appending under the same lock keeps two callers with an equal pair
			// from both creating a state object.
			lock(typeof(PrinterStateFactory))
			{
				if (deviceInfo == null || className == null)
				{
					return null;
				}

				InstanceStruct instanceStruct;

				//デバイス情報が合致する場合は、PrinteStateクラスのインスタンスを返却する
				for (int i=0 ; i < g_vInstance.Count ; i++)
				{
					instanceStruct = (InstanceStruct)g_vInstance[i];
					// Matching relies on the Equals of the two structures. A hit only raises the
					// counter, and no new object is made.
					if (instanceStruct.GetDeviceInfo().Equals(deviceInfo) && instanceStruct.GetClassNames().Equals(className))
					{
						instanceStruct.IncrementCounter();
						return instanceStruct.GetPrinterState();
					}
				}

				//デバイス情報が異なる場合、新たにPrinterStateクラスのインスタンスを生成し返却する
				string classCastName = className.GetMainClassName();
				string Assem = className.GetMainClassAssemName();
				BaseConfirmState confirmState = null;

				try
				{
					//クラスのインスタンスを取得
					if (Assem == null || Assem.Equals(""))
					{
						//クラス名からクラスのＩＤを取得
						System.Type type = System.Type.GetType(classCastName);
						ConstructorInfo [] ctor = type.GetConstructors();

						Type[] paramTypes = new Type[0];
						for (int i = 0; i < ctor.Length;i++)
						{
							//パラメータの取得
							ParameterInfo [] paramInfo = ctor[i].GetParameters();
							// Only a parameterless public constructor is used. If it is missing,
							// the cast fails or Initialize throws, the call returns null and
							// nothing is registered.
							confirmState  = (BaseConfirmState)type.GetConstructor(paramTypes).Invoke(new object[]{});
							break;
						}
					}
					else
					{
						System.Runtime.Remoting.ObjectHandle objHandle = null;
						objHandle = System.Activator.CreateInstance(Assem, classCastName);
						object obj = objHandle.Unwrap();
						confirmState = (BaseConfirmState)obj;
					}
					confirmState.Initialize(className);
				}
				catch (Exception)
				{
					return null;
				}
				//ここまで来ると、クラスは存在する
				PrinterStateFactory inst = new PrinterStateFactory();
				InstanceStruct instance = inst.GetInstanceStruct();
				instance.SetConfirmState(confirmState);
				instance.SetDeviceInfo(deviceInfo);
				instance.SetClassNames(className);
				instance.IncrementCounter();
				// The new entry is added with a count of 1, and only after Initialize has
				// succeeded.
				g_vInstance.Add(instance);
				return confirmState;
			}
		}

		public static void DeleteInstance(BaseConfirmState confirmState)
		{
			lock(typeof(PrinterStateFactory))
			{
				if (confirmState == null)
					return;

				InstanceStruct instanceStruct;

				for (int i=0 ; i < g_vInstance.Count ; i++)
				{
					instanceStruct = (InstanceStruct)g_vInstance[i];
					// Entries are matched by reference to the state object, not by device info.
					if (instanceStruct.GetPrinterState() == confirmState)
					{
						instanceStruct.DecrementCounter();

						//デバイス情報がまだ削除されていないなら、削除はしない
						if (instanceStruct.IsExist())
							break;

						//参照しているインスタンスがなくなればデバイス情報を初期状態に戻す
						instanceStruct.SetClassNames(null);
						instanceStruct.SetDeviceInfo(null);
						instanceStruct.SetConfirmState(null);
						// Breaking right after RemoveAt keeps the shifted indices from being
						// walked. TrimToSize only shrinks the list's capacity.
						g_vInstance.RemoveAt(i);
						g_vInstance.TrimToSize();
						break;
					}
				}
			}
		}

		public virtual InstanceStruct GetInstanceStruct()
		{
			return m_instance;
		}

		public class InstanceStruct
		{
			private BaseConfirmState m_ConfirmState;         // PrinterState構造体格納変数
			private DeviceInfoStruct m_DeviceInfo;         // DeviceInfoStruct格納変数
			private PrinterStateClassNameStruct m_ClassNames;     // PrinterStateClassNameStruct格納変数
			private int m_iCreateCounter;    // 参照インスタンス数

			private PrinterStateFactory enclosingInstance;

			public InstanceStruct(PrinterStateFactory enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
            }

			public virtual void SetConfirmState(BaseConfirmState confirmState)
			{
				m_ConfirmState = confirmState;
			}
			public virtual BaseConfirmState GetPrinterState()
			{
				return m_ConfirmState;
			}
			public virtual DeviceInfoStruct GetDeviceInfo()
			{
				return m_DeviceInfo;
			}
			public virtual void SetDeviceInfo(DeviceInfoStruct deviceInfo)
			{
				m_DeviceInfo = deviceInfo;
			}
			public virtual PrinterStateClassNameStruct GetClassNames()
			{
				return m_ClassNames;
			}
			public virtual void SetClassNames(PrinterStateClassNameStruct classNames)
			{
				m_ClassNames = classNames;
			}
			public virtual bool IsExist()
			{
				if (m_iCreateCounter == 0)
					return false;
				return true;
			}

            public PrinterStateFactory GetEnclosing_Instance()
            {
                return enclosingInstance;
            }

			public virtual void IncrementCounter()
			{
				m_iCreateCounter++;
			}
			public virtual void DecrementCounter()
			{
				m_iCreateCounter--;
				// Clamping at zero means an extra release leaves the count at 0 rather than
				// negative.
				if (m_iCreateCounter < 0)
				{
					m_iCreateCounter = 0;
				}
			}
		}
	}
}
