/*
 * Event data carrying one progress value, stored as given and returned by GetProgress.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    [Serializable]
    public class FirmProgressEvent : EventArgs
    {
        protected internal int m_iProgress;

        public FirmProgressEvent(int iProgress, object objSource)
        {
            m_iProgress = iProgress;
        }

        public virtual int GetProgress()
        {
            return m_iProgress;
        }
    }
}
