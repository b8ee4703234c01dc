/*
 * Builds communication-port initialization objects and maps raw port power states to JposConst
 * power values. The GetIoStruct overloads pick an interface name and XML device info, either
 * passed in or found through a UPOSEntry. They then call CreateIoStruct, which creates the class
 * named in the configuration and fills its public "Set" methods through SetMethodParameter.
 * GetValue resolves each setting from the entry first, then from the XML section for the function,
 * then from the XML top level. A log struct from CreateLogStruct is attached only when logging is
 * configured.
 */
using System;
using System.Reflection;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util.XML;

using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.pos.comm.v4_0001;

using Convert = System.Convert;

namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	public class CommHelper
	{
		/// <summary>
		/// 通信ポートインターフェースを取得する。
		/// 各パラメータは共通xmlから取得される。
		/// </summary>
		/// <param name="xmlPortInfo">共通xmlドキュメントの情報</param>
		/// <returns>初期化構造体</returns>
		public static PortInitStruct GetIoStruct(BaseXMLDeviceInfo xmlPortInfo)
		{
			if (xmlPortInfo == null)
			{
				throw new IllegalParameterException(JposConst.JPOS_E_ILLEGAL);
			}
			BaseXMLDeviceInfo logXmlPortInfo = null;
			// Logging is enabled only by a non-empty LogObject value, and the same device info
			// then serves as the log configuration.
			if (xmlPortInfo.GetValue("LogObject") != null &&
					!"".Equals(xmlPortInfo.GetValue("LogObject")))
			{
				logXmlPortInfo = xmlPortInfo;
			}
			return GetIoStruct(xmlPortInfo, logXmlPortInfo);
		}

		/// <summary>
		/// 通信ポートインターフェースを取得する。
		/// 各パラメータは共通xmlから取得される。
		/// </summary>
		/// <param name="xmlPortInfo">共通xmlドキュメントの情報</param>
		/// <param name="xmlLogPortInfo">ログ管理 共通xmlドキュメント情報</param>
		/// <returns>初期化構造体</returns>
		public static PortInitStruct GetIoStruct(BaseXMLDeviceInfo xmlPortInfo, BaseXMLDeviceInfo xmlLogPortInfo)
		{
			if (xmlPortInfo == null)
			{
				throw new IllegalParameterException(JposConst.JPOS_E_ILLEGAL);
			}
			String	strInterface = "Serial";
			strInterface = xmlPortInfo.GetValue("PortInterfaceName");

			// With no UPOSEntry, every setting comes from the XML info, and CreateIoStruct returns
			// before the printer-info pass.
			PortInitStruct objInitStruct = CreateIoStruct(null, xmlPortInfo, strInterface);

			// ログ管理
			if (xmlLogPortInfo != null)
			{
				objInitStruct.SetLogStruct(CreateLogStruct(null, xmlLogPortInfo, "CommunicationLog"));
			}
			return objInitStruct;
		}

		/// <summary>
		/// 通信ポートインターフェースを取得する。
		/// パラメータはレジストリから取得され、さらにデバイス定義は共通xmlから取得される。
		/// </summary>
		/// <param name="objEntry">レジストリUposEntryオブジェクト</param>
		/// <returns>初期化構造体</returns>
		public static PortInitStruct GetIoStruct(UPOSEntry objEntry)
		{
			if (objEntry == null)
			{
				throw new IllegalParameterException(106);
			}
			String	strXmlFile = objEntry.GetStringValue("ConfigurationFile");
			String strInterface = objEntry.GetStringValue("PortInterfaceName");
			// EPurasSupportチェック
			String strEpurasSupport = null;
			try
			{
				strEpurasSupport = objEntry.GetStringValue("EPurasSupport");
				// Only the exact string "TRUE" switches to LogicalPortInterfaceName. An exception
				// while reading these values is ignored, and PortInterfaceName is kept.
				if (strEpurasSupport != null && "TRUE".Equals(strEpurasSupport))
				{
					// 論理I/Fを取得する
					strInterface = objEntry.GetStringValue("LogicalPortInterfaceName");
				}
			}
			catch (Exception e)
			{
			}

			// The configuration file named by the entry is parsed before the device named by
			// PhysicalDevice is looked up.
			XMLParser.ExecuteParser(strXmlFile);
			String strDeviceName = objEntry.GetStringValue("PhysicalDevice");
			BaseXMLDeviceInfo xmlPortInfo = new XMLParser().GetDeviceInfo(strDeviceName);

			// 基本通信ポート情報
			PortInitStruct objInitStruct = CreateIoStruct(objEntry, xmlPortInfo, strInterface);
			// ログ管理
			String strLogState = GetValue("CommunicationLog", "LogObject", objEntry, xmlPortInfo);
			// LogObject is resolved like any setting: from the entry first, otherwise from the
			// CommunicationLog section of the XML.
			if (strLogState != null && !"".Equals(strLogState))
			{
				objInitStruct.SetLogStruct(CreateLogStruct(objEntry, xmlPortInfo, "CommunicationLog"));
			}
			return objInitStruct;
		}

		/// <summary>
		/// 通信ポートインターフェースを取得する。
		/// パラメータはレジストリから取得され、さらにデバイス定義は共通xmlから取得される。
		/// </summary>
		/// <param name="objEntry">レジストリUposEntryオブジェクト</param>
		/// <param name="strDeviceName">使用するデバイス名</param>
		/// <returns>初期化構造体</returns>
		public static PortInitStruct GetIoStruct(UPOSEntry objEntry, String strDeviceName)
		{
			// Same flow as the single-argument overload, except that the XML device is the given
			// name rather than the entry's PhysicalDevice.
			if (objEntry == null)
			{
				throw new IllegalParameterException(106);
			}
			String	strXmlFile = objEntry.GetStringValue("ConfigurationFile");
			String strInterface = objEntry.GetStringValue("PortInterfaceName");
			// EPurasSupportチェック
			String strEpurasSupport = null;
			try
			{
				strEpurasSupport = objEntry.GetStringValue("EPurasSupport");
				if (strEpurasSupport != null && "TRUE".Equals(strEpurasSupport))
				{
					// 論理I/Fを取得する
					strInterface = objEntry.GetStringValue("LogicalPortInterfaceName");
				}
			}
			catch (Exception e)
			{
			}

			XMLParser.ExecuteParser(strXmlFile);
			BaseXMLDeviceInfo xmlPortInfo = new XMLParser().GetDeviceInfo(strDeviceName);

			// 基本通信ポート情報
			PortInitStruct objInitStruct = CreateIoStruct(objEntry, xmlPortInfo, strInterface);
			// ログ管理
			String strLogState = GetValue("CommunicationLog", "LogObject", objEntry, xmlPortInfo);
			if (strLogState != null && !"".Equals(strLogState))
			{
				objInitStruct.SetLogStruct(CreateLogStruct(objEntry, xmlPortInfo, "CommunicationLog"));
			}
			return objInitStruct;
		}


		/// <summary>
		/// 通信ポートインターフェースを取得する
		/// </summary>
		/// <param name="strInterfaceName">インターフェース名</param>
		/// <param name="xmlPortInfo">通信ポート共通xmlドキュメントの情報</param>
		/// <param name="xmlLogPortInfo">ログ管理 共通xmlドキュメント情報</param>
		/// <returns>通信ポート初期化構造体</returns>
		public static PortInitStruct GetIoStruct(String strInterfaceName, BaseXMLDeviceInfo xmlPortInfo, BaseXMLDeviceInfo xmlLogPortInfo)
		{
			// The interface name comes from the caller, and nothing is read from a registry entry.
			if (strInterfaceName == null || xmlPortInfo == null)
			{
				throw new IllegalParameterException(1004, "xmlPortInfo");
			}

			// 通信ポート初期化構造体の生成
			PortInitStruct objInitStruct = CreateIoStruct(null, xmlPortInfo, strInterfaceName);
			if (xmlLogPortInfo != null)
			{
				// ログ管理インターフェース構造体の生成
				objInitStruct.SetLogStruct(CreateLogStruct(null, xmlLogPortInfo, "CommunicationLog"));
			}
			return objInitStruct;
		}

		/// <summary>
		/// 通信ポート初期化構造体の生成
		/// </summary>
		/// <remarks>
		/// <para>設定パラメータはレジストリから取得される。</para>
		/// </remarks>
		/// <param name="objEntry">RegistoryUPOSEntry</param>
		/// <param name="xmlPortInfo">common.xmlのPortInfo</param>
		/// <param name="strFunction">使用する通信ポートタイプ</param>
		/// <returns>PortInitStruct</returns>
		protected static PortInitStruct CreateIoStruct(UPOSEntry objEntry,
			BaseXMLDeviceInfo xmlPortInfo, String strFunction)
		{
			String strValue = "";
			PortInitStruct objInitStruct = null;

			// strFunctionは共通xmlで定義されているもの限定
			MethodInfo[] aMethod = null;
			// A function the XML does not define is retried with a "WIN_" prefix, so "Serial"
			// becomes "WIN_Serial". The prefixed name is not checked again.
			if (!xmlPortInfo.IsFunction(strFunction))
			{
				// 検索キーが通信インターフェースだけの場合は、省略名でないか検索する
				strFunction = "WIN_" + strFunction;
			}
			// InitStructの生成
			strValue = GetValue(strFunction, "InitStructName", objEntry, xmlPortInfo);
			// The class is created from an assembly name and a type name, both read through
			// GetValue, and unwrapped from the returned handle. The cast needs the class to derive
			// from PortInitStruct.
			objInitStruct =
				(PortInitStruct)System.Activator.CreateInstance(
						GetValue(strFunction, "InitStructAssemblyName", objEntry, xmlPortInfo),
						strValue
					).Unwrap();
			aMethod = objInitStruct.GetType().GetMethods();
			// 通信パラメータの設定
			SetMethodParameter(aMethod, objInitStruct, objEntry, xmlPortInfo, strFunction);
			if (objEntry == null)
			{
				// レジストリが取得できなかった場合はここで終了
				return objInitStruct;
			}

			// PrintName
			String strDeviceName = null;
			// A PosPrinter uses its own PhysicalDevice. Other devices use PhysicalPrinterName,
			// falling back to PhysicalDevice when that value is null, empty or throws.
			if (objEntry.GetStringValue("deviceCategory").Equals("PosPrinter"))
			{
				strDeviceName = objEntry.GetStringValue("PhysicalDevice");
			}
			else
			{
				try
				{
					strDeviceName = objEntry.GetStringValue("PhysicalPrinterName");
				}
				catch
				{
					// empty
				}
				if (strDeviceName == null || strDeviceName.Length == 0)
				{
					strDeviceName = objEntry.GetStringValue("PhysicalDevice");
				}
			}
			// A second pass over the same setters reads the printer-info XML under the device
			// name. Any value found there or in the entry is set again and overwrites the first
			// pass. Settings found in neither keep their first-pass values.
			XMLParser.ExecuteParser("mivolix/xml/Setting/PrinterInfo.xml");
			BaseXMLDeviceInfo xmlPrinterInfo = new XMLParser().GetDeviceInfo("PrinterInfo");
			SetMethodParameter(aMethod, objInitStruct, objEntry, xmlPrinterInfo, strDeviceName);
			return objInitStruct;
		}

		/// <summary>
		/// ログ管理初期化構造体の生成
		/// </summary>
		/// <remarks>
		/// <para>設定パラメータはレジストリから取得される。</para>
		/// </remarks>
		/// <param name="objEntry">RegistoryUPOSEntry</param>
		/// <param name="xmlLogIoInfo">common.xmlのLogIoInfo</param>
		/// <param name="strFunction">使用するソケットのタイプ</param>
		/// <returns>PortInitStruct</returns>
		protected static PortLogStruct CreateLogStruct(UPOSEntry objEntry,
				BaseXMLDeviceInfo xmlLogIoInfo,
				String strFunction)
		{
			String strValue = "";
			PortLogStruct objInitStruct = null;
			// InitStructの生成
			strValue = GetValue(strFunction, "InitStructName", objEntry, xmlLogIoInfo);
			// Same creation as CreateIoStruct, but the result must be a PortLogStruct. There is no
			// "WIN_" retry and no printer-info pass.
			objInitStruct =
				(PortLogStruct)System.Activator.CreateInstance(
						GetValue(strFunction, "InitStructAssemblyName", objEntry, xmlLogIoInfo),
						strValue
					).Unwrap();
			MethodInfo[] aMethod = objInitStruct.GetType().GetMethods();
			// 通信パラメータの設定
			SetMethodParameter(aMethod, objInitStruct, objEntry, xmlLogIoInfo, strFunction);
			return objInitStruct;
		}

		/// <summary>
		/// 通信パラメータ設定
		/// </summary>
		/// <remarks>
		/// <para>リフレクションを使用して既定値だけ共通xmlを優先し、ユーザー設定がある場合はユーザー設定を優先する。</para>
		/// </remarks>
		/// <param name="aobjMethds">String型配列メソッド</param>
		/// <param name="objInstance">通信インターフェース構造体のインスタンス</param>
		/// <param name="objEntry">レジストリUposEntryオブジェクト</param>
		/// <param name="xmlValues">共通xmlドキュメントの情報</param>
		/// <param name="strFunction">通信がどのInitStructを使うかを判別する文字列型値///</param>
		protected static void SetMethodParameter(MethodInfo[] aobjMethds, Object objInstance, UPOSEntry objEntry,
				BaseXMLDeviceInfo xmlValues, String strFunction)
		{
			String strName = "";
			String strValue = "";
			Object[] aObj = null;
			for (int i = 0; i < aobjMethds.Length; i++)
			{
				strName = aobjMethds[i].Name;
				// Only public methods starting with uppercase "Set" are filled. SetLogStruct is
				// left out because it receives the log struct object, not a configuration value.
				if (!(strName.StartsWith("Set")) || strName.Equals("SetLogStruct"))
				{
					//Set以外と InitStructの内部にあるログ管理インスタンスをセットするメソッドは除外
					continue;
				}
				// The key is the method name without "Set", so "SetBaudRate" reads the key
				// "BaudRate".
				strName = strName.Substring(3, (strName.Length - 3));
				strValue = GetValue(strFunction, strName, objEntry, xmlValues);
				// An empty value leaves the setter uncalled, so the struct keeps whatever it
				// already held.
				if (strValue.Length > 0)
				{
					aObj = new Object[1];
					aObj[0] = strValue;
					// Only an Int32 first parameter is converted, through Int32.Parse, so "9600"
					// is passed as 9600. A non-numeric value throws out of this method. Other
					// parameter types receive the string.
					if ("System.Int32".Equals(aobjMethds[i].GetParameters()[0].ParameterType.FullName))
					{
						int iParam = Int32.Parse(strValue);
						aObj[0] = iParam;
					}
					aobjMethds[i].Invoke(objInstance, aObj);
				}
			}
		}

		/// <summary>
		/// 通信ポート情報を取得する
		/// </summary>
		/// <param name="strFunction">通信ポート種別</param>
		/// <param name="strKey">取得する値の項目名</param>
		/// <param name="objEntry">レジストリUPOSEntry</param>
		/// <param name="xmlValues">XMLファイルの情報</param>
		/// <returns>取得した値</returns>
		protected static String GetValue(String strFunction, String strKey, UPOSEntry objEntry,
				BaseXMLDeviceInfo xmlValues)
		{
			String strRtn = null;
			// レジストリから取得
			try
			{
				if (objEntry != null)
				{
					// Entry values take priority. An exception reading the key is swallowed, and
					// the lookup falls through to the XML.
					strRtn = objEntry.GetStringValue(strKey);
				}
			}
			catch (Exception e)
			{
			}
			// レジストリ取得値がない場合は共通xmlから取得
			try
			{
				if (strRtn == null || "".Equals(strRtn))
				{
					if (xmlValues != null)
					{
						// The section for strFunction is tried first. Only an empty result, not
						// null, leads to the lookup without a section.
						strRtn = xmlValues.GetValue(strFunction, strKey);
						if ("".Equals(strRtn))
						{
							// 種別指定なしで取得
							strRtn = xmlValues.GetValue(strKey);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			// Callers always receive a non-null string, which is empty when nothing was found.
			if (strRtn == null)
			{
				strRtn = "";
			}
			return strRtn;
		}

		/// <summary>
		/// パワー状態をUPOS標準に変更する。
		/// </summary>
		/// <param name="iPowerStatus">通信クラスが提供するパワー状態</param>
		/// <param name="iCapPowerReporting">jposパワー状態デフォルト値</param>
		/// <param name="objInitStruct">PortInitStruct</param>
		/// <returns>パワー状態</returns>
		public static int GetPowerStatus(int iPowerStatus, int iCapPowerReporting, PortInitStruct objInitStruct)
		{
			// Serial structs supply their own flow type. A port handler with port type 0 uses flow
			// 2 for device type 2 and flow 1 otherwise. Any other struct, including null, maps the
			// raw status directly.
			if (objInitStruct is SerialInitStruct)
			{
				// シリアルの場合
				return GetPowerStatus(iPowerStatus, iCapPowerReporting, ((SerialInitStruct)objInitStruct).GetFlowType());
			}
			else if ((objInitStruct is PortHandlerInitStruct)
					&& (objInitStruct.GetPortType() == 0))
			{
				// ポートハンドラの場合
				int iFlow = 1;
				if (((PortHandlerInitStruct)objInitStruct).GetDeviceType() == 2)
				{
					iFlow = 2;
				}
				return GetPowerStatus(iPowerStatus, iCapPowerReporting, iFlow);
			}
			return GetUaltaNoStatus(iPowerStatus, iCapPowerReporting);
		}

		/// <summary>
		/// イベント発火用のパワー状態をUPOS標準に変更する。
		/// </summary>
		/// <param name="iPowerStatus">通信クラスが提供するパワー状態</param>
		/// <param name="iCapPowerReporting">jposパワー状態デフォルト値</param>
		/// <param name="objInitStruct">PortInitStruct</param>
		/// <returns>パワー状態</returns>
		public static int GetEventPowerStatus(int iPowerStatus, int iCapPowerReporting, PortInitStruct objInitStruct)
		{
			if (objInitStruct is SerialInitStruct)
			{
				// シリアルの場合
				return GetEventPowerStatus(iPowerStatus, iCapPowerReporting, ((SerialInitStruct)objInitStruct).GetFlowType());
			}
			else if ((objInitStruct is PortHandlerInitStruct)
					&& (objInitStruct.GetPortType() == 0))
			{
				// ポートハンドラの場合
				int iFlow = 1;
				if (((PortHandlerInitStruct)objInitStruct).GetDeviceType() == 2)
				{
					iFlow = 2;
				}
				// This branch returns GetPowerStatus, so its result follows GetUaltaNoStatus
				// rather than GetUposEventPowerStatus.
				return GetPowerStatus(iPowerStatus, iCapPowerReporting, iFlow);
			}
			return GetUposEventPowerStatus(iPowerStatus, iCapPowerReporting);
		}

		/// <summary>
		/// パワー状態をUPOS標準に変更する。（シリアル用）
		/// </summary>
		/// <param name="iPowerStatus">パワー状態</param>
		/// <param name="iCapPowerReporting">jposパワー状態デフォルト値</param>
		/// <param name="iFlow">通信プロトコル</param>
		/// <returns>パワー状態</returns>
		public static int GetPowerStatus(int iPowerStatus, int iCapPowerReporting, int iFlow)
		{
			// The raw status is first reduced to 0 or 3 by the flow bits, then mapped to a
			// JposConst state.
			return GetUaltaNoStatus(GetSerialPowerStatus(iPowerStatus, iFlow), iCapPowerReporting);
		}

		/// <summary>
		/// パワー状態をUPOS標準に変更する。（シリアル用）
		/// </summary>
		/// <param name="iPowerStatus">パワー状態</param>
		/// <param name="iCapPowerReporting">jposパワー状態デフォルト値</param>
		/// <param name="iFlow">通信プロトコル</param>
		/// <returns>パワー状態</returns>
		public static int GetEventPowerStatus(int iPowerStatus, int iCapPowerReporting, int iFlow)
		{
			return GetUposEventPowerStatus(GetSerialPowerStatus(iPowerStatus, iFlow), iCapPowerReporting);
		}

		/// <summary>
		/// パワー状態をUPOS標準に変更する。
		/// </summary>
		/// <param name="iPowerStatus">パワー状態</param>
		/// <param name="iCapPowerReporting">jposパワー状態デフォルト値</param>
		/// <returns>パワー状態</returns>
		protected static int GetUaltaNoStatus(int iPowerStatus, int iCapPowerReporting)
		{
			// With JPOS_PR_NONE the state is unknown, whatever the raw status.
			if (iCapPowerReporting == JposConst.JPOS_PR_NONE)
			{
				return JposConst.JPOS_PS_UNKNOWN;
			}
			int iPower = JposConst.JPOS_PS_UNKNOWN;
			// Raw 0 maps to online. Raw 3 and 4 map to OFF_OFFLINE under standard reporting, and
			// to OFFLINE and OFF respectively under advanced reporting. Any other case stays
			// UNKNOWN.
			switch (iPowerStatus)
			{
				case 0:
					iPower = JposConst.JPOS_PS_ONLINE;
					break;
				case 3:
					if (iCapPowerReporting == JposConst.JPOS_PR_STANDARD)
					{
						// OFF-OFF認められる機器
						iPower = JposConst.JPOS_PS_OFF_OFFLINE;
					}
					else if (iCapPowerReporting == JposConst.JPOS_PR_ADVANCED)
					{
						iPower = JposConst.JPOS_PS_OFFLINE;
					}
					break;
				case 4:
					if (iCapPowerReporting == JposConst.JPOS_PR_STANDARD)
					{
						// OFF-OFF認められる機器
						iPower = JposConst.JPOS_PS_OFF_OFFLINE;
					}
					else if (iCapPowerReporting == JposConst.JPOS_PR_ADVANCED)
					{
						iPower = JposConst.JPOS_PS_OFF;
					}
					break;
			}
			return iPower;
		}

		/// <summary>
		/// パワー状態がイベントで発火するかのチェック
		/// </summary>
		/// <param name="iPowerStatus">パワー状態</param>
		/// <param name="iCapPowerReporting">jposパワー状態デフォルト値</param>
		/// <returns>パワー状態</returns>
		protected static int GetUposEventPowerStatus(int iPowerStatus, int iCapPowerReporting)
		{
			// The default here is OFF and JPOS_PR_NONE is not checked first. So unrecognized raw
			// values, and raw 4 under advanced reporting, give OFF.
			int iPower = JposConst.JPOS_PS_OFF;
			switch (iPowerStatus)
			{
				case 0:
					iPower = JposConst.JPOS_PS_ONLINE;
					break;
				case 3:
					if (iCapPowerReporting == JposConst.JPOS_PR_STANDARD)
					{
						// OFF-OFF認められる機器
						iPower = JposConst.JPOS_PS_OFF_OFFLINE;
					}
					else if (iCapPowerReporting == JposConst.JPOS_PR_ADVANCED)
					{
						iPower = JposConst.JPOS_PS_OFFLINE;
					}
					break;
				case 4:
					if (iCapPowerReporting == JposConst.JPOS_PR_STANDARD)
					{
						// OFF-OFF認められる機器
						iPower = JposConst.JPOS_PS_OFF_OFFLINE;
					}
					break;
				default:
					break;
			}
			return iPower;
		}

		/// <summary>
		/// パワー状態をUPOS標準に変更する。（シリアル用）
		/// </summary>
		/// <param name="iPowerStatus">パワー状態</param>
		/// <param name="iFlow">通信プロトコル</param>
		/// <returns>パワー状態</returns>
		protected static int GetSerialPowerStatus(int iPowerStatus, int iFlow)
		{
			// Flow 1 tests bit 0 and flow 2 tests bit 1: a set bit gives 3 and a clear bit gives
			// 0. For status 6, flow 2 gives 3 and flow 1 gives 0. Other flow values pass the
			// status through unchanged.
			int iPower = iPowerStatus;
			if (iFlow == 1)
			{
				if ((iPowerStatus & 1) == 1)
				{
					iPower = 3;
				}
				else
				{
					iPower = 0;
				}
			}
			else if (iFlow == 2)
			{
				if ((iPowerStatus & 2) == 2)
				{
					iPower = 3;
				}
				else
				{
					iPower = 0;
				}
			}
			return iPower;
		}

		/// <summary>
		/// フロー制御種別を取得する
		/// </summary>
		/// <param name="objInitStruct">通信データ構造体</param>
		/// <returns>フロー制御種別</returns>
		public static int GetFlowType(PortInitStruct objInitStruct)
		{
			// Non-serial structs, and null, default to flow type 1.
			int iRtn = 1;
			if (objInitStruct is SerialInitStruct)
			{
				iRtn = ((SerialInitStruct)objInitStruct).GetFlowType();
			}
			return iRtn;
		}
	}
}
