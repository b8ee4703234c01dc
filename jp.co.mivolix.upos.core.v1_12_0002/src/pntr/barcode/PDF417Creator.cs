/*
 * Builds a printer command byte sequence for a PDF417 symbol. CreateBarCodeCommand runs four steps
 * in order: a data length check; CheckSize, which picks the widest column count that fits both the
 * requested and the maximum width and derives rows and height; CheckQuietZone, which sets margins
 * from the module width; and GenerateCommand, which wraps the raw data in GS ( k sub-commands.
 * Call SetMaxWidth and SetMaxHeight before SetWidth and before creating the command, because both
 * read those limits. After creation, the getters report the computed size and margins.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{

	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;

	public class PDF417Creator : Base2DCode, BaseCode
	{

		protected const int PTR_PDF_MAX_COLUMNS = 30;
		protected const int PTR_PDF_MAX_ROWS = 90;
		/// <summary>
		/// Each data column adds 17 modules to the symbol width.
		/// </summary>
		protected const int PTR_PDF_NUM_MODULES = 17;

		/// <summary>
		/// m_iWidth holds the requested width until CheckSize replaces it with the actual symbol
		/// width.
		/// </summary>
		protected int m_iHeight;
		protected int m_iWidth;
		protected int m_iMaxHeight;
		protected int m_iMaxWidth;

		protected int m_iLeftMargin;
		protected int m_iRightMargin;
		protected int m_iTopMargin;
		protected int m_iBottomMargin;

		protected int m_iColumns;
		protected int m_iRows;

		protected int m_iModuleWidth;
		protected int m_iModuleHeight;

		public PDF417Creator()
		{
		}


		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}

		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		public virtual void SetHeight(int iHeight)
		{
		}

		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>
		/// The range check reads iWidth, so the new value itself is checked against 0 and the
		/// maximum.
		/// </summary>
		public virtual void SetWidth(int iWidth)
		{
			// The maximum width starts at 0, so calling this before SetMaxWidth rejects every
			// positive width.
			if (iWidth < 0 || iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
		}

		public virtual void SetMaxHeight(int iMaxHeight)
		{
			if (0 <= iMaxHeight)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}

		public virtual void SetMaxWidth(int iMaxWidth)
		{
			if (0 <= iMaxWidth)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else
			{
				throw new IllegalParameterException(1004, "width");
			}
		}

		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		public virtual void SetMinimumModuleSize(int iSize)
		{
		}

		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];

			// parameter check
			CheckParameter(abyBarCodeData);

			// size check
			CheckSize(abyBarCodeData);

			// quiet zone check
			CheckQuietZone(abyBarCodeData);

			// generate the output commands
			abyCommand = GenerateCommand(abyBarCodeData);

			return abyCommand;
		}

		protected virtual void CheckParameter(byte[] abyBarCodeData)
		{

			// get the length of "data"
			int iDataLength = abyBarCodeData.Length;
			// The upper bound keeps the length field in GenerateCommand within two bytes: 65532 +
			// 3 = 65535, which gives pL 255 and pH 255. Empty data gets the same message.
			if (iDataLength < 1 || iDataLength > 65532)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
		}

		protected virtual void CheckSize(byte[] abyBarCodeData)
		{
			bool bBreak = false;
			int i;
			int iSymbolWidth = 0;
			int iCapacity = 0;
			int iCodewordCount = 0;

			// The module size is fixed at 3, whatever value SetMinimumModuleSize receives.
			m_iModuleWidth = 3;
			m_iModuleHeight = 3;

			for (i = 1; i <= PTR_PDF_MAX_COLUMNS; i++)
			{
				// One column gives (34 + 17 + 35) * 3 = 258, and each extra column adds 51, so two
				// columns give 309.
				iSymbolWidth = (34 + i * PTR_PDF_NUM_MODULES + 35) * m_iModuleWidth;

				// Going past the maximum width steps back one column. If this happens at one
				// column, i becomes 0 and the check below throws.
				if (iSymbolWidth > m_iMaxWidth)
				{
					bBreak = true;
					iSymbolWidth = iSymbolWidth - (PTR_PDF_NUM_MODULES * m_iModuleWidth);
					i--;
					break;
				}

				// Going past the requested width also steps back one column. At one column, one
				// column is kept even though it is wider: a requested width of 200 still yields a
				// width of 258, as long as the maximum width allows it.
				if (iSymbolWidth > m_iWidth)
				{
					bBreak = true;
					if (1 == i)
					{
						break;
					}

					iSymbolWidth = iSymbolWidth - (PTR_PDF_NUM_MODULES * m_iModuleWidth);
					i--;
					break;
				}
			}

			// error occures when maximum column number equals zero.
			if (false == bBreak)
			{
				// This is reached when all 30 columns fit within both widths, because the loop
				// then ends with i at 31 and no break.
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}

			// i is 0 only when a single column already exceeds the maximum width.
			if (i <= 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}

			PDF417CodeInfo PDfInfo = new PDF417CodeInfo();

			// get code word count
			iCodewordCount = PDfInfo.GetCodeWordCount(abyBarCodeData, i);

			// get the number of rows.
			m_iRows = iCodewordCount / i;
			// This rounds up: 100 codewords in 6 columns give 16 rows with a remainder of 4, so 17
			// rows.
			if ((iCodewordCount % i) != 0)
			{
				m_iRows++;
			}

			if (m_iRows > PTR_PDF_MAX_ROWS)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			// Each row counts as 3 * 3 = 9 in height, so 17 rows need a maximum height of at least
			// 153.
			if ((m_iRows * m_iModuleWidth * m_iModuleHeight) > m_iMaxHeight)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}

			// From here on, GetWidth returns the actual symbol width instead of the requested
			// width.
			m_iWidth = iSymbolWidth;
			m_iHeight = m_iModuleWidth * m_iModuleHeight * m_iRows;

			// store number of columns
			m_iColumns = i;
		}

		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// m_iModuleWidth = 2 modules width
			m_iLeftMargin = m_iModuleWidth * 2;
			// With the module size of 3, every margin is 6.
			m_iRightMargin = m_iModuleWidth * 2;
			m_iTopMargin = m_iModuleWidth * 2;
			m_iBottomMargin = m_iModuleWidth * 2;
		}

		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];

			// total length of f1 .. fn 
			int iDataLen = abyBarCodeData.Length;

			// the length of f1 .. fn plus other commands
			int iDataPlusLen = iDataLen + 3;

			// low bytes of iDataPlusLen
			int pL = iDataPlusLen % 256;

			// high bytes of iDataPlusLen
			int pH = iDataPlusLen / 256;

			// module width
			byte[] abyCmdCodeSelect = new byte[] {0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x43, 0x00};
			// The module size goes into the last byte of the sub-command.
			abyCmdCodeSelect[7] = (byte) m_iModuleWidth; // cn specifies the size of the module

			// number of columns
			byte[] abyCmdCorrectLevel = new byte[] {0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x41, 0x00};
			// The column count is at most 30, so it fits in the byte.
			abyCmdCorrectLevel[7] = (byte) m_iColumns;

			// options
			byte[] abyCmdSetOption = new byte[] {0x1D, 0x28, 0x6B, 0x04, 0x00, 0x30, 0x45, 0x31, 0x01};

			// store data
			byte[] abyCmdData = new byte[] {0x1D, 0x28, 0x6B, 0x00, 0x00, 0x30, 0x50, 0x30};
			// The length is little-endian and counts the three bytes 0x30 0x50 0x30 plus the data:
			// 300 data bytes give 303, so pL is 47 and pH is 1.
			abyCmdData[3] = (byte) pL;
			abyCmdData[4] = (byte) pH;

			// print stored data
			byte[] abyCmdPrint = new byte[] {0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x51, 0x30};

			// generate the ouput commands
			abyCommand = Append(abyCommand, abyCmdCodeSelect);
			// The store header must be directly followed by the raw data, and the print
			// sub-command must come last.
			abyCommand = Append(abyCommand, abyCmdCorrectLevel);
			abyCommand = Append(abyCommand, abyCmdSetOption);
			abyCommand = Append(abyCommand, abyCmdData);
			abyCommand = Append(abyCommand, abyBarCodeData);
			abyCommand = Append(abyCommand, abyCmdPrint);

			return abyCommand;
		}

		/// <summary>
		/// Returns a new array holding aby1 followed by aby2; neither input is changed.
		/// </summary>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int iLen1 = aby1.Length;
			int iLen2 = aby2.Length;

			// create buffer for appended bytes
			byte[] aby = new byte[iLen1 + iLen2];

			// append first array
			System.Array.Copy(aby1, 0, aby, 0, iLen1);

			// append second array
			System.Array.Copy(aby2, 0, aby, iLen1, iLen2);

			return aby;
		}

		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
		}

		public virtual void SetPrintDpiX(int iPrintDPI)
		{
		}

		public virtual void SetPrintDpiY(int iPrintDPI)
		{
		}

		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}

		public virtual void SetPrintAreaY(int iPrintDPI)
		{
		}

		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
		}

		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
		}

		public virtual void SetSymbologyType(int iSymbologyType)
		{
		}

		public virtual int GetHRIFontSizeX()
		{
			// This creator produces no HRI text, so both font size getters and GetText report 0.
			return 0;
		}

		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		public virtual int GetText()
		{
			return 0;
		}

		public virtual int GetAboveLine()
		{
			return 0;
		}

		public virtual int GetBelowLine()
		{
			return GetHeight();
		}

		public virtual void SetText(int iText)
		{
		}
	}
}
