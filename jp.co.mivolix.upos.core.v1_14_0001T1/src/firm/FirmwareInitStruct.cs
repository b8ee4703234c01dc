/*
 * Bundles what a firmware run needs at start-up: port initialisation settings, a process notifier,
 * an event listener, log settings, a progress range, and a flag for reporting every progress
 * event. Values are stored as given, with no checks.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm 
{
    public class FirmwareInitStruct : CommonStruct 
    {
        public PortInitStruct GetPortInitStruct() 
        {
            return m_objPortInitStruct;
        }

        public void SetPortInitStruct(PortInitStruct value) 
        {
            m_objPortInitStruct = value;
        }

        public BaseNotifyFirmProcess GetNotifyProcess() 
        {
            return m_objNotifyProcess;
        }

        public void SetNotifyProcess(BaseNotifyFirmProcess value) 
        {
            m_objNotifyProcess = value;
        }

        public BaseFirmEventListener GetFirmEventListener() 
        {
            return m_objFirmEventListener;
        }

        public void SetFirmEventListener(BaseFirmEventListener value) 
        {
            m_objFirmEventListener = value;
        }

        public FirmwareLogStruct GetLogStruct() 
        {
            return m_objLogStruct;
        }

        public void SetLogStruct(FirmwareLogStruct value) 
        {
            m_objLogStruct = value;
        }

        public int GetFirmProgressRange() 
        {
            return m_iFirmProgressRange;
        }

        public void SetFirmProgressRange(int value) 
        {
            m_iFirmProgressRange = value;
        }

        public bool GetNotifyAllProgressEvent() 
        {
            return m_bNotifyAllProgressEvent;
        }

        public void SetNotifyAllProgressEvent(bool value) 
        {
            m_bNotifyAllProgressEvent = value;
        }

        /// <summary>
        /// Reference fields start as null, and the int and bool start as 0 and false, so a consumer
        /// must handle settings that were never set.
        /// </summary>
        private PortInitStruct m_objPortInitStruct = null;
        /// <summary>
        /// This is the same type that RecoverThread takes in SetNotifyFirmProcess, where a null
        /// notifier means the end-of-firmware step is skipped.
        /// </summary>
        private BaseNotifyFirmProcess m_objNotifyProcess = null;
        private BaseFirmEventListener m_objFirmEventListener = null;
        private FirmwareLogStruct m_objLogStruct = null;
        private int m_iFirmProgressRange = 0;
        private bool m_bNotifyAllProgressEvent = false;
    }
}
