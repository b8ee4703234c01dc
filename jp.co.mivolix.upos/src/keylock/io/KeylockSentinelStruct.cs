namespace jp.co.mivolix.upos.keylock.io
{

	public class KeylockSentinelStruct
	{

		/// <summary>
		/// A size of a sentinel.
		/// </summary>
		private int m_iSentinelLength;
		/// <summary>
		/// A sentinel.
		/// </summary>
		private byte[] m_abySentinel = new byte[1];

		/// <summary>
		/// This method acquires a size of a sentinel.
		/// </summary>
		/// <returns>a size of a sentinel</returns>
		public virtual int GetSentinelLength()
		{
			return m_iSentinelLength;
		}

		/// <summary>
		/// This method sets a size of a sentinel.
		/// </summary>
		/// <param name="iSentinelLength">a size of a sentinel</param>
		public virtual void SetSentinelLength(int iSentinelLength)
		{
			m_iSentinelLength = iSentinelLength;
		}

		/// <summary>
		/// This method acquires a sentinel.
		/// </summary>
		/// <returns>a sentinel</returns>
		public virtual byte[] GetSentinel()
		{
			return m_abySentinel;
		}

		/// <summary>
		/// This method sets a sentinel.
		/// </summary>
		/// <param name="abySentinel">a sentinel</param>
		public virtual void SetSentinel(byte[] abySentinel)
		{
			m_abySentinel = abySentinel;
		}

	}

}
