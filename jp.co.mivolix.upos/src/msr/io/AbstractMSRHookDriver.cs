/*
 * Turns keyboard-hook input from a card swipe into card data events. The service sets the control
 * info first. OpenDevice then starts the hook with its sentinel struct and a HookDataReadThread
 * bound to this object. ReadData fetches the captured string, and when a listener is set and the
 * driver is enabled, CreateCardDataEvent splits the string into tracks by sentinel and the
 * listener is called. The open and enable flags enforce the call order: set info while closed,
 * open, enable or disable while open, then close once. The listener field is static, so all
 * instances share the last one added.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Security;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.hook;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.msr;
using jp.co.mivolix.upos.msr.decode;

namespace jp.co.mivolix.upos.msr.io
{
    public abstract class AbstractMSRHookDriver : AbstractKeyboardHookDriver, BaseMSRHookDriver
    {
        protected String m_strMSRData;
        protected MSRIOControlInfo m_objMSRIOControlInfo;
        /// <summary>
        /// Created by OpenDevice only when null, and cleared by CloseDevice.
        /// </summary>
        protected HookDataReadThread m_objMSRThread = null;
        /// <summary>
        /// Because the field is static, adding a listener on any driver replaces it for all of
        /// them, and RemoveCardDataListener clears it for all.
        /// </summary>
        protected static CardDataListener m_objEventListener; //Thread（AccessToEventList） 

        /// <summary>
        /// Set at the end of a successful OpenDevice and cleared at the start of CloseDevice.
        /// </summary>
        protected bool m_bOpenFlag = false;
        /// <summary>
        /// Gates event delivery in ReadData; data read while disabled is still kept in
        /// m_strMSRData, but no event is raised.
        /// </summary>
        protected bool m_bEnableFlag = false;

        /**
         * Information is notified from the MSR Service. 
         * @param objMSRIOControlInfo Information relating to the MSR board
         * @throws MSRIOException 
         */
        public virtual void SetMSRIOControlInfo(MSRIOControlInfo objMSRIOControlInfo)
        {
            // Info can only change while the driver is closed; this failure uses 6 as the first
            // MSRIOException argument.
            if(m_bOpenFlag) {
                throw new MSRIOException(6, 0,
                            "Hook Driver is already open");
            }
		
            m_objMSRIOControlInfo = objMSRIOControlInfo;
        }

        /**
         * Gets the data that was sent.
         */
        public override void ReadData()
        {
            m_strMSRData = GetMSRData();

            // Null data, no listener or a disabled driver each drop the read without an event.
            if(m_strMSRData != null && m_objEventListener != null && m_bEnableFlag) {
                CardDataEvent objEvent = CreateCardDataEvent();
                m_objEventListener(objEvent);
            }
        }
    
        /// <summary>
        /// Information is notified from the MSR Service. 
        /// </summary>
        /// <param name="objEventListener">Card data listener</param>
        /// <throws>MSRIOException</throws>
        public virtual void AddCardDataListener(CardDataListener objEventListener)
        {
            m_objEventListener = objEventListener;
        }
    
        /// <summary>
        /// Delete to card data listener 
        /// </summary>
        /// <throws>MSRIOException</throws>
        public virtual void RemoveCardDataListener()
        {
            m_objEventListener = null;
        }

        /// <summary>
        /// Open Hook Driver
        /// </summary>
        /// <throws>MSRIOException</throws>
        public virtual void OpenDevice()
        {
            // Info must be set first. Every OpenDevice failure passes 1 as the first
            // MSRIOException argument, and hook failures pass StartHook's return as the second.
            if(m_objMSRIOControlInfo == null) {
                throw new MSRIOException(1, 0,
                                "Information is not set");
            }
            if(m_bOpenFlag) {
                throw new MSRIOException(1, 0,
                            "Hook Driver is already open");
            }
            
            // StartHook returns 0 on success. -1 and -3 get their own messages, and every other
            // value, -40 included, is reported as a generic start failure.
            Int32 iRet = StartHook(0, m_objMSRIOControlInfo.CreateMSRSentinelStruct());
            switch(iRet) {
                case -1:
                    throw new MSRIOException(1, iRet, "Start Hook Failed");
                case -3:
                    throw new MSRIOException(1, iRet, "MSR already in use");
                case 0:
                    break;
                case -40:
                default:
                    throw new MSRIOException(1, iRet, "Start Hook Failed");
            }

            // A thread left from earlier is reused rather than replaced. A stop timeout of -1
            // leaves the thread's own default in place.
            if(m_objMSRThread == null) {
                m_objMSRThread = new HookDataReadThread();
                m_objMSRThread.SetNativeAccess(this);
                if(m_objMSRIOControlInfo.GetThreadStopTimeout() != -1) {
                    m_objMSRThread.SetStopTimeout(m_objMSRIOControlInfo.GetThreadStopTimeout());
                }
                m_objMSRThread.Start();
            }
            // Set last, so any failure above leaves the driver closed.
            m_bOpenFlag = true;
        }

        /// <summary>
        /// Close Hook Driver
        /// </summary>
        /// <throws>MSRIOException</throws>
        public virtual void CloseDevice()
        {
            if(m_objMSRIOControlInfo == null) {
                throw new MSRIOException(2, 0,
                            "Information is not set");
            }
            if(!m_bOpenFlag) {
                throw new MSRIOException(2, 0,
                            "Hook driver is not open");
            }
            // Cleared before stopping, so even if StopHook fails the driver counts as closed.
            m_bOpenFlag = false;
	
            // The base StopThread runs before StopHook, and the read thread is stopped and dropped
            // only after StopHook returns 0.
            StopThread(0);
            Int32 iRet = StopHook(0);
            switch(iRet) {
                case -13:
                    throw new MSRIOException(2, iRet, "Stop Hook Failed");
                case 0:
                    break;
                case -50:
                default:
                    throw new MSRIOException(2, iRet, "Stop Hook Failed");
            }

            if (m_objMSRThread != null) {
                m_objMSRThread.StopThread();
                m_objMSRThread = null;
            }
        }

        /// <summary>
        /// Start data reading by this device object, the enabled state is a state capable of receiving a dataEvent. 
        /// </summary>
        /// <throws>MSRIOException</throws>
        public virtual void EnableDevice()
        {
            // Enable and disable only flip the flag, and both require an open driver.
            if(!m_bOpenFlag) {
                throw new MSRIOException(3, 0,
                            "Hook driver is not open");
            }
            m_bEnableFlag = true;
        }

        /// <summary>
        /// Stop data reading by this device object, the disabled state is a state of not generating a dataEvent. 
        /// </summary>
        /// <throws>MSRIOException</throws>
        public virtual void DisableDevice()
        {
            if(!m_bOpenFlag) {
                throw new MSRIOException(4, 0,
                            "Hook driver is not open");
            }
            m_bEnableFlag = false;
        }

        /// <summary>
        /// CardDataEvent Create
        /// </summary>
        /// <returns>CardDataEvent</returns>
        protected virtual CardDataEvent CreateCardDataEvent()
        {
            // Splits the captured string into four tracks. Every slot starts as "" with status -1.
            // For each track, the first start and end sentinel in the remaining string are located
            // and the text between them is taken. Everything up to that end sentinel is then cut
            // off before the next track is searched. For example, with sentinels '%'/'?' then
            // ';'/'?', the string "%ABC?;123?" gives "ABC" (start 0, end 4) and leaves ";123?".
            // That gives "123" (start 0, end 4), and the empty remainder makes tracks 3 and 4
            // status 0 with "" data.
            Int32 i = 0;
            String wCardDataString = m_strMSRData;
            char[] wHeaderSentinelArray = m_objMSRIOControlInfo.GetHeaderSentinelArray() ;
            char[] wFooterSentinelArray = m_objMSRIOControlInfo.GetFooterSentinelArray() ;

            String[] wTrackData = new String[MSRDecoderConst.SENTINEL_COUNT];
            int[] wTrackStatus = new int[MSRDecoderConst.SENTINEL_COUNT];
            for(int j = 0; j < wTrackData.Length; j++) {   
                wTrackData[j] = "";
            }
            for(int j = 0; j < wTrackStatus.Length; j++) {
                wTrackStatus[j] = -1;
            }
            
            Int32 iTrackStartPosition = 0;
            Int32 iTrackEndPosition = 0;
            Int32 iLastFooterPos = wCardDataString.Length - 1;

            char cFooterSentinel = (char) 0;
            /* Create CardDataEvent */
            for(i = 0; i < MSRDecoderConst.SENTINEL_COUNT; i++) {
                // Tracks with no sentinels, and every track after the string is used up, get
                // status 0 and empty data.
                if((wHeaderSentinelArray[i] == 0 && wFooterSentinelArray[i] == 0) || wCardDataString.Length == 0) {
                    wTrackStatus[i] = 0;
                    continue;
                }
                
                // Start Sentinel position detection
                iTrackStartPosition = wCardDataString.IndexOf(wHeaderSentinelArray[i]);

                // Start detection of end sentinel
                if(m_objMSRIOControlInfo.GetCapJIS2() && i >= 2 && wFooterSentinelArray[i] == ' ') {
                    // For tracks 3 and 4 (i of 2 or more) on JIS-II capable readers, a space
                    // footer stands for the general footer instead.
                    cFooterSentinel = m_objMSRIOControlInfo.GetGeneralFooter();
                }
                else {
                    cFooterSentinel = wFooterSentinelArray[i];
                }
                iTrackEndPosition = wCardDataString.IndexOf(cFooterSentinel);

                // Condition 0 stores the text with status 0. Conditions 1 and 2 become the track
                // status and leave the data empty. Anything else, which is 3, gives status 0.
                switch(GetSentinelCondition(iTrackStartPosition, iTrackEndPosition)) {
                    case 0:
                        // Track Data I cut
                        try {
                            wTrackData[i] = wCardDataString.Substring(iTrackStartPosition + 1, (iTrackEndPosition) - (iTrackStartPosition + 1));
                            wTrackStatus[i] = 0;
                        }
                        catch (ArgumentOutOfRangeException) {
                        }
                        break;
                    case 1:
                        wTrackStatus[i] = 1;
                        break;
                    case 2:
                        wTrackStatus[i] = 2;
                        break;
                    default:
                        wTrackStatus[i] = 0;
                        break;
                }


                // To delete elements in one byte from the front end of the track data Changes
                if(iTrackEndPosition < iLastFooterPos) {
                    // When no end sentinel was found, the index is -1, so Substring(0) keeps the
                    // whole string for the next track. An end sentinel at the last character
                    // empties the string.
                    wCardDataString = wCardDataString.Substring(iTrackEndPosition + 1);
                } else {
                    wCardDataString = "";
                }
                iLastFooterPos = wCardDataString.Length - 1;
            }
            return new CardDataEvent(wTrackData, wTrackStatus, 0);
        }

        /// <summary>
        /// Track state returning
        /// </summary>
        /// <param name="iTrackStartPosition">Start position on the track</param>
        /// <param name="iTrackEndPosition">End position on the track</param>
        /// <returns>track status</returns>
        protected virtual int GetSentinelCondition(Int32 iTrackStartPosition, Int32 iTrackEndPosition)
        {
            // Both found with the end after the start gives 0. An end at or before the start, or
            // an end with no start, gives 1. A start with no end gives 2, and neither found gives
            // 3. For example, start 5 and end 2 give 1.
            Int32 iRet = 0;
            if(iTrackStartPosition != -1 && iTrackEndPosition != -1) {
                if(iTrackEndPosition <= iTrackStartPosition) {
                    iRet = 1;
                }
            } else if(iTrackStartPosition == -1 && iTrackEndPosition != -1) {
                iRet = 1;
            } else if(iTrackStartPosition != -1 && iTrackEndPosition == -1) {
                iRet = 2;
            } else {
                iRet = 3;
            }
            return iRet;
        }
    }
}
