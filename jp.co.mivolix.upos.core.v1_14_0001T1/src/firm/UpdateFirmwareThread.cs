/*
 * Performs one firmware update. It turns the stored file name into zero-terminated bytes, calls
 * NativeFirmwareUpdate with the port settings set through SetFirmPortInfoStruct, and reports the
 * outcome. It then sets its suspend flags, so the check at the top makes a later run return at
 * once.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm 
{
    public class UpdateFirmwareThread : CommonFirmThread 
    {
        protected internal FirmPortInfoStruct m_objFirmPortInfoStruct = null;
        protected internal string m_strFileName = "";

        public void SetFileName(string value) 
        {
            m_strFileName = value;
        }

        public virtual void SetFirmPortInfoStruct(FirmPortInfoStruct value) 
        {
            m_objFirmPortInfoStruct = value;
        }

        protected override void ThreadProcess() 
        {
            if (m_bFirmThreadSuspend) 
            {
                return;
            }

            ByteArray baTmpFileName = new ByteArray(m_strFileName);
            baTmpFileName.Append((byte)'\0');

            int iRet = FirmNativeAccess.NativeFirmwareUpdate(baTmpFileName.GetBytes(), m_objFirmPortInfoStruct);
            // 1000 is reported only when the native result equals DOWNLOAD_SUCCESS (0). The end
            // notice below carries the raw result in every case, including -1 when the native call
            // threw.
            if (iRet == FirmwareUpdateAPIConst.DOWNLOAD_SUCCESS)
            {
                m_objNotifyFirmCondition.NotifyProgress(1000);
            }

            m_objNotifyFirmCondition.NotifyProcessEnd(iRet);

            m_bSuspend = true;
            m_bFirmThreadSuspend = true;
        }
   }
}
