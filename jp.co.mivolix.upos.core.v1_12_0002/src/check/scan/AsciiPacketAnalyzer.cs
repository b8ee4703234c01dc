namespace jp.co.mivolix.upos.core.v1_12_0002.check.scan
{
	/// <summary>
	/// Helper class using by the ScannerEasierPacketAnalyzer class.
	/// <p>
	/// The packet about ABS code will be analyzed.
	/// </p>
	///	<p>
	/// It maintains some data that the most recent packet produced from It will be 
	/// analyzed from Comm class.
	/// </p>
	/// </summary>
	public class AsciiPacketAnalyzer : CommonPacketAnalyzer
	{
		/// <summary>
		/// Binary data.
		/// </summary>
		protected byte[] m_abyBinary;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public AsciiPacketAnalyzer()
		{
			// Initial conversion buffer; it grows to the packet length when a larger packet
			// arrives and never shrinks.
			m_abyBinary = new byte[128];
		}
		
		/// <summary>
		/// Confirms the file information block.
		/// </summary>
		/// <param name="abyData">Packet data.</param>
		/// <returns>
		/// Packet error code. (0: No error, Not 0: Packet error code)
		/// </returns>
		protected override int CheckFileInfoBlock(byte[] abyData)
		{
			int iResult = 0;

			// Confirms the file information data.
			iResult = AnalyzeFileInformationData(abyData, 3);
			
			// The read state is checked only when the file information result is 1; any other
			// result is returned as it is.
			if (iResult == 1)
			{
				// Confirms the read status.
				iResult = CheckReadState(abyData[2]);
			}
			return iResult;
		}
		
		/// <summary>
		/// Confirms the size information block.
		/// </summary>
		/// <param name="abyData">Packet data.</param>
		/// <returns>
		/// Packet error code. (0: No error, Not 0: Packet error code)
		/// </returns>
		protected override int CheckSizeInfoBlock(byte[] abyData)
		{
			int iResult = 0;

			// Confirms the file information block.
			AnalyzeSizeInformationData(abyData, 3);
			
			// confirms the read status.
			iResult = CheckReadState(abyData[2]);
			return iResult;
		}
		
		/// <summary>
		/// Confirms the image data block.
		/// </summary>
		/// <param name="abyData">Packet data include the image data.</param>
		/// <returns>
		/// Packet error code. (0: No error, Not 0: Packet error code)
		/// </returns>
		protected override int CheckImageDataBlock(byte[] abyData)
		{
			int iResult = 0;

			// Image packet length.
			int iPacketLen = abyData.Length;

			// Confirms the size of the stream.
			if (m_abyBinary.Length < abyData.Length)
			{
				// The packet length is more than the decoded length, since two text characters
				// make one byte.
				m_abyBinary = new byte[iPacketLen];
			}

			// Coverts the ASCII to hexadecimal number.
			// 00 = 00000000, 01 = 00000001, 02 = 00000010,・・・, 0F = 00001111
			// 10 = 00010000, 11 = 00010001, 12 = 00010010,・・・, 1f = 00011111	
			byte[] abyTemp = new byte[2];
			byte byData = 0x00;
			
			int j = 0;
			int ii = 0;
			// Hex text starts at offset 3; the last byte is never read as data, so a trailing odd
			// character is dropped.
			for (int iPacketPoint = 3; iPacketPoint < iPacketLen - 1; iPacketPoint += 2)
			{
				for (j = 0; j < 2; j++)
				{
					abyTemp[j] = abyData[iPacketPoint + j];
					// '0'-'9' (0x30-0x39) map to 0-9; any other byte takes its low nibble plus 9,
					// so 'A'/'a' gives 10 and 'F'/'f' gives 15, e.g. "3F" becomes 0x3F.
					if ((abyTemp[j] & 0xF0) == 0x30)
					{
						abyTemp[j] = (byte) (abyTemp[j] & 0x0F);
					}
					else
					{
						abyTemp[j] = (byte) ((abyTemp[j] & 0x0F) + 9);
					}
				}
				
				byData = (byte) (((abyTemp[0] << 4) & 0xF0) | (abyTemp[1] & 0xF));
				m_abyBinary[ii] = byData;
				ii++;
			}

			// Only the ii decoded bytes go out; leftover bytes from older packets in the buffer
			// are not written.
			m_objByteStream.Write(m_abyBinary, 0, ii);

			// Confirms the read status.
			iResult = CheckReadState(abyData[2]);
			
			return iResult;
		}
		
		/// <summary>
		/// Confirms the packet header.
		/// </summary>
		/// <returns>
		/// True: The header is correct, False: The header is not correct.
		/// </returns>
		protected override bool CheckPacket(byte[] abyData)
		{
			if (abyData == null)
			{
				return false;
			}

			int iLen = abyData.Length;
			if (iLen < 4)
			{
				return false;
			}
			
			// Both header bytes must match exactly; the length check above keeps later reads of
			// index 2 and 3 in range.
			if (abyData[0] != 0x37 || abyData[1] != 0x74)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Various status of the image acquisition is acquired.
		/// </summary>
		/// <param name="abyData">Packet data.</param>
		/// <returns>
		/// Identification status.
		/// </returns>
		protected override int GetIdentificationStatus(byte[] abyData)
		{
			// The status lies at offset 2 and the block code at offset 3; masking with 0xFF keeps
			// the value from 0 to 255.
			return (abyData[2] & 0xFF);
		}
		
		/// <summary>
		/// Block code is obtained.
		/// </summary>
		/// <param name="abyData">Packet data.</param>
		/// <returns>Block code.</returns>
		protected override int GetBlockCode(byte[] abyData)
		{
			return (abyData[3] & 0xFF);
		}
	}
}
