/*
 * Event data for a failed firmware operation, carrying an error code and an extended error code.
 * Both are stored unchanged and returned by virtual getters.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    [Serializable]
    public class FirmProcessErrorEvent : EventArgs
    {
        protected internal int m_iErrorCode;
        protected internal int m_iErrorCodeExtended;

        public FirmProcessErrorEvent(int iErrorCode, int iErrorCodextended, object objSource)
        {
            m_iErrorCode = iErrorCode;
            m_iErrorCodeExtended = iErrorCodextended;
        }

        public virtual int GetErrorCode()
        {
            return m_iErrorCode;
        }

        public virtual int GetErrorCodeExtended()
        {
            return m_iErrorCodeExtended;
        }
    }
}
