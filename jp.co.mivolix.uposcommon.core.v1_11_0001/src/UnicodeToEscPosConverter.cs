using System.Runtime.InteropServices;
using System.Text;
using jp.co.mivolix.uposcommon.core.v1_11_0003.util;

namespace jp.co.mivolix.uposcommon.core.v1_11_0001.util
{
    public class UnicodeToEscPosConverter
    {
        protected internal int m_iUnicodeHandle = -1;
        private int[] m_iaUnicodeSupportBlankPage = null;
        private int[] m_iaOutOfTargetPage = null;

        static UnicodeToEscPosConverter()
        {
            opos.process.NativeInitializer.InitializeNativeModule("UnicodeNativeAccessBridge_1_11_0001.dll");
        }

        [DllImport("UnicodeNativeAccessBridge_1_11_0001.dll")]
        private static extern short CsNativeInitializeModule(byte[] FileName);

        [DllImport("UnicodeNativeAccessBridge_1_11_0001.dll")]
        private static extern short CsNativeUninitializeModule();

        [DllImport("UnicodeNativeAccessBridge_1_11_0001.dll")]
        private static extern short CsNativeUnicodeComvertData1(short sHandle, byte[] Data, int CodePage, uint[] pulCharCodeLength, uint[] pulTableInfoLength, uint[] pulISetInfoLength);

        [DllImport("UnicodeNativeAccessBridge_1_11_0001.dll")]
        private static extern short CsNativeUnicodeComvertData2(short sHandle, byte[] pucCharCode, uint ulCharCodeLength, byte[] pucTableInfo, uint ulTableInfoLength, byte[] pucISetInfo, uint ulISetInfoLength);

        public int GetHandle()
        {
            return m_iUnicodeHandle;
        }

        public UnicodeToEscPosConverter(string strDeviceName, int[] iaUnicodeSupportBlankPage, int[] iaOutOfTargetPage)
        {
            m_iUnicodeHandle = InitializeModule(strDeviceName);
            m_iaUnicodeSupportBlankPage = iaUnicodeSupportBlankPage;
            m_iaOutOfTargetPage = iaOutOfTargetPage;
        }

        ~UnicodeToEscPosConverter()
        {
            UninitializeModule();
        }

        private static short InitializeModule(string strDeviceName)
        {
            byte[] mbDeviceName;
            mbDeviceName = System.Text.Encoding.UTF8.GetBytes(strDeviceName + "\0");
            return CsNativeInitializeModule(mbDeviceName);
        }

        private static short UninitializeModule()
        {
            return CsNativeUninitializeModule();
        }

        private static short UnicodeComvertData(short sHandle, string strData, int iCodePage, byte[][] byOutputData)
        {
            short retVal;
            byte[] bData;
            uint[] pulCharCodeLength = new uint[1];
            uint[] pulTableInfoLength = new uint[1];
            uint[] pulISetInfoLength = new uint[1];

            bData = System.Text.Encoding.Unicode.GetBytes(strData + "\0");
            retVal = CsNativeUnicodeComvertData1(sHandle, bData, iCodePage, pulCharCodeLength, pulTableInfoLength, pulISetInfoLength);
            if (retVal != 0)
            {
                return retVal;
            }
            byte[] pucCommand = new byte[pulCharCodeLength[0]];
            byte[] pucTableInfo = new byte[pulTableInfoLength[0]];
            byte[] pucISetInfo = new byte[pulISetInfoLength[0]];

            retVal = CsNativeUnicodeComvertData2(sHandle, pucCommand, pulCharCodeLength[0], pucTableInfo, pulTableInfoLength[0], pucISetInfo, pulISetInfoLength[0]);
            if (retVal != 0)
            {
                return retVal;
            }

            byOutputData[0] = pucCommand;
            byOutputData[1] = pucTableInfo;
            byOutputData[2] = pucISetInfo;
            return 0;
        }
        
        public bool IsConvertTargetCodePage(int iCodePage)
        {
            if (iCodePage == -1 ||
                m_iaOutOfTargetPage == null)
            {
                return true;
            }

            for (int i = 0; i < m_iaOutOfTargetPage.Length; i++)
            {
                if (m_iaOutOfTargetPage[i] == iCodePage)
                {
                    return false;
                }
            }

            return true;
        }

        public virtual UnicodeConvStruct ComvertData(string strData, int pCodePages)
        {
            byte[][] Command = new byte[3][];

            short retVal = UnicodeComvertData((short)m_iUnicodeHandle, strData, pCodePages, Command);
            UnicodeConvStruct struUnicode = new UnicodeConvStruct();
            if (retVal < 0)
            {
                struUnicode.Command = null;
                throw new IllegalParameterException(1004, "UnicodeDLL:" + retVal);
            }
            else
            {
                struUnicode.Command = Command[0];
                if ((Command[1] != null) && (Command[1].Length > 0))
                {
                    struUnicode.SetTableInfo(Command[1]);
                }
                if ((Command[2] != null) && (Command[2].Length > 0))
                {
                    struUnicode.SetICharInfo(Command[2]);
                }
            }
            return struUnicode;
        }
    }
}
