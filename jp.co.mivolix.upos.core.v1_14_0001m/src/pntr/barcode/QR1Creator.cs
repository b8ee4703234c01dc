using System;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <written>2009-05-08</written>
	/// <summary>QR1-Code information Management Class
	///
	///          So forth Class is to perform the retention of information about QR1-Code and change.    
	///		</summary>
	/// <seealso cref="Base2DCode">
	///</seealso>
	public class QR1Creator:Base2DCode, BaseCode
	{
		
		/// <summary>Default value is set when QR1-Code data mode is undetermined.</summary>
		protected const int MODE_UNKNOWN = - 1;
		
		/// <summary>Numeric value representing QR1-Code data mode is "Number".</summary>
		protected const int MODE_NUMBER = 0;
		
		/// <summary>Numeric value representing QR1-Code data mode is "Alphabet".</summary>
		protected const int MODE_ALPHABET = 1;
		
		/// <summary>Numeric value representing QR1-Code data mode is "8bit character".</summary>
		protected const int MODE_BINARY = 2;
		
		/// <summary>Numeric value representing QR1-Code data mode is "Kanji(Shift-JIS)".</summary>
		protected const int MODE_KANJI = 3;
		
		/// <summary>Height for symbol</summary>
		protected int m_iHeight;
		
		/// <summary>Width for symbol</summary>
		protected int m_iWidth;
		
		/// <summary>Maximum value for the height of the symbol.</summary>
		protected int m_iMaxHeight;
		
		/// <summary>Maximum value for the width of the symbol.</summary>
		protected int m_iMaxWidth;
		
		/// <summary>Standard margin value to align the symbol in band(Default value:0)</summary>
		protected int m_iLeftMargin;
		
		/// <summary>Standard margin value to align the symbol in band(Default value:0)</summary>
		protected int m_iRightMargin;
		
		/// <summary>Standard margin value to align the symbol in band(Default value:0)</summary>
		protected int m_iTopMargin;
		
		/// <summary>Standard margin value to align the symbol in band(Default value:0)</summary>
		protected int m_iBottomMargin;
		
		/// <summary>Size of Module.</summary>
		protected int m_iModuleWidth;
		
		/// <summary>Model of QR1-Code (1 or 2).</summary>
		protected byte m_byQRModel = (byte) ('1');
		
		/// <summary>Minimum of Module's width.</summary>
		protected int m_iMinModuleWidth = 1;
		
		/// <summary>Maximum of Module's width.</summary>
		protected int m_iMaxModuleWidth = 16;
		
		/// <summary>Length of Indicator in case of "Number" mode.</summary>
		protected int[] m_aiIndicator_Number = new int[]{10, 12, 14};
		
		/// <summary>Length of Indicator in case of "Alphabet" mode.</summary>
		protected int[] m_aiIndicator_Alphabet = new int[]{9, 11, 13};
		
		/// <summary>Length of Indicator in case of "8bit Character" mode.</summary>
		protected int[] m_aiIndicator_Binary = new int[]{8, 16, 16};
		
		/// <summary>Length of Indicator in case of "Kanji" mode.</summary>
		protected int[] m_aiIndicator_Kanji = new int[]{8, 10, 12};
		
		/// <summary>Max bits to be encoded.</summary>
		protected int[] m_aiBit = new int[]{148, 284, 452, 636, 860, 1084, 1356, 1660, 1964, 2316, 2684, 3068, 3452, 3908};
		
		/// <summary> Constructor of this Class </summary>
		public QR1Creator()
		{
			return ;
		}

		/// <summary>Gets top margin of symbol</summary>
		/// <returns>margin of symbol(dot)</returns>
		public virtual int GetTopMargin()
		{
			
			return m_iTopMargin;
			
		}

		/// <summary>Gets bottom margin of symbol</summary>
		/// <returns>margin of symbol(dot)</returns>
		public virtual int GetBottomMargin()
		{
			
			return m_iBottomMargin;
			
		}
		
		/// <summary>Gets left margin of symbol</summary>
		/// <returns>margin of symbol(dot)</returns>
		public virtual int GetLeftMargin()
		{
			
			return m_iLeftMargin;
			
		}
		
		/// <summary>Gets right margin of symbol</summary>
		/// <returns>margin of symbol(dot)</returns>
		public virtual int GetRightMargin()
		{
			
			return m_iRightMargin;
			
		}
		
		/// <summary>Gets height of symbol</summary>
		/// <returns>height of symbol(dot)</returns>
		public virtual int GetHeight()
		{
			
			return m_iHeight;
			
		}
		/// <summary>Sets height of symbol</summary>
		/// <param name="iHeight">height of symbol(dot)</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetHeight(int iHeight)
		{
			return ;
		}
		
		/// <summary>Gets width of symbol</summary>
		/// <returns>width of symbol(dot)</returns>
		public virtual int GetWidth()
		{
			
			return m_iWidth;
			
		}
		
		/// <summary>Sets width of symbol</summary>
		/// <param name="iWidth">width of symbol(dot)</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetWidth(int iWidth)
		{
			
			// Unlike the PDF417 setters, this checks the argument itself and requires at least 1
			// dot.
			if (iWidth < 1 || iWidth > m_iMaxWidth)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
			
		}

		/// <summary>Sets max height of symbol</summary>
		/// <param name="iMaxHeight">max height of symbol(dot)</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetMaxHeight(int iMaxHeight)
		{
			
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
				return ;
			}
			throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			
		}
		
		/// <summary>Sets max width of symbol</summary>
		/// <param name="iMaxWidth">max width of symbol(dot)</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetMaxWidth(int iMaxWidth)
		{
			
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
				return ;
			}
			throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			
		}
		
		/// <summary>Sets minimum size of one module</summary>
		/// <param name="iSize">minimum size of one module</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetMinimumModuleSize(int iSize)
		{
			
			return ;
		}
		
		
		/// <summary>Generate ESC/POS command that prints the QR1-Code from the character string.</summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <returns>ESC/POS command that prints bar code</returns>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0] {};
			
			
			CheckParameter(abyBarCodeData);
			
			CheckSize(abyBarCodeData);
			
			CheckQuietZone(abyBarCodeData);
			
			abyCommand = GenerateCommand(abyBarCodeData);
			
			return abyCommand;
			
		}
		
		/// <summary>Check if the character string is valid as the data for QR1-Code.</summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <exception cref="jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PrintBarCodeException">
		///	 Invalid parameter is set. </exception>
		protected virtual void  CheckParameter(byte[] abyBarCodeData)
		{
			int iCount = abyBarCodeData.Length;
			// The data length is limited to 1 through 7089 bytes. The version check below can
			// still reject shorter data that needs too many bits.
			if (iCount < 1 || iCount > 7089)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
		}
		
		/// <summary>Check if the size preferred for QR1-Code is within the size that is set in the driver.</summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <exception cref="jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PrintBarCodeException">
		///	 Code, length of the message, or the size of the QR1-Code is invalid.
		///          </exception>
		protected virtual void  CheckSize(byte[] abyBarCodeData)
		{
			int iVersion = GetVersion(abyBarCodeData);
			int iNumModules = GetNumModules(iVersion);
			// Module width starts at the minimum and grows one step at a time until the symbol
			// would exceed m_iWidth, then steps back by one. The result is the largest module that
			// fits, but never below 1.
			m_iModuleWidth = m_iMinModuleWidth;
			
			while (m_iModuleWidth <= m_iMaxModuleWidth)
			{
				if (m_iWidth < (iNumModules * m_iModuleWidth))
				{
					if (m_iModuleWidth == 1)
					{
						break;
					}
					m_iModuleWidth--;
					break;
				}
				m_iModuleWidth++;
			}
			// If every size up to 16 fits, the loop exits at 17, so the width is clamped back to
			// the maximum.
			if (m_iModuleWidth > m_iMaxModuleWidth)
			{
				m_iModuleWidth = m_iMaxModuleWidth;
			}
			
			// QR symbols are square, so the height equals the width. For example, version 2 gives
			// 25 modules, which is 75 dots at module width 3.
			m_iWidth = iNumModules * m_iModuleWidth;
			m_iHeight = iNumModules * m_iModuleWidth;
		}
		
		/// <summary>Check if the version that is needed to encode the indicated data and that is needed to create image can be created.</summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <returns>version </returns>
		/// <exception cref="jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PrintBarCodeException">
		///	 Code, length of the message, or the size of the QR1-Code is invalid.
		///          </exception>
		protected virtual int GetVersion(byte[] abyBarCodeData)
		{
			int iVersion = 0;
			int[] iaMode = new int[1];
			int iOffset = 0;
			int iCount = 0;
			// Each segment costs 4 bits for its mode indicator, plus its character-count field,
			// which is added per version band below.
			int iBits = 4;
			int iNBits = 0;
			int iLength = abyBarCodeData.Length;
			int iData = 0;
			int iLnBits = 0;
			int iNCnt = 0;
			int iLnCnt = 0;
			int iBnCnt = 0;
			int iKnCnt = 0;
			
			// Count the data bits and the segments of each mode.
			while (iLength > 0)
			{
				iCount = GetCount(abyBarCodeData, iOffset, iLength, iaMode);
				switch (iaMode[0])
				{
					
					case MODE_NUMBER: 
						// Digits pack three to 10 bits, with a remainder of 1 or 2 digits taking 4
						// or 7 bits. For example, 8 digits give 20 + 7 = 27 bits.
						iLnBits = (iCount / 3) * 10;
						if ((iCount % 3) == 1)
						{
							iLnBits += 4;
						}
						else if ((iCount % 3) == 2)
						{
							iLnBits += 7;
						}
						iNCnt++;
						break;
					
					case MODE_ALPHABET: 
						// Alphanumeric characters pack two to 11 bits, with a final odd character
						// taking 6 bits.
						iLnBits = (iCount / 2) * 11;
						if ((iCount % 2) == 1)
						{
							iLnBits += 6;
						}
						iLnCnt++;
						break;
					
					case MODE_BINARY: 
						iLnBits = iCount * 8;
						iBnCnt++;
						break;
					
					case MODE_KANJI: 
						// iCount holds the byte count and each double-byte character is counted as
						// 13 bits here.
						iLnBits = (iCount / 2) * 13;
						iKnCnt++;
						break;
				}
				iNBits += iBits + iLnBits;
				iOffset += iCount;
				iLength -= iCount;
			}
			
			// The count-field length depends on the version band, so the bit total is recomputed
			// for each band (index 0, 1, 2). The first band whose table version falls within its
			// limit (9, 26, 40) is returned.
			for (int i = 0; i < 3; i++)
			{
				iVersion = 0;
				iData = iNBits + (iNCnt * m_aiIndicator_Number[i]) + (iLnCnt * m_aiIndicator_Alphabet[i]) + (iBnCnt * m_aiIndicator_Binary[i]) + (iKnCnt * m_aiIndicator_Kanji[i]);
				// m_aiBit has 14 entries, so versions above 14 can never be chosen and larger data
				// throws here.
				for (int j = 0; j < m_aiBit.Length; j++)
				{
					if (iData <= m_aiBit[j])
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
					
					case 0: 
						if (iVersion <= 9)
						{
							return iVersion;
						}
						break;
					
					case 1: 
						if (iVersion <= 26)
						{
							return iVersion;
						}
						break;
					
					case 2: 
						if (iVersion <= 40)
						{
							return iVersion;
						}
						break;
				}
			}
			return iVersion;
		}
		
		/// <summary>Gives the number of continuous characters of the same data type.</summary>
		/// <param name="data">Bar code data</param>
		/// <param name="iOffset">Offset</param>
		/// <param name="iLen">Length</param>
		/// <param name="iaMode">QR1-Code data mode</param>
		/// <returns>number </returns>
		/// <exception cref="jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PrintBarCodeException">
		///	 Code, length of the message, or the size of the QR1-Code is invalid.
		///          </exception>
		protected virtual int GetCount(byte[] data, int iOffset, int iLen, int[] iaMode)
		{
			int iCount = 0;
			iaMode[0] = MODE_UNKNOWN;
			int iMode = 0;
			
			if (iLen <= 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			for (int i = 0; i < iLen; i++)
			{
				
				iMode = GetMode(data, iOffset + i, iLen - i);
				if (iaMode[0] != MODE_UNKNOWN)
				{
					if (iaMode[0] != iMode)
					{
						break;
					}
				}
				iaMode[0] = iMode;
				if (iMode == MODE_KANJI)
				{
					// A Kanji character takes two bytes, so the second byte is skipped and both
					// are counted.
					i++;
					iCount += 2;
				}
				else
				{
					iCount++;
				}
			}
			return iCount;
		}
		
		/// <summary>Gives the data mode of QR1-Code that is optimum for indicated data.</summary>
		/// <param name="data">Bar code data</param>
		/// <param name="iOffset">Offset</param>
		/// <param name="iLen">Length</param>
		/// <returns>Data mode </returns>
		protected virtual int GetMode(byte[] data, int iOffset, int iLen)
		{
			int iMode = MODE_UNKNOWN;
			int iByte;
			int iByte1;
			
			// Alphanumeric mode covers upper-case letters and the characters space, $, %, *, +, -,
			// ., / and :.
			if (data[iOffset] >= '0' && data[iOffset] <= '9')
			{
				iMode = MODE_NUMBER;
			}
			else if ((data[iOffset] >= 'A' && data[iOffset] <= 'Z') || (data[iOffset] == ' ' || data[iOffset] == '$' || data[iOffset] == '%' || data[iOffset] == '*' || data[iOffset] == '+' || (data[iOffset] >= '-' && data[iOffset] <= '/') || data[iOffset] == ':'))
			{
				iMode = MODE_ALPHABET;
			}
			else
			{
				iMode = MODE_BINARY;
				// A byte is treated as Kanji only when a second byte exists and the pair falls in
				// the Shift-JIS double-byte ranges; otherwise it falls back to 8-bit mode.
				if (iLen > 1)
				{
					iByte = data[iOffset] & 255;
					iByte1 = data[iOffset + 1] & 255;
					if ((iByte >= 0x81 && iByte <= 0x9f) || (iByte >= 0xe0 && iByte <= 0xea) || (iByte == 0xeb && iByte1 <= 0xfc))
					{
						if (iByte1 >= 0x40 && iByte1 <= 0xfc && iByte1 != 0x7f)
						{
							iMode = MODE_KANJI;
						}
					}
				}
			}
			return iMode;
		}


		/// <summary>Calculates the number of QR1-Code's modules for indicated version.</summary>
		/// <param name="iVersion">version</param>
		/// <returns>version's number of modules</returns>
		/// <exception cref="jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PrintBarCodeException">
		///	 Code, length of the message, or the size of the QR1-Code is invalid.
		///          </exception>
		protected virtual int GetNumModules(int iVersion)
		{
			if (iVersion < 1 || iVersion > 40)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			// Each version adds 4 modules per side. For example, version 1 gives 21 modules and
			// version 14 gives 73.
			return 17 + (iVersion * 4);
		}

		/// <summary>Check if the quiet zone can be created around the bar code.</summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		protected virtual void  CheckQuietZone(byte[] abyBarCodeData)
		{
			
			// Every side gets a margin of four module widths.
			m_iLeftMargin =  m_iModuleWidth * 4;
			m_iRightMargin = m_iModuleWidth * 4;
			m_iTopMargin = m_iModuleWidth * 4;
			m_iBottomMargin = m_iModuleWidth * 4;
			
		}


		/// <summary>Generate ESC/POS command that prints the QR1-Code from the character string.</summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <returns>ESC/POS command that prints bar code</returns>
		/// <exception cref="jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] byCommand = new byte[0] {};
			byte[] byCommand1;
			byte[] byCommand2;
			byte[] byCommand3;
			byte[] byCommand4;
			byte[] byCommand5;
			byte[] byTmp;
			sbyte[] pl;

			int iSize = abyBarCodeData.Length;

			pl = new sbyte[2];
			//----------------------------------------------------------------------------
			// convert from int to byte[] 
			pl[0] = (sbyte) ((iSize + 3) % 256);
			pl[1] = (sbyte) ((iSize + 3) / 256);
			byCommand1 = new byte[2];
			byCommand1[0] = (byte) pl[0];
			byCommand1[1] = (byte) pl[1];
			//----------------------------------------------------------------------------
			
			
			byTmp = new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, m_byQRModel, 0x00 };
			byCommand2 = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, (byte)m_iModuleWidth }; 			// Width of module.
			byCommand3 = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x45, 0x30 };     // Error correction level.
			byCommand4 = new byte[] { 0x1d, 0x28, 0x6b, byCommand1[0], byCommand1[1], 0x31, 0x50, 0x30 };	// Bar code data.
			byCommand5 = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 };		// Print

			byCommand = Append(byCommand, byTmp);
			byCommand = Append(byCommand, byCommand2);
			byCommand = Append(byCommand, byCommand3);
			byCommand = Append(byCommand, byCommand4);
			byCommand = Append(byCommand, abyBarCodeData);
			byCommand = Append(byCommand, byCommand5);

			return byCommand;
		}

		/// <summary>Connect two byte arrays.</summary>
		/// <param name="aby1">byte array to connect head.</param>
		/// <param name="aby2">byte array to connect tail.</param>
		/// <returns>connected byte array</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int c0 = aby1.Length;
			int c1 = aby2.Length;
			byte[] aby3 = new byte[c0 + c1];
			System.Array.Copy(aby1, 0, aby3, 0, c0);
			System.Array.Copy(aby2, 0, aby3, c0, c1);
			return aby3;
		}
		/// <summary>Set bar code option.</summary>
		/// <param name="iaOptionalInfo">bar code option structure</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetOptionalInfo(System.Object iaOptionalInfo)
		{
			return ;
		}
		/// <summary>Set printer resolution X.</summary>
		/// <param name="iPrintDPI">printer resolution X</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetPrintDpiX(int iPrintDPI)
		{
			return ;
		}
		/// <summary>Set printer resolution Y.</summary>
		/// <param name="iPrintDPI">printer resolution Y</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetPrintDpiY(int iPrintDPI)
		{
			return ;
		}
		/// <summary>Set print width.</summary>
		/// <param name="iPrintDPI">print width</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetPrintAreaX(int iPrintDPI)
		{
			return ;
		}
		/// <summary>Set print height.</summary>
		/// <param name="iPrintDPI">print height</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetPrintAreaY(int iPrintDPI)
		{
			return ;
		}
		/// <summary>Set font width.</summary>
		/// <param name="iPrintDPI">font width</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetHRIFontSizeX(int iPrintDPI)
		{
			return ;
		}
		/// <summary>Set font height.</summary>
		/// <param name="iPrintDPI">font height</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetHRIFontSizeY(int iPrintDPI)
		{
			return ;
		}
		/// <summary>Set barcode type.</summary>
		/// <param name="iSymbologyType">barcode type.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetSymbologyType(int iSymbologyType)
		{
			return ;
		}
		
		/// <summary>Get font width.</summary>
		/// <returns> font width.</returns>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}

		/// <summary>Get font height.</summary>
		/// <returns> font height.</returns>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}
		
		/// <summary>Get available extensions.</summary>
		/// <returns> available extension.</returns>
		public virtual int GetText()
		{
			return 0;
		}
		
		/// <summary>Get the space between the top edge and the upper baseline.</summary>
		/// <returns>the space between the top edge and the upper baseline.</returns>
		public virtual int GetAboveLine()
		{
			return 0;
		}
		
		/// <summary>Get the space between the top edge and the bottom baseline.</summary>
		/// <returns>the space between the top edge and the bottom baseline.</returns>
		public virtual int GetBelowLine()
		{
			return GetHeight();
		}
		
		/// <summary>Set available extension.</summary>
		/// <param name="iText">available extension.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetText(int iText)
		{
			return ;
		}
	}
}
