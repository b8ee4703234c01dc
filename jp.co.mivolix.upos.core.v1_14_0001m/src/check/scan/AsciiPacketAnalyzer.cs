namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	/// <summary>
	/// Decodes packets whose payload is sent as pairs of hex text characters, each pair giving one
	/// byte. The status byte sits at index 2 and the payload starts at index 3.
	/// </summary>
	public class AsciiPacketAnalyzer:CommonPacketAnalyzer
	{
		
		protected byte[] m_abyBinary;
		
		public AsciiPacketAnalyzer():base()
		{
			m_abyBinary = new byte[128];
		}
		
		//
		// File information check
		//
		protected override int CheckFileInfoBlock(byte[] abyData)
		{
			// The file information fields start at index 3 here, against index 5 in the binary
			// form.
			int iRet = 0;
			
			// Since the packet format is the same as that at Aggressive scan, the same analysis 
			//処理 is executed. 
			iRet = AnalyzeFileInformationData(abyData, 3);
			
			// The read state is checked only when the file block says to continue, so an error or
			// storage result is returned unchanged.
			if (iRet == ScanConst.CHECK_ANALYZE_NEXT)
			{
				iRet = CheckReadState(abyData[2]);
			}
			
			return iRet;
		}
		
		//
		// Size information check
		//
		protected override int CheckSizeInfoBlock(byte[] abyData)
		{
			
			// Since the packet format is the same as that at Aggressive scan, the same analysis 
			//処理 is executed. 
			AnalyzeSizeInformationData(abyData, 3);
			
			// Bit 0 of the status byte decides whether more blocks follow.
			return CheckReadState(abyData[2]);
		}
		
		//
		// Image data
		//
		protected override int CheckImageDataBlock(byte[] abyData)
		{
			
			// Decode packet.
			int iLength = abyData.Length;
			
			// The decode buffer only grows and is reused across packets. Half its length would be
			// enough, since two characters give one byte.
			if (m_abyBinary.Length < abyData.Length)
			{
				m_abyBinary = new byte[iLength];
			}
			
			{
				byte[] temp = new byte[2];
				byte byTemp = 0;
				int iCount = 0;
				int iBinaryCount = 0;
				
				// Each step takes two characters, and a trailing odd character is ignored. For a
				// 9-byte packet, i takes the values 3, 5 and 7, giving three bytes.
				for (int i = 3; i < (iLength - 1); i += 2)
				{
					iCount = 0;
					while (iCount < 2)
					{
						temp[iCount] = abyData[i + iCount];
						
						// Characters 0x30 to 0x39 give their low nibble. Any other character gives
						// its low nibble plus 9, so 'F' (0x46) gives 6 + 9 = 15.
						if ((temp[iCount] & 0xF0) == (0x30))
						{
							temp[iCount] = (byte) (temp[iCount] & 0x0F);
						}
						else
						{
							temp[iCount] = (byte) ((temp[iCount] & 0x0F) + (0x09));
						}
						iCount++;
					}
					
					// For example, "3F" gives (3 << 4) | 15 = 0x3F.
					byTemp = (byte) (((temp[0] << 4) & (0xF0)) | (temp[1] & (0x0F)));
					m_abyBinary[iBinaryCount] = byTemp;
					iBinaryCount++;
				}
				
				// Store decoded data.
				m_objByteStream.Write(m_abyBinary, 0, iBinaryCount);
			}
			
			return CheckReadState(abyData[2]);
		}
		
		//
		// Confirm the packet
		//
		protected override bool CheckPacket(byte[] abyData)
		{
			// No data.
			if (abyData == null)
			{
				return false;
			}
			
			// There is no specified header and length. 
			if (abyData.Length < 2)
			{
				return false;
			}
			
			// Header is different.
			if (abyData[0] != 0x37 || abyData[1] != 0x74)
			{
				// Only the two header bytes are checked. No length field is checked in this form.
				return false;
			}
			
			return true;
		}
		
		//
		// Acquire identification situation
		//
		protected override int GetIdentificationStatus(byte[] abyData)
		{
			// This assumes at least 3 bytes, but CheckPacket only guarantees 2.
			return abyData[2] & 0xff;
		}
		
		//
		// Acquire block code
		//
		protected override int GetBlockCode(byte[] abyData)
		{
			return abyData[3] & 0xff;
		}
	}
}
