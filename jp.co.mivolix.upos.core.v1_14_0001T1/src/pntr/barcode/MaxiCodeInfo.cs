using System;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Checks that MaxiCode data fits the symbol of its mode. Every character takes one symbol
	/// character, characters outside code set A take one more for the shift; modes 2 and 3 hold
	/// the structured carrier message (primary) plus 84 symbol characters, mode 4 and 6 hold 93,
	/// mode 5 (enhanced error correction) 77.
	/// </summary>
	public class MaxiCodeInfo
	{
		protected byte[] m_abyData;
		protected byte m_byMode;

		/// <param name="abyData">whole data, message header included</param>
		/// <param name="byMode">mode as the ASCII digit '2' to '6'</param>
		public MaxiCodeInfo(byte[] abyData, byte byMode)
		{
			m_abyData = abyData;
			m_byMode = byMode;
		}

		/// <summary>Throws IllegalParameterException when the data does not fit.</summary>
		public virtual void CheckData()
		{
			int iCapacity;
			switch (m_byMode)
			{
				case 0x32:
				case 0x33:
					iCapacity = 84 + 15;
					break;
				case 0x35:
					iCapacity = 77;
					break;
				default:
					iCapacity = 93;
					break;
			}
			int iCount = 0;
			foreach (byte by in m_abyData)
			{
				iCount += IsCodeSetA(by) ? 1 : 2;
			}
			if (iCount > iCapacity)
			{
				throw new IllegalParameterException(106, "data");
			}
		}

		/// <summary>Code set A: upper case letters, digits, space and the usual punctuation and separators.</summary>
		protected virtual bool IsCodeSetA(byte by)
		{
			return (by >= 0x41 && by <= 0x5A) || (by >= 0x20 && by <= 0x3A) || by == 0x0D || (by >= 0x1C && by <= 0x1E);
		}
	}
}
