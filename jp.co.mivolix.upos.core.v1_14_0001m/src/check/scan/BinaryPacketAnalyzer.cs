namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	/// <summary>
	/// Decodes raw binary packets. The layout is a 2-byte header, a status byte at index 2, a
	/// little-endian payload length at indexes 3 and 4, and the payload from index 5.
	/// </summary>
	public class BinaryPacketAnalyzer:CommonPacketAnalyzer
	{
		
		public BinaryPacketAnalyzer():base()
		{
		}
		
		//
		// File information check
		//
		protected override int CheckFileInfoBlock(byte[] abyData)
		{
			int iRet = 0;
			
			iRet = AnalyzeFileInformationData(abyData, 5);
			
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
			
			AnalyzeSizeInformationData(abyData, 5);
			
			return CheckReadState(abyData[2]);
		}
		
		//
		// Image data 
		//
		protected override int CheckImageDataBlock(byte[] abyData)
		{
			int iOffset = 5;
			int iLength = abyData.Length - iOffset;
			// The payload is copied as it arrives, with no decoding.
			m_objByteStream.Write(abyData, iOffset, iLength);
			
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
			if (abyData.Length < 5)
			{
				// Five bytes are the header, the status and the length field.
				return false;
			}
			
			// Header is different.
			if (abyData[0] != 0x53 || abyData[1] != 0x20)
			{
				return false;
			}
			
			//Confirm the length of the packet.
			if ((((abyData[3] & 0xff) | ((abyData[4] & 0xff) << 8)) + 5) != abyData.Length)
			{
				// The length field counts only the payload. For example, 0x10 0x00 gives 16 + 5 =
				// 21 bytes in total.
				return false;
			}
			
			return true;
		}
		
		//
		// Acquire identification situation
		//
		protected override int GetIdentificationStatus(byte[] abyData)
		{
			return abyData[2] & 0xff;
		}
		
		//
		// Acquire block code
		//
		protected override int GetBlockCode(byte[] abyData)
		{
			// The block code is the first payload byte. A packet with no payload passes
			// CheckPacket but has no byte at index 5.
			return abyData[5] & 0xff;
		}
	}
}
