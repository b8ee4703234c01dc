/*
 * Event payload holding one key position, set by the constructor and read back through its getter.
 */
namespace jp.co.mivolix.upos.keylock.io {

	public class KeylockDataEvent
	{
		private int m_iCurrentKeyPosition = -1;
		
		public virtual int GetCurrentKeyPosition()
		{
			return m_iCurrentKeyPosition;
		}


		public KeylockDataEvent(int iCurrentKeyPosition)
		{
			m_iCurrentKeyPosition = iCurrentKeyPosition;
		}
	}
}
