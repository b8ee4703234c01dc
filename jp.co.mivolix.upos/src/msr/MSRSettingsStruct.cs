/*
 * Holds per-track sentinels for up to four tracks, plus a general footer, character interval and
 * thread stop timeouts, a shift flag and a keyboard type. Sentinels are set one track at a time
 * and read back by track number through GetStartSentinel and GetEndSentinel. The other values have
 * plain get and set pairs. Nothing is validated, so each setter stores exactly what it is given.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.msr
{
    public class MSRSettingsStruct
    {
        /// <summary>
        /// Sentinels never set stay '\0', the default for char, and are returned as such.
        /// </summary>
        private Char m_cStartSentinel1;
        private Char m_cStartSentinel2;
        private Char m_cStartSentinel3;
        private Char m_cStartSentinel4;
        private Char m_cEndSentinel1;
        private Char m_cEndSentinel2;
        private Char m_cEndSentinel3;
        private Char m_cEndSentinel4;
        /// <summary>
        /// The general footer has no per-track variant and is '\0' until set.
        /// </summary>
        private Char m_cGeneralFooter;
        /// <summary>
        /// Defaults are 100 for the character interval timeout and 5000 for the thread stop
        /// timeout, the same values MS123Service returns.
        /// </summary>
        private Int16 m_sCharIntervalTimeout = 100;
        private Int64 m_lThreadStopTimeout = 5000;
        /// <summary>
        /// Stays true until SetUseShift changes it.
        /// </summary>
        private bool m_bUseShift = true;
        private Int32 m_iKeyboardType = 101; // Default

        public MSRSettingsStruct()
        {
        }

        public virtual void SetStartSentinel1(Char cStartSentinel1)
        {
            m_cStartSentinel1 = cStartSentinel1;
        }

        public virtual void SetStartSentinel2(Char cStartSentinel2)
        {
            m_cStartSentinel2 = cStartSentinel2;
        }

        public virtual void SetStartSentinel3(Char cStartSentinel3)
        {
            m_cStartSentinel3 = cStartSentinel3;
        }

        public virtual void SetStartSentinel4(Char cStartSentinel4)
        {
            m_cStartSentinel4 = cStartSentinel4;
        }

        public virtual void SetEndSentinel1(Char cEndSentinel1)
        {
            m_cEndSentinel1 = cEndSentinel1;
        }

        public virtual void SetEndSentinel2(Char cEndSentinel2)
        {
            m_cEndSentinel2 = cEndSentinel2;
        }

        public virtual void SetEndSentinel3(Char cEndSentinel3)
        {
            m_cEndSentinel3 = cEndSentinel3;
        }

        public virtual void SetEndSentinel4(Char cEndSentinel4)
        {
            m_cEndSentinel4 = cEndSentinel4;
        }

        public virtual Char GetGeneralFooter()
        {
            return m_cGeneralFooter;
        }

        public virtual void SetGeneralFooter(Char cGeneralFooter)
        {
            m_cGeneralFooter = cGeneralFooter;
        }

        public virtual Int16 GetCharIntervalTimeout()
        {
            return m_sCharIntervalTimeout;
        }

        public virtual void SetCharIntervalTimeout(Int16 sCharIntervalTimeout)
        {
            m_sCharIntervalTimeout = sCharIntervalTimeout;
        }
        
        public virtual Int64 GetThreadStopTimeout()
        {
            return m_lThreadStopTimeout;
        }

        public virtual void SetThreadStopTimeout(Int64 lThreadStopTimeout)
        {
            m_lThreadStopTimeout = lThreadStopTimeout;
        }

        public virtual Boolean GetUseShift()
        {
            return m_bUseShift;
        }

        public virtual void SetUseShift(bool bUseShift)
        {
            m_bUseShift = bUseShift;
        }

        public virtual Int32 GetKeyboardType()
        {
            return m_iKeyboardType;
        }

        public virtual void SetKeyboardType(int iKeyboardType)
        {
            m_iKeyboardType = iKeyboardType;
        }

        /// <summary>
        /// Maps track numbers 1 to 4 to their sentinel. Any other number, 0 included, returns
        /// (char)0, which is the same value an unset sentinel has, so the two cases look alike to a
        /// caller.
        /// </summary>
        public virtual Char GetStartSentinel(Int32 iTrack)
        {
	        Char cRetVal = (char) 0;
	        switch(iTrack) {
	        case 1:
		        cRetVal = m_cStartSentinel1;
		        break;
	        case 2:
		        cRetVal = m_cStartSentinel2;
		        break;
	        case 3:
		        cRetVal = m_cStartSentinel3;
		        break;
	        case 4:
		        cRetVal = m_cStartSentinel4;
		        break;
	        }
            return cRetVal;
        }

        /// <summary>
        /// Uses the same track mapping as GetStartSentinel: 1 to 4 select a field, and anything
        /// else gives (char)0.
        /// </summary>
        public virtual Char GetEndSentinel(Int32 iTrack)
        {
            Char cRetVal = (char) 0;
	        switch(iTrack) {
	            case 1:
		            cRetVal = m_cEndSentinel1;
		            break;
	            case 2:
		            cRetVal = m_cEndSentinel2;
		            break;
	            case 3:
		            cRetVal = m_cEndSentinel3;
		            break;
	            case 4:
		            cRetVal = m_cEndSentinel4;
		            break;
	        }
            return cRetVal;
        }

    }

}
