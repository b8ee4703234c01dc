using System;
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	
	/// <summary>
	/// Sorts incoming scanner packets into file, size and image blocks and builds up one
	/// ScanImageDataStruct per scan. The public entry points lock on this instance.
	/// </summary>
	public abstract class CommonPacketAnalyzer
	{
		// Result value
		protected int m_iResult;
		// Image data
		protected ScanImageDataStruct m_objImageData;
		// Byte stream
		protected System.IO.MemoryStream m_objByteStream;
		// Storage
		protected bool m_bStorage;
		//------------------------------------------------------
		// Abstract method
		//------------------------------------------------------
		//
		// File information check
		//
		protected abstract int CheckFileInfoBlock(byte[] abyData);
		
		//
		// Size information check
		//
		protected abstract int CheckSizeInfoBlock(byte[] abyData);
		
		//
		// Image data check
		//
		protected abstract int CheckImageDataBlock(byte[] abyData);
		
		//
		// Confirm the packet
		//
		protected abstract bool CheckPacket(byte[] abyData);

		//
		// Acquire identification situation
		//
		protected abstract int GetIdentificationStatus(byte[] abyData);
		
		//
		// Acquire block code
		//
		protected abstract int GetBlockCode(byte[] abyData);
		
		//------------------------------------------------------
		// Constructor and destructor
		//------------------------------------------------------
		//
		// Constructor
		//
		public CommonPacketAnalyzer()
		{
			// The initial capacity is a starting size only, and the stream grows as needed.
			m_objByteStream = new System.IO.MemoryStream(65536);

		}
		
		//------------------------------------------------------
		// Public method
		//------------------------------------------------------
		//
		// Acquire result value
		//
		public virtual int GetResult()
		{
			lock (this)
			{
				return m_iResult;
			}
		}
		
		//
		// Acquire image data
		//
		public virtual ScanImageDataStruct GetImageData()
		{
			lock (this)
			{
				return m_objImageData;
			}
		}

		//
		// Delete object
		//
		public virtual void  DeleteInstance()
		{
			try
			{
				m_objByteStream.Close();
			}
			catch (System.IO.IOException)
			{
			}
			// After this call the analyzer cannot be used, because Reset and AnalyzePacketData use
			// the stream.
			m_objByteStream = null;

			m_objImageData = null;
		}
		
		//
		// Initialize the analyzer
		//
		public virtual void  InitializeAnalyzer(ScanSettingStruct objSetting)
		{
			// InitializeAnalyzer must run before each scan. Packets arriving before it find
			// m_objImageData null.
			lock (this)
			{
				// Reset parameter
				Reset();

				// Initialize the image data
				m_objImageData = new ScanImageDataStruct();
				m_objImageData.SetColor(objSetting.GetColor());
				m_objImageData.SetFormat(objSetting.GetFormat());
				m_objImageData.SetComment(objSetting.GetComment());
				m_objImageData.SetType(objSetting.GetType());
				m_objImageData.SetXResolution(objSetting.GetXResolution());
				m_objImageData.SetYResolution(objSetting.GetYResolution());
				
				// The storage flag makes a successful file block end the scan with
				// CHECK_ANALYZE_STORAGE_SUCCESS.
				m_bStorage = objSetting.GetStorage();
			}
		}
		
		//
		// Analyze receipt data
		//
		public virtual int AnalyzePacketData(byte[] abyData)
		{
			lock (this)
			{
				int iDataType = 0;
				int iRet = 0;
				
				// SDataConfirm type
				iDataType = CheckDataType(abyData);
				
				// Unknown packets leave iRet at 0, which is CHECK_ANALYZE_INVALID.
				switch (iDataType)
				{
					case ScanConst.CHECK_PACKET_TYPE_DATA: 
						iRet = CheckImageDataBlock(abyData);
						// When the last block of image data arrives, the collected data 
						//are stored in the image data. 
						if (iRet == ScanConst.CHECK_ANALYZE_END)
						{
							// Approve the data
							byte[] abyRetData = m_objByteStream.ToArray();
							// The image data is taken only on the last data block. The stream is
							// cleared only by Reset.
							m_objImageData.SetData(abyRetData);
						}
						break;
					
					case ScanConst.CHECK_PACKET_TYPE_FILE: 
						iRet = CheckFileInfoBlock(abyData);
						break;
					
					case ScanConst.CHECK_PACKET_TYPE_SIZE: 
						iRet = CheckSizeInfoBlock(abyData);
						break;
				}
				
				return iRet;
			}
		}
		
		//
		// Reset 
		//
		public virtual void  Reset()
		{
			lock (this)
			{
				// The length is set to zero but the buffer capacity is kept, so the next scan
				// reuses it.
				m_objByteStream.Seek(0, System.IO.SeekOrigin.Begin);
				m_objByteStream.SetLength(0);
				m_iResult = 0;
				
				m_objImageData = null;
			}
		}
		
		//------------------------------------------------------
		// Protected method
		//------------------------------------------------------
		// Packet confirm type
		//
		protected virtual int CheckDataType(byte[] abyData)
		{
			if (!CheckPacket(abyData))
			{
				return ScanConst.CHECK_PACKET_TYPE_UNKNOWN;
			}
			
			// For identification the situation.
			int iId = GetIdentificationStatus(abyData);
			//By Identification settlement condition response
			if ((iId & 0x40) == 0)
			{
				// Bit 0x40 of the status byte must be set, or the packet is not treated as a
				// response.
				return ScanConst.CHECK_PACKET_TYPE_UNKNOWN;
			}
			
			// For the data type.
			int iType = ScanConst.CHECK_PACKET_TYPE_UNKNOWN;
			// Since I am standard, if it is only a response pair, image data recognize it as it is..
			if ((iId & 0x02) == 0)
			{
				// When bit 0x02 is clear, the packet is image data and no block code is read.
				iType = ScanConst.CHECK_PACKET_TYPE_DATA;
			}
			else
			{
				// I have
				int iCode = GetBlockCode(abyData);
				// A block code other than 0x46 or 0x53 leaves the type as unknown.
				if (iCode == 0x46)
				{
					// File information
					iType = ScanConst.CHECK_PACKET_TYPE_FILE;
				}
				else if (iCode == 0x53)
				{
					// Size information
					iType = ScanConst.CHECK_PACKET_TYPE_SIZE;
				}
				
			}
			return iType;
		}
		
		//
		// Find byte
		//
		protected virtual int FindByte(byte byFindByte, byte[] abySource, int iOffset)
		{
			int iTotalLength = abySource.Length;
			// The return value is the distance from iOffset to the first match, not its index, or
			// -1 if there is no match.
			int iRetLength = - 1;
			
			for (int i = iOffset; i < iTotalLength; i++)
			{
				if (abySource[i] == byFindByte)
				{
					// Calculate the length.
					iRetLength = (i - iOffset);
					break;
				}
			}
			
			return iRetLength;
		}
		
		//
		// Change byte-integer
		//
		protected virtual int ConvertBytesToInteger(byte[] abyData, int iOffset, int iLength)
		{
			int iRet = 0;
			int iEnd = iOffset + iLength;
			
			// I convert it in the numeric value.
			for (int i = iOffset; i < iEnd; i++)
			{
				// The bytes are read as decimal digits using their low nibble, so "123" becomes
				// 123. This can overflow past nine digits.
				iRet *= 10;
				iRet += (abyData[i] & 0x0f);
			}
			
			return iRet;
		}
		
		// Struct status confirmation
		//
		protected virtual int CheckReadState(byte byState)
		{
			int iRet = ScanConst.CHECK_ANALYZE_NEXT;
			// Judge the last block.
			if ((byState & 0x01) == 0)
			{
				iRet = ScanConst.CHECK_ANALYZE_END;
			}
			
			return iRet;
		}
		
		//
		// File information analysis
		//
		protected virtual int AnalyzeFileInformationData(byte[] abyData, int iOffset)
		{
			byte byLastMask = 0x1f;
			// The byte at iOffset is skipped, and the length field starts after it.
			int iStart = iOffset + 1;
			int iTempLength = 0;
			
			// Find the end of block length.
			iTempLength = FindByte(byLastMask, abyData, iStart);
			if (iTempLength != - 1)
			{
				ConvertBytesToInteger(abyData, iStart, iTempLength);
			}
			
			// If no 0x1F is found, iTempLength is -1 and iStart does not move.
			iStart += iTempLength + 1;
			
			// Change the result to the integer.
			byte byType = abyData[iStart];
			int iReadInfo = abyData[iStart + 1];
			
			// Judge the type
			int iRet = ScanConst.CHECK_ANALYZE_NEXT;
			// Bit 0x20 of the type byte marks an error. The error takes priority over storage
			// mode.
			if ((byType & 0x20) != 0)
			{
				// Error
				iRet = ScanConst.CHECK_ANALYZE_ERROR;
			}
			else if (m_bStorage)
			{
				// When memory storage analyzes calculates file information analysis and ends regardless.
				iRet = ScanConst.CHECK_ANALYZE_STORAGE_SUCCESS;
			}
			
			// Change result integer
			m_iResult = AnalyzeResult(iReadInfo);
			
			return iRet;
		}
		
		//
		// Result analysis
		//
		protected virtual int AnalyzeResult(int iReadInfo)
		{
			int iRet = 0;
			
			// An unlisted code leaves 0, the same value as CHECK_PROCESS_END.
			switch (iReadInfo)
			{
				
				case 0x40: 
					//Normal ending
					iRet = ScanConst.CHECK_PROCESS_END;
					break;
				
				case 0x41: 
					// Cancellation end by the paper disappearance
					iRet = ScanConst.CHECK_ERROR_NODATA;
					break;
				
				case 0x42: 
					// Cancellation end by the cancellation
					iRet = ScanConst.CHECK_ERROR_CANCEL;
					break;
				
				case 0x43: 
					// Insertion jam
					iRet = ScanConst.CHECK_ERROR_INSERTION;
					break;
				
				case 0x44: 
					// Cover open
					iRet = ScanConst.CHECK_ERROR_COVEROPEN;
					break;
				
				case 0x45: 
					// Org posision error
					iRet = ScanConst.CHECK_ERROR_PTRERROR;
					break;
				
				case 0x46: 
					// Bad size
					iRet = ScanConst.CHECK_ERROR_BADSIZE;
					break;
				
				case 0x47: 
					// Compress error
					iRet = ScanConst.CHECK_ERROR_COMPRESS;
					break;
				
				case 0x48: 
					// Feed error
					iRet = ScanConst.CHECK_ERROR_FEED;
					break;
				
				case 0x60: 
					// Memory space error
					iRet = ScanConst.CHECK_ERROR_MEMORY_SPACE;
					break;
				
				case 0x61: 
					// Memory write error
					iRet = ScanConst.CHECK_ERROR_MEMORY_WRITE;
					break;
				
				case 0x62: 
					// Memory delete error
					iRet = ScanConst.CHECK_ERROR_MEMORY_DELETE;
					break;
				
				case 0x63: 
					// Memory read error
					iRet = ScanConst.CHECK_ERROR_MEMORY_READ;
					break;
			}
			
			return iRet;
		}
		
		//
		// Size information analysis
		//
		protected virtual void  AnalyzeSizeInformationData(byte[] abyData, int iOffset)
		{
			byte byLastMask = 0x1f;
			int iWidth = 0;
			int iHeight = 0;
			// The size fields are separated by 0x1F. In order they are settlement type, format,
			// faces, colours, quality, width and height. Only width and height are kept.
			int iStart = iOffset;
			int iTempLength = 0;
			
			// Find the end of settlement type length.
			iTempLength = FindByte(byLastMask, abyData, iStart);
			// I omit settlement type length.
			iStart += iTempLength + 1;
			
			// Find the end of scanning format length.
			iTempLength = FindByte(byLastMask, abyData, iStart);
			// I omit scan format length.
			ConvertBytesToInteger(abyData, iStart, iTempLength);
			iStart += iTempLength + 1;
			
			// Find the end of face count length.
			iTempLength = FindByte(byLastMask, abyData, iStart);
			// I omit face count.
			ConvertBytesToInteger(abyData, iStart, iTempLength);
			iStart += iTempLength + 1;
			
			// Find the end of color count length.
			iTempLength = FindByte(byLastMask, abyData, iStart);
			// I omit color count.
			ConvertBytesToInteger(abyData, iStart, iTempLength);
			iStart += iTempLength + 1;
			
			// Find the end of quality count length.
			iTempLength = FindByte(byLastMask, abyData, iStart);
			// I omit quality count.
			ConvertBytesToInteger(abyData, iStart, iTempLength);
			iStart += iTempLength + 1;
			
			// Find the end of width length.
			iTempLength = FindByte(byLastMask, abyData, iStart);
			// Change width in integer.
			iWidth = ConvertBytesToInteger(abyData, iStart, iTempLength);
			iStart += iTempLength + 1;
			
			// Find the end of height length. When the last byte is NULL, the height
			// ends at the NULL; otherwise it runs to the end of the data.
			if (abyData[abyData.Length - 1] == 0)
			{
				iTempLength = FindByte(0, abyData, iStart);
			}
			else
			{
				iTempLength = abyData.Length - iStart;
			}
			// Change height in integer.
			iHeight = ConvertBytesToInteger(abyData, iStart, iTempLength);
			
			// Set the width, the height.
			// It is to make 8 integers of width at Binary drawing only, and to set it to the 
			//image data. 
			if (m_objImageData.GetColor() == ScanConst.CHECK_COLOR_MONO)
			{
				m_objImageData.SetWidth(iWidth * 8);
			}
			else
			{
				m_objImageData.SetWidth(iWidth);
			}
			m_objImageData.SetHeight(iHeight);
		}
	}
}
