using System;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	/// <summary>
	/// Call back event
	/// </summary>
	public class CommDataEvent : EventArgs
	{
		/// <summary>
		/// Data pointer.
		/// </summary>
		private byte[] m_abyData = null;

		/// <summary>
		/// Data length.
		/// </summary>
		private int m_iLength = 0;

		/// <summary>
		/// Constructor
		/// </summary>
		public CommDataEvent(byte[] abyData, int iLength, object objSource)
		{
			// Create the new redundant buffer.
			m_iLength = iLength;
			// A private copy, so the caller can reuse its buffer. abyData must hold at least
			// iLength bytes. objSource is not stored.
			m_abyData = new byte[iLength];

			// Copy data to a buffer.
			System.Array.Copy(abyData, 0, m_abyData, 0, iLength);
		}

		/// <summary>
		/// Get the data.
		/// </summary>
		/// <returns>Data pointer(byte).</returns>
		public virtual byte[] GetData()
		{
			// This returns the internal array itself, so changes a handler makes are seen by later
			// handlers.
			return m_abyData;
		}

		/// <summary>
		/// Get the data length.
		/// </summary>
		/// <returns>Data length.</returns>
		public virtual int GetLength()
		{
			return m_iLength;
		}
	}
}
