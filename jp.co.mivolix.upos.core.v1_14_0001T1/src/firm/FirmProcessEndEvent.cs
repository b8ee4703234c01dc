/*
 * Event data carrying the result code of a finished firmware operation; only the result is stored
 * and read back through GetResult.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    [Serializable]
    public class FirmProcessEndEvent : EventArgs
    {
        protected internal int m_iResult;

        public FirmProcessEndEvent(int iResult, object objSource)
        {
            m_iResult = iResult;
        }

        public int GetResult()
        {
            return m_iResult;
        }
    }
}
