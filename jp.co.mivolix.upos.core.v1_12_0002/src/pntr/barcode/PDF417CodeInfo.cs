// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/barcode/PDF417CodeInfo.cs).
using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary>
	/// Codeword count of a PDF417 symbol, so PDF417Creator can work out its number of rows.
	/// The data is counted in text compaction when it is all printable ASCII (two characters per
	/// codeword) and in byte compaction otherwise (six bytes in five codewords), plus the mode
	/// latch, the symbol length descriptor and the error correction codewords of the level the
	/// printer chooses for that amount of data.
	/// </summary>
	public class PDF417CodeInfo
	{
		/// <summary>Total codewords the symbol needs for the data.</summary>
		/// <param name="abyData">data to encode</param>
		/// <param name="iColumns">number of data columns</param>
		public virtual int GetCodeWordCount(byte[] abyData, int iColumns)
		{
			int iDataCodeWords = 1 + GetCompactedCount(abyData);
			return iDataCodeWords + GetErrorCorrectionCount(iDataCodeWords);
		}

		/// <summary>Codewords of the data itself, with its mode latch.</summary>
		protected virtual int GetCompactedCount(byte[] abyData)
		{
			bool bText = true;
			foreach (byte by in abyData)
			{
				if (by < 0x20 || by > 0x7E)
				{
					bText = false;
					break;
				}
			}
			if (bText)
			{
				// text compaction is the initial mode: no latch
				return (abyData.Length + 1) / 2;
			}
			// byte compaction latch 901/924
			return 1 + (abyData.Length / 6) * 5 + (abyData.Length % 6);
		}

		/// <summary>Error correction codewords of the recommended level for that many data codewords.</summary>
		protected virtual int GetErrorCorrectionCount(int iDataCodeWords)
		{
			int iLevel;
			if (iDataCodeWords <= 40)
			{
				iLevel = 2;
			}
			else if (iDataCodeWords <= 160)
			{
				iLevel = 3;
			}
			else if (iDataCodeWords <= 320)
			{
				iLevel = 4;
			}
			else
			{
				iLevel = 5;
			}
			return 1 << (iLevel + 1);
		}
	}
}
