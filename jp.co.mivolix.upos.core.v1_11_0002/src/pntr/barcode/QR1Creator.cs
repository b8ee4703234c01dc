/*
 * Builds an ESC/POS GS ( k byte sequence that stores and prints a QR code for the given data, with
 * the symbol sized to fit a requested width. CreateBarCodeCommand runs its steps in a fixed order:
 * length check, version and module-width choice, quiet-zone margins, then command assembly. Each
 * step writes protected fields that later steps read, such as module width, width, height and
 * margins. The getters therefore report the fitted size only after a call.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode {
	
	public class QR1Creator:Base2DCode, BaseCode {
		public QR1Creator()  : base() {
		}
		
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		
		public virtual void  SetHeight(int iHeight)
		{
		}
		
		public virtual int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary>
		/// Accepts values from 1 up to m_iMaxWidth inclusive. While the maximum is still its
		/// default of 0, every width throws, so SetMaxWidth must be called first. CheckSize later
		/// replaces this value with the fitted symbol width.
		/// </summary>
		public virtual void  SetWidth(int iWidth)
		{
			if (iWidth < 1 || iWidth > m_iMaxWidth)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
		}
		
		public virtual void  SetMaxHeight(int iMaxHeight)
		{
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
		}
		
		public virtual void  SetMaxWidth(int iMaxWidth)
		{
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}
		
		public virtual void  SetMinimumModuleSize(int iSize)
		{
		}
		
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] rtn = new byte[0];
			
			// CheckSize must run before CheckQuietZone and GenerateCommand, because both of them
			// read the module width it chooses.
			CheckParameter(abyBarCodeData);
			
			CheckSize(abyBarCodeData);
			
			// QuietZone check (Zero quietzone)
			CheckQuietZone(abyBarCodeData);
			
			// command generation process
			rtn = GenerateCommand(abyBarCodeData);
			
			return rtn;
		}

		// parameter check process
		protected virtual void  CheckParameter(byte[] abyBarCodeData)
		{
			int iLen = abyBarCodeData.Length;
			
			// Data must be 1 to 7089 bytes long. Empty input throws here, before GetVersion could
			// loop over it.
			if (iLen < 1 || iLen > 7089)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
		}
		
		// size check and width/height computation process
		protected virtual void  CheckSize(byte[] abyBarCodeData)
		{
			// compute version, number of modules in symbol
			int iVersion = GetVersion(abyBarCodeData);
			int iNumModules = GetNumModules(iVersion);
			
			// magnification decision
			m_iModuleWidth = m_iMinModuleWidth;
			// Grows the module width from the minimum until the symbol would be wider than
			// m_iWidth, then steps back by one. For example, with 25 modules and a width of 100,
			// sizes 1 to 4 fit (25 to 100), 5 fails at 125, and the result is 4. If even size 1 is
			// too wide it stays at 1, so the symbol can end up wider than m_iWidth.
			while (m_iModuleWidth <= m_iMaxModuleWidth)
			{
				if (m_iWidth < iNumModules * m_iModuleWidth)
				{
					// want width greater than print size
					if (m_iModuleWidth == 1)
					{
						break;
					}
					else
					{
						m_iModuleWidth--;
						break;
					}
				}
				else
				{
					m_iModuleWidth++;
				}
			}
			// required size > maximum print size
			if (m_iModuleWidth > m_iMaxModuleWidth)
			{
				// This is reached only when every size up to the maximum fits: the loop exits at
				// 17, which is clamped here to 16.
				m_iModuleWidth = m_iMaxModuleWidth;
			}
			
			// The symbol is square, so width and height are set alike. For example, 25 modules at
			// size 4 gives 100 for each.
			m_iWidth = iNumModules * m_iModuleWidth;
			m_iHeight = iNumModules * m_iModuleWidth;
		}
		
		/// <summary>Decide version.</summary>
		/// <param name="abyBarCodeData">Data to be encoded.</param>
		/// <returns>key version.</returns>
		protected virtual int GetVersion(byte[] abyBarCodeData)
		{
			int i, iVersion = 0;
			int[] iaModeResult = new int[1];
			
			int iModeNo, iModeAl, iModeBn, iModeKj;
			int iRest;
			int iLen;
			int iOffset;
			int iCount;
			int iModeIndicator;
			int iSegmentBits;
			int iRequiredBits;
			
			bool bNext;
			
			iModeNo = 0;
			iModeAl = 0;
			iModeBn = 0;
			iModeKj = 0;
			iVersion = 0;
			
			// initialize size and counter
			iModeIndicator = 4;
			iSegmentBits = 0;
			iCount = 0;
			iRest = 0;
			iLen = abyBarCodeData.Length;
			iOffset = 0;
			
			// caliculate iModeNo,iModeAl,iModeBn,iModeKj
			while (iLen > 0)
			{
				// GetCount returns the byte length of the single-mode run that starts at iOffset,
				// and puts that mode in iaModeResult[0].
				iRest = GetCount(abyBarCodeData, iOffset, iLen, iaModeResult);
				switch (iaModeResult[0])
				{
					
					case MODE_NUMBER: 
						// Digits pack three to 10 bits, with 4 extra bits for one leftover digit
						// and 7 for two. For example, 8 digits give 20 + 7 = 27 bits.
						iSegmentBits = (iRest / 3) * 10;
						if (iRest % 3 == 1)
						{
							iSegmentBits += 4;
						}
						else if (iRest % 3 == 2)
						{
							iSegmentBits += 7;
						}
						++iModeNo;
						break;
					
					case MODE_ALPHABET: 
						// Each pair of characters takes 11 bits and a lone last character takes 6.
						// For example, 5 characters give 22 + 6 = 28 bits.
						iSegmentBits = (iRest / 2) * 11;
						if (iRest % 2 == 1)
						{
							iSegmentBits += 6;
						}
						++iModeAl;
						break;
					
					case MODE_BINARY:
						iSegmentBits = (iRest * 8);
						++iModeBn;
						break;
					
					case MODE_KANJI: 
						// iRest counts bytes, and each two-byte character takes 13 bits.
						iSegmentBits = (iRest / 2) * 13;
						++iModeKj;
						break;
					}
				
				iCount  += iModeIndicator + iSegmentBits;
				iLen    -= iRest;
				iOffset += iRest;
			}
			
			// decide version(alphanumeric mode and number mode -> version set)
			bNext = false;
			// Tries three count-indicator groups (versions 1–9, 10–26 and 27–40). For each, it
			// adds the group's indicator width once per segment of each mode. The first m_aiBit
			// entry not below that total gives version j+1, and the group is accepted if the
			// version is within its upper bound. If no entry is large enough, it throws.
			for (i = 0; i < 3; i++)
			{
				// J67:2000 specification (count + character count indicators)
				iVersion = 0;
				iRequiredBits = iCount + iModeNo * m_aiIndicator_Number[i] + iModeAl * m_aiIndicator_Alphabet[i] + iModeBn * m_aiIndicator_Binary[i] + iModeKj * m_aiIndicator_Kanji[i];
				for (int j = 0; j < m_aiBit.Length; j++)
				{
					if (iRequiredBits <= m_aiBit[j])
					{
						iVersion = j + 1;
						break;
					}
				}
				if (iVersion == 0)
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				switch (i)
				{
					
					case 0:  // versions 1 to 9
						if (iVersion <= 9)
							bNext = true;
						break;
					
					case 1:  // versions 10 to 26
						if (iVersion <= 26)
							bNext = true;
						break;
					
					case 2:  // versions 27 to 40
						if (iVersion <= 40)
							bNext = true;
						break;
					}
				if (bNext)
				{
					break;
				}
			}
			return iVersion;
		}
		
		protected virtual int GetCount(byte[] data, int iOffset, int iLen, int[] iaMode)
		{
			int iCount = 0;
			iaMode[0] = MODE_UNKNOWN;
			int iTmp = 0;
			
			if (iLen <= 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			
			// Walks forward while GetMode keeps returning the mode of the first byte. A two-byte
			// pair advances i one extra step and adds 2, so the count is in bytes. An iLen of 0 or
			// less throws.
			for (int i = 0; i < iLen; i++)
			{
				iTmp = GetMode(data, (iOffset + i), (iLen - i));
				if (iaMode[0] != MODE_UNKNOWN && iaMode[0] != iTmp)
				{
					break;
				}
				iaMode[0] = iTmp;
				if (iTmp == MODE_KANJI)
				{
					++i;
					iCount += 2;
				}
				else
				{
					++iCount;
				}
			}
			return iCount;
		}
		
		/// <summary>Decide mode.</summary>
		/// <param name="data">Check mode data.</param>
		/// <returns>QR Model mode.</returns>
		protected virtual int GetMode(byte[] data, int iOffset, int iLen)
		{
			int iMode = MODE_UNKNOWN;
			// Digits give numeric mode, and upper-case letters plus the listed symbols give
			// alphanumeric mode. Anything else is binary, unless it starts a byte pair whose lead
			// is 0x81–0x9F, 0xE0–0xEA, or 0xEB with trail up to 0xFC, and whose trail is 0x40–0xFC
			// but not 0x7F. A lone last byte cannot form a pair, so it stays binary.
			if (data[iOffset] >= 0x30 && data[iOffset] <= 0x39)
			{	// 0 - 9
				iMode = MODE_NUMBER;
			}
			else if ((data[iOffset] >= 0x41 && data[iOffset] <= 0x5A) || (data[iOffset] == ' ' || data[iOffset] == '$' || data[iOffset] == '%' || data[iOffset] == '*' || data[iOffset] == '+' || (data[iOffset] >= ('-') && data[iOffset] <= ('/')) || data[iOffset] == ':'))
			{
				//  A - Z     <space> $ % * + - . / :
				iMode = MODE_ALPHABET;
			}
			else
			{
				iMode = MODE_BINARY;
				if (iLen > 1)
				{
					// MSB
					int higher = data[iOffset] & 0xff;
					// LSB
					int lower = data[iOffset + 1] & 0xff;
					
					if ((higher >= 0x81 && higher <= 0x9F) || (higher >= 0xE0 && higher <= 0xEA) || (higher == 0xEB && lower <= 0xFC))
					{
						if (lower >= 0x40 && lower <= 0xFC && lower != 0x7F)
						{
							iMode = MODE_KANJI;
						}
					}
				}
			}
			return iMode;
		}
		
		protected virtual int GetNumModules(int iVersion)
		{
			int iNumModules = 0;
			// Versions outside 1 to 40 throw. Otherwise the side is 17 + 4v modules, so version 1
			// gives 21 and version 40 gives 177.
			if (iVersion < 1 || iVersion > 40)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			iNumModules = 17 + (iVersion * 4);
			return iNumModules;
		}
		
		// QuietZone check
		protected virtual void  CheckQuietZone(byte[] abyBarCodeData)
		{
			// The margin assumes 4 times.
			m_iLeftMargin = m_iModuleWidth * 4;
			
			m_iRightMargin = m_iModuleWidth * 4;
			
			m_iTopMargin = m_iModuleWidth * 4;
			
			m_iBottomMargin = m_iModuleWidth * 4;
		}
		
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] rtn = new byte[0];

			int iDataLength = abyBarCodeData.Length;

			// The store block's two length bytes hold the data length plus 3, low byte first,
			// because the count also covers the three bytes that follow them. For example, 300
			// bytes gives 303, which is stored as 47 and 1.
			int iStoreLength_1 = (iDataLength + 3) % 256;
			int iStoreLength_2 = (iDataLength + 3) / 256;
			
			// The blocks are appended in this order: model from m_byQRModel, module size, a fixed
			// error-correction byte, the store header, the raw data, and finally the print
			// request.
			byte[] aby1 = new byte[]{0x1D, 0x28, ((byte) 'k'), 0x04, 0x00, (byte) '1', (byte) 'A', 0x00, 0x00};
            aby1[7] = m_byQRModel;

			byte[] aby2 = new byte[]{0x1D, 0x28, ((byte) 'k'), 0x03, 0x00, (byte) '1', (byte) 'C', 0x00};

            // The module width chosen by CheckSize, from 1 to 16, fits in a single byte.
            aby2[7] = (byte)m_iModuleWidth;

			byte[] aby3 = new byte[]{0x1D, 0x28, ((byte) 'k'), 0x03, 0x00, (byte) '1', (byte) 'E', (byte) '0'};

			byte[] aby4 = new byte[]{0x1D, 0x28, ((byte) 'k'), 0x00, 0x00, (byte) '1', (byte) 'P', (byte) '0'};
			aby4[3] = (byte) iStoreLength_1;
			aby4[4] = (byte) iStoreLength_2;

			byte[] aby5 = new byte[]{0x1D, 0x28, ((byte) 'k'), 0x03, 0x00, (byte) '1', (byte) 'Q', (byte) '0'}; //print

			rtn = Append(rtn, aby1);
			rtn = Append(rtn, aby2);
			rtn = Append(rtn, aby3);
			rtn = Append(rtn, aby4);
			rtn = Append(rtn, abyBarCodeData);
			rtn = Append(rtn, aby5);

			return rtn;
		}
		
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			// Returns a new array holding aby1 followed by aby2. Neither input is changed, so each
			// call copies everything built so far.
			int nLength1 = aby1.Length;
			int nLength2 = aby2.Length;
			byte[] rtn = new byte[nLength1 + nLength2];
			System.Array.Copy(aby1, 0, rtn, 0, nLength1);
			System.Array.Copy(aby2, 0, rtn, nLength1, nLength2);
			return rtn;
		}
		
		protected byte m_byQRModel = 0x31;
		
		protected const int MODE_UNKNOWN = - 1;
		protected const int MODE_NUMBER = 0;
		protected const int MODE_ALPHABET = 1;
		protected const int MODE_BINARY = 2;
		protected const int MODE_KANJI = 3;
		
		/// <summary>
		/// Count-indicator widths in bits for each mode, indexed by the version group that
		/// GetVersion is trying.
		/// </summary>
		protected int[] m_aiIndicator_Number = new int[]{10, 12, 14};
		protected int[] m_aiIndicator_Alphabet = new int[]{9, 11, 13};
		protected int[] m_aiIndicator_Binary = new int[]{8, 16, 16};
		protected int[] m_aiIndicator_Kanji = new int[]{8, 10, 12};
		
		/// <summary>
		/// Ascending bit thresholds. The index of the first entry that can hold the required bits,
		/// plus one, is taken as the version.
		/// </summary>
		protected int[] m_aiBit = new int[]{148, 284, 452, 636, 860, 1084, 1356, 1660, 1964, 2316, 2684, 3068, 3452, 3908};
		
		protected int m_iHeight;
		protected int m_iWidth;
		
		protected int m_iMaxHeight;
		protected int m_iMaxWidth;
		protected int m_iLeftMargin;
		protected int m_iRightMargin;
		protected int m_iTopMargin;
		protected int m_iBottomMargin;
		/// <summary>
		/// Chosen by CheckSize, then read by CheckQuietZone, GenerateCommand and the size getters.
		/// </summary>
		protected int m_iModuleWidth;
		protected int m_iMinModuleWidth = 1; //magnification of 1
		protected int m_iMaxModuleWidth = 16; //magnification of 16
	}
}
