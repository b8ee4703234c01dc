namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util
{
    using jp.co.mivolix.pos.comm.v3_0001;
    using jp.co.mivolix.uposcommon.util;
    using jp.co.mivolix.uposcommon.util.XML;

    public class CommHelper
    {
        public CommHelper()
        {
        }

        #region GetIoStruct
        public static PortInitStruct GetIoStruct(BaseXMLDeviceInfo xmlPortInfo)
        {
            if (xmlPortInfo == null)
            {
                throw new IllegalParameterException(OPOSConstants.OPOS_E_ILLEGAL);
            }

            BaseXMLDeviceInfo xmlLogPortInfo = null;
            if (xmlPortInfo.GetValue("LogObject") != null && !xmlPortInfo.GetValue("LogObject").Equals(""))
            {
                xmlLogPortInfo = xmlPortInfo;
            }

            return GetIoStruct(xmlPortInfo, xmlLogPortInfo);
        }

        public static PortInitStruct GetIoStruct(BaseXMLDeviceInfo xmlPortInfo, BaseXMLDeviceInfo xmlLogPortInfo)
        {
            if (xmlPortInfo == null)
            {
                throw new IllegalParameterException(OPOSConstants.OPOS_E_ILLEGAL);
            }
            
            string strFunction = "Serial";
            strFunction = xmlPortInfo.GetValue("PortInterfaceName");
            PortInitStruct portInitStruct = CreateIoStruct(null, xmlPortInfo, strFunction);

            if (xmlLogPortInfo != null)
            {
                portInitStruct.SetLogStruct(CreateLogStruct(null, xmlLogPortInfo, "CommunicationLog"));
            }

            return portInitStruct;
        }

        public static PortInitStruct GetIoStruct(UPOSEntry objEntry)
        {
            if (objEntry == null)
            {
                throw new IllegalParameterException(OPOSConstants.OPOS_E_ILLEGAL);
            }

            string strConfigFile = objEntry.GetStringValue("ConfigurationFile");
            string strUseFunction = objEntry.GetStringValue("PortInterfaceName");

            //e★RASサポート時に参照先を変更
            //ブリッジライブラリではEPurasSupportのチェックは行わないため、論理デバイスのチェック処理の中で渡ってくる
            //情報で判断しています。
            string strEPur = null;
            try
            {
                strEPur = objEntry.GetStringValue("EPurasSupport");
                if (strEPur != null && strEPur.Equals("TRUE"))
                {
                    strUseFunction = objEntry.GetStringValue("LogicalPortInterfaceName");
                }
            }
            catch (System.Exception)
            {
                //例外が発生しても無視します。
            }

            XMLParser.ExecuteParser(strConfigFile);

            string strDeviceName = objEntry.GetStringValue("PhysicalDevice");
            BaseXMLDeviceInfo xmlPortInfo = new XMLParser().GetDeviceInfo(strDeviceName);
            PortInitStruct portInitStruct = CreateIoStruct(objEntry, xmlPortInfo, strUseFunction);

            string strUseLogFunction = GetValue("CommunicationLog", "LogObject", objEntry, xmlPortInfo);
            if (strUseLogFunction != null && !strUseLogFunction.Equals(""))
            {
                portInitStruct.SetLogStruct(CreateLogStruct(objEntry, xmlPortInfo, "CommunicationLog"));
            }

            return portInitStruct;
        }

        public static PortInitStruct GetIoStruct(UPOSEntry objEntry, string strDeviceName)
        {
            if (objEntry == null)
            {
                throw new IllegalParameterException(OPOSConstants.OPOS_E_ILLEGAL);
            }

            string strConfigFile = objEntry.GetStringValue("ConfigurationFile");
            string strUseFunction = objEntry.GetStringValue("PortInterfaceName");

            //e★RASサポート時に参照先を変更
            //ブリッジライブラリではEPurasSupportのチェックは行わないため、論理デバイスのチェック処理の中で渡ってくる
            //情報で判断しています。
            string strEPur = null;
            try
            {
                strEPur = objEntry.GetStringValue("EPurasSupport");
                if (strEPur != null && strEPur.Equals("TRUE"))
                {
                    strUseFunction = objEntry.GetStringValue("LogicalPortInterfaceName");
                }
            }
            catch (System.Exception)
            {
                //例外が発生しても無視します。
            }

            XMLParser.ExecuteParser(strConfigFile);

            BaseXMLDeviceInfo xmlPortInfo = new XMLParser().GetDeviceInfo(strDeviceName);
            PortInitStruct portInitStruct = CreateIoStruct(objEntry, xmlPortInfo, strUseFunction);

            string strUseLogFunction = GetValue("CommunicationLog", "LogObject", objEntry, xmlPortInfo);
            if (strUseLogFunction != null && !strUseLogFunction.Equals(""))
            {
                portInitStruct.SetLogStruct(CreateLogStruct(objEntry, xmlPortInfo, "CommunicationLog"));
            }

            return portInitStruct;
        }

        public static PortInitStruct GetIoStruct(string strInterfaceName, BaseXMLDeviceInfo xmlPortInfo, BaseXMLDeviceInfo xmlLogPortInfo)
        {
            if (strInterfaceName == null || xmlPortInfo == null)
            {
                throw new IllegalParameterException(1004, "xmlPortInfo");
            }

            PortInitStruct portInitStruct = CreateIoStruct(null, xmlPortInfo, strInterfaceName);

            if (xmlLogPortInfo != null)
            {
                portInitStruct.SetLogStruct(CreateLogStruct(null, xmlLogPortInfo, "CommunicationLog"));
            }

            return portInitStruct;
        }
        #endregion

        #region CreateStruct
        protected static PortInitStruct CreateIoStruct(UPOSEntry objEntry, BaseXMLDeviceInfo xmlPortInfo, string strFunction)
        {
            string strInitStruct = "";
            string strAssemblyName = "";
            System.Type objType = null;
            PortInitStruct portInitStruct = null;
            System.Reflection.MethodInfo[] aobjMethds = null;
            System.Runtime.Remoting.ObjectHandle objHandle = null;

            if (!xmlPortInfo.IsFunction(strFunction))
            {
                strFunction = "WIN_" + strFunction;
            }

            strInitStruct = GetValue(strFunction, "InitStructName", objEntry, xmlPortInfo);
            strAssemblyName = GetValue(strFunction, "InitStructAssemblyName", objEntry, xmlPortInfo);

            objHandle = System.Activator.CreateInstance(strAssemblyName, strInitStruct);
            portInitStruct = (PortInitStruct)objHandle.Unwrap();
            objType = portInitStruct.GetType();
            aobjMethds = objType.GetMethods();
            SetMethodParameter(aobjMethds, portInitStruct, objEntry, xmlPortInfo, strFunction);

            if (objEntry == null)
            {
                return portInitStruct;
            }

            string strPhysicalName = null;
            try
            {
                strPhysicalName = objEntry.GetStringValue("PhysicalPrinterName");
            }
            catch
            {
                //プリンタ名の指定がないならデバイス名を指定する
                //例外が出ても無視します。
            }
            //プリンタ名が指定されてなければデバイス名を指定する
            if (strPhysicalName == null || strPhysicalName.Length == 0)
            {
                strPhysicalName = objEntry.GetStringValue("PhysicalDevice");
            }

            // プリンタスプールデータの取得
            XMLParser.ExecuteParser("mivolix/xml/Setting/PrinterInfo.xml");
            BaseXMLDeviceInfo xmlPrinterInfo = new XMLParser().GetDeviceInfo("PrinterInfo");
            SetMethodParameter(aobjMethds, portInitStruct, objEntry, xmlPrinterInfo, strPhysicalName);
            return portInitStruct;
        }

        protected static PortLogStruct CreateLogStruct(UPOSEntry objEntry, BaseXMLDeviceInfo xmlLogIoInfo, string strFunction)
        {
            string strLogInitStruct = "";
            string strLogAssemblyName = "";
            System.Type objType = null;
            PortLogStruct portLogStruct = null;
            System.Reflection.MethodInfo[] aobjMethds = null;
            System.Runtime.Remoting.ObjectHandle objHandle = null;

            strLogInitStruct = GetValue(strFunction, "InitStructName", objEntry, xmlLogIoInfo);
            strLogAssemblyName = GetValue(strFunction, "InitStructAssemblyName", objEntry, xmlLogIoInfo);

            objHandle = System.Activator.CreateInstance(strLogAssemblyName, strLogInitStruct);
            portLogStruct = (PortLogStruct)objHandle.Unwrap();
            objType = portLogStruct.GetType();
            aobjMethds = objType.GetMethods();
            SetMethodParameter(aobjMethds, portLogStruct, objEntry, xmlLogIoInfo, strFunction);

            return portLogStruct;
        }

        protected static void SetMethodParameter(System.Reflection.MethodInfo[] aobjMethds, object objInstance, UPOSEntry objEntry, BaseXMLDeviceInfo xmlValues, string strFunction)
        {
            string strValue = "";
            string strKeyName = "";
            object[] aobjParameter = null;
            System.Reflection.ParameterInfo[] aobjType = null;

            for (int i = (0); i < aobjMethds.Length; i++)
            {
                strKeyName = aobjMethds[i].Name;

                if (strKeyName.StartsWith("Set") && !strKeyName.Equals("SetLogStruct"))
                {
                    strKeyName = strKeyName.Substring(3, strKeyName.Length - 3);

                    strValue = GetValue(strFunction, strKeyName, objEntry, xmlValues);
                    if (strValue.Length > 0)
                    {
                        aobjParameter = new object[1];
                        aobjParameter[0] = strValue;

                        aobjType = aobjMethds[i].GetParameters();
                        if (aobjType[0].ParameterType.FullName.Equals("System.Int32"))
                        {
                            int iValue = System.Int32.Parse(strValue);
                            aobjParameter[0] = iValue;
                        }

                        aobjMethds[i].Invoke(objInstance, aobjParameter);
                    }
                }
            }
        }
        #endregion

        #region GetValue
        protected static string GetValue(string strFunction, string strKey, UPOSEntry objEntry, BaseXMLDeviceInfo xmlValues)
        {
            string strValue = null;

            try
            {
                if (objEntry != null)
                {
                    strValue = objEntry.GetStringValue(strKey);
                }
            }
            catch (System.Exception)
            {
                // 例外が発生しても、余分なValueプロパティを持つことを許容する
            }

            try
            {
                if (strValue == null || strValue.Equals(""))
                {
                    if (xmlValues != null)
                    {
                        strValue = xmlValues.GetValue(strFunction, strKey);

                        //値が取れなかった場合には無機能扱いで汎用アイテムを探す
                        if (strValue.Equals(""))
                        {
                            strValue = xmlValues.GetValue(strKey);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                //値が取得できない場合は無視する
            }

            if (strValue == null)
            {
                strValue = "";
            }
            return strValue;
        }
        #endregion

        #region GetPowerstatus

        public static int GetPowerStatus(int iPowerStatus, int iCapPowerReporting, PortInitStruct objInitStruct)
        {
            //シリアルの場合はシリアル参照で取得する
            if (objInitStruct is SerialInitStruct)
            {
                return GetPowerStatus(iPowerStatus, iCapPowerReporting, ((SerialInitStruct)objInitStruct).GetFlowType());
            }
            else if ((objInitStruct is PortHandlerInitStruct) && (objInitStruct.GetPortType() == 0)/*PortTypeCom*/)
            {
                int iHandshake = 1; //CTS/RTSを想定
                //ハンドシェイク情報が取れるのはWin系の場合
                if (((PortHandlerInitStruct)objInitStruct).GetDeviceType() == 2/*DeviceTypeUnix*/)
                {
                    iHandshake = 2; //Xon/Xoffを想定
                }
                return GetPowerStatus(iPowerStatus, iCapPowerReporting, iHandshake);
            }
            return GetUaltaNoStatus(iPowerStatus, iCapPowerReporting);
        }


        public static int GetEventPowerStatus(int iPowerStatus, int iCapPowerReporting, PortInitStruct objInitStruct)
        {
            //シリアルの場合はシリアル参照で取得する
            if (objInitStruct is SerialInitStruct)
            {
                return GetEventPowerStatus(iPowerStatus, iCapPowerReporting, ((SerialInitStruct)objInitStruct).GetFlowType());
            }
            else if ((objInitStruct is PortHandlerInitStruct) && (objInitStruct.GetPortType() == 0)/*PortTypeCom*/)
            {
                int iHandshake = 1; //CTS/RTSを想定
                //ハンドシェイク情報が取れるのはWin系の場合
                if (((PortHandlerInitStruct)objInitStruct).GetDeviceType() == 2/*DeviceTypeUnix*/)
                {
                    iHandshake = 2; //Xon/Xoffを想定
                }
                return GetEventPowerStatus(iPowerStatus, iCapPowerReporting, iHandshake);
            }
            return GetUposEventPowerStatus(iPowerStatus, iCapPowerReporting);
        }


        public static int GetPowerStatus(int iPowerStatus, int iCapPowerReporting, int iFlow)
        {
            int iTmpPowerStatus = GetSerialPowerStatus(iPowerStatus, iFlow);

            return GetUaltaNoStatus(iTmpPowerStatus, iCapPowerReporting);
        }

        public static int GetEventPowerStatus(int iPowerStatus, int iCapPowerReporting, int iFlow)
        {
            int iTmpPowerStatus = GetSerialPowerStatus(iPowerStatus, iFlow);

            return GetUposEventPowerStatus(iTmpPowerStatus, iCapPowerReporting);
        }

        protected static int GetUaltaNoStatus(int iPowerStatus, int iCapPowerReporting)
        {
            // 電源通知機能が無い場合は不明で戻す
            if (iCapPowerReporting == 0/*PR_NONE*/)
            {
                return 2000/*PS_UNKNOWN*/;
            }

            int iRet = 2000/*PS_UNKNOWN*/;
            switch (iPowerStatus)
            {
                case 0: //オンライン
                    iRet = 2001/*PS_ONLINE*/;
                    break;

                case 3: //オフライン
                    {
                        if (iCapPowerReporting == 1/*PR_STANDARD*/)
                        {
                            iRet = 2004/*PS_OFF_OFFLINE*/;
                        }
                        else if (iCapPowerReporting == 2/*PR_ADVANCED*/)
                        {
                            iRet = 2003/*PS_OFFLINE*/;
                        }
                    }
                    break;

                case 4: //電源オフ
                    {
                        if (iCapPowerReporting == 1/*PR_STANDARD*/)
                        {
                            iRet = 2004/*PS_OFF_OFFLINE*/;
                        }
                        else if (iCapPowerReporting == 2/*PR_ADVANCED*/)
                        {
                            iRet = 2002/*PS_OFF*/;
                        }
                    }
                    break;
            }

            return iRet;
        }

        protected static int GetUposEventPowerStatus(int iPowerStatus, int iCapPowerReporting)
        {
            int iRet = 2002/*PS_OFF*/;
            switch (iPowerStatus)
            {
                case 0: //オンライン
                    iRet = 2001/*PS_ONLINE*/;
                    break;

                case 3: //オフライン
                    {
                        if (iCapPowerReporting == 1/*PR_STANDARD*/)
                        {
                            iRet = 2004/*PS_OFF_OFFLINE*/;
                        }
                        else if (iCapPowerReporting == 2/*PR_ADVANCED*/)
                        {
                            iRet = 2003/*PS_OFFLINE*/;
                        }
                    }
                    break;

                case 4: //電源オフ
                    {
                        if (iCapPowerReporting == 1/*PR_STANDARD*/)
                        {
                            iRet = 2004/*PS_OFF_OFFLINE*/;
                        }
                    }
                    break;
            }

            return iRet;
        }

        protected static int GetSerialPowerStatus(int iPowerStatus, int iFlow)
        {
            int iRet = iPowerStatus;

            //フローコントロールによって処理が異なる
            //それ以外のフローコントロールの場合は、そのまま返す
            if (iFlow == 1/*DsrCtsType*/)				//DSR/CTS
            {
                if ((iPowerStatus & 1) == 1)
                {
                    iRet = 3;
                }
                else
                {
                    iRet = 0;
                }
            }
            else if (iFlow == 2/*XonType*/)				//Xon/Xoff
            {
                if ((iPowerStatus & 2) == 2)
                {
                    iRet = 3;
                }
                else
                {
                    iRet = 0;
                }
            }

            return iRet;
        }

        #endregion

        public static int GetFlowType(PortInitStruct objInitStruct)
        {
            int flowType = 1;

            if (objInitStruct is SerialInitStruct)
            {
                flowType = ((SerialInitStruct)objInitStruct).GetFlowType();
            }

            return flowType;
        }

    }
}
