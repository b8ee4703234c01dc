using System.Collections;

namespace jp.co.mivolix.uposcommon.core.v1_11_0001.util
{
    public class UnicodeConvManager
    {
        public static Hashtable m_objConverterObj = Hashtable.Synchronized(new Hashtable());

        public static UnicodeToEscPosConverter GetConverter(string strDeviceName)
        {
            if (!m_objConverterObj.ContainsKey(strDeviceName))
            {
                UnicodeToEscPosConverter objTmp = new UnicodeToEscPosConverter(strDeviceName, null, null);
                m_objConverterObj[strDeviceName] = objTmp;
            }
            return (UnicodeToEscPosConverter)(m_objConverterObj[strDeviceName]);
        }

        public static UnicodeToEscPosConverter GetConverter(string strDeviceName, int[] iaUnicodeSupportBlankPage, int[] iaOutOfTargetPage)
        {
            if (!m_objConverterObj.ContainsKey(strDeviceName))
            {
                UnicodeToEscPosConverter objTmp = new UnicodeToEscPosConverter(strDeviceName, iaUnicodeSupportBlankPage, iaOutOfTargetPage);
                m_objConverterObj[strDeviceName] = objTmp;
            }
            return (UnicodeToEscPosConverter)(m_objConverterObj[strDeviceName]);
        }
    }

}
