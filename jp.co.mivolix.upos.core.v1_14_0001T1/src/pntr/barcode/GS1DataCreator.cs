using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Builds command bytes for GS1-128 and the linear GS1 DataBar types. Setters store the
	/// parameters, and CreateBarCodeCommand validates the data, asks the native encoder for the
	/// module size and dimensions, and emits the GS h, GS w, GS f, GS H and GS k sequences.
	/// </summary>
	public  class GS1DataCreator : Base1DCode, BaseCode
	{
		// Error code for an illegal parameter
		private const int ERROR_ILLEGAL = 1004;

		// Symbology types
		private const int BCS_GS1_128 = 120;
		private const int BCS_GS1_DATABAR = 131;
		private const int BCS_GS1_DATABAR_EXPANDED = 132;
		private const int BCS_GS1_DATABAR_TRUNCATED = 506;
		private const int BCS_GS1_DATABAR_LIMITED = 507;

		// HRI fonts
		private const int BC_FONT_A = 1;
		private const int BC_FONT_B = 2;
		private const int BC_FONT_C = 4;
		private const int BC_FONT_D = 8;
		private const int BC_FONT_E = 16;

		// HRI text positions
		private const int BC_TEXT_NONE = -11;
		private const int BC_TEXT_ABOVE = -12;
		private const int BC_TEXT_BELOW = -13;

		protected internal int m_iFont = 0;
		protected internal int m_iText = 0;
		/// <summary>
		/// Defaults to GS1 DataBar, so CreateBarCodeCommand works before SetSymbologyType is
		/// called.
		/// </summary>
		protected internal int m_iSymbologyType = BCS_GS1_DATABAR;
		protected internal int m_iHeight = 0;
		protected internal int m_iWidth = 0;
		protected internal int m_iMaxHeight = 0;
		protected internal int m_iMaxWidth = 0;
		protected internal int m_iMinimumModuleSize;
		protected internal int m_iLeftMargin = 0;
		protected internal int m_iRightMargin = 0;
		protected internal int m_iModuleSize = 0;
		protected internal int m_iPrintDpiX = 0;
		protected internal int m_iPrintDpiY = 0;
		protected internal int m_iPrintAreaX = 0;
		protected internal int m_iPrintAreaY = 0;
		protected internal int m_iHRIFontSizeX = 0;
		protected internal int m_iHRIFontSizeY = 0;

		public virtual int GetFontHeight(int iFontType)
		{
			return 0;
		}

		public virtual void SetFont(int iFont)
		{
			if (iFont == BC_FONT_A || iFont == BC_FONT_B || iFont == BC_FONT_C || iFont == BC_FONT_D || iFont == BC_FONT_E)
			{
				m_iFont = iFont;
			}
			else
			{
				// This throw passes the error code negated, unlike every other throw in this
				// class, which passes ERROR_ILLEGAL as is.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(-ERROR_ILLEGAL, "Can't use the font type.");
			}
		}

		public virtual void SetSymbologyType(int iSymbologyType)
		{
			switch (iSymbologyType)
			{

				case BCS_GS1_128:
				case BCS_GS1_DATABAR:
				case BCS_GS1_DATABAR_TRUNCATED:
				case BCS_GS1_DATABAR_LIMITED:
				case BCS_GS1_DATABAR_EXPANDED:
					m_iSymbologyType = iSymbologyType;
					break;

				default:
					// ---------------------------
					// The forbidden argument
					// BarCodeError
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "symbology");
			}
		}

		public virtual void SetText(int iText)
		{
			if (iText == BC_TEXT_NONE || iText == BC_TEXT_ABOVE || iText == BC_TEXT_BELOW)
			{
				m_iText = iText;
			}
			else
			{
				// ---------------------------
				// The forbidden argument
				// BarCodeError
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "textPosition");
			}
		}

		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// ESC/POS command for barcode
			byte[] abyCommand;
			abyCommand = new byte[] {};

			// Create the ESC/POS command for barcode.

			// Check that data is null
			if (abyBarCodeData == null)
			{
				// The argument is abnormal → It is "incapable"
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "data");
			}

			// Each branch validates the data, asks the native encoder for the size and then builds
			// the command. A throw in validation or sizing means no bytes are returned.
			switch (m_iSymbologyType)
			{

				case BCS_GS1_128:
					// Generate the ESC/POS command for barcode. (GS1-128)
					abyCommand = CreateBarCodeCommand_GS1_128(abyBarCodeData);
					break;

				case BCS_GS1_DATABAR:
					// Generate the ESC/POS command for barcode. (GS1 Databar)
					abyCommand = CreateBarCodeCommand_GS1(abyBarCodeData);
					break;

				case BCS_GS1_DATABAR_TRUNCATED:
					// Generate the ESC/POS command for barcode. (GS1 Databar (Truncated))
					abyCommand = CreateBarCodeCommand_GS1_T(abyBarCodeData);
					break;

				case BCS_GS1_DATABAR_LIMITED:
					// Generate the ESC/POS command for barcode. (GS1 Databar (Limited))
					abyCommand = CreateBarCodeCommand_GS1_L(abyBarCodeData);
					break;

				case BCS_GS1_DATABAR_EXPANDED:
					// Generate the ESC/POS command for barcode. (GS1 Databar Expanded)
					abyCommand = CreateBarCodeCommand_GS1_E(abyBarCodeData);
					break;

				default:
					// The forbidden argument
					// If a symbology types is not supported, will be suppossed as an error
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "symbology");
			}
			return abyCommand;
		}

		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		public virtual void SetHeight(int height)
		{
			if (0 <= height && height <= 0xff)
			{
				// If the height is set correctly
				m_iHeight = height;
			}
			else
			{
				// 0- 255 not
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "height");
			}
		}

		public virtual void SetMaxHeight(int maxHeight)
		{
			if (maxHeight >= 0)
			{
				// If the height is set correctly
				m_iMaxHeight = maxHeight;
			}
			else
			{
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "height");
			}
		}

		public virtual void SetMaxWidth(int maxWidth)
		{
			if (maxWidth >= 0)
			{
				// If the width is set correctly
				m_iMaxWidth = maxWidth;
			}
			else
			{
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "width");
			}
		}

		public virtual void SetMinimumModuleSize(int size)
		{
		}

		public virtual void SetWidth(int width)
		{
			// The upper bound is whatever SetMaxWidth stored last, and m_iMaxWidth starts at 0.
			// Calling SetWidth before SetMaxWidth therefore only accepts 0.
			if (0 <= width && width <= m_iMaxWidth)
			{
				// If the width is set correctly
				m_iWidth = width;
			}
			else
			{
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "width");
			}
		}

		public virtual void SetPrintDpiX(int iPrintDpi)
		{
			if (iPrintDpi >= 0)
			{
				m_iPrintDpiX = iPrintDpi;
			}
			else
			{
				// 0-
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "PrintDpiX");
			}
		}

		public virtual void SetPrintDpiY(int iPrintDpi)
		{
			if (iPrintDpi >= 0)
			{
				m_iPrintDpiY = iPrintDpi;
			}
			else
			{
				// 0-
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "PrintDpiY");
			}
		}

		public virtual void SetPrintAreaX(int iPrintArea)
		{
			if (iPrintArea >= 0)
			{
				m_iPrintAreaX = iPrintArea;
			}
			else
			{
				// 0-
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "PrintAreaX");
			}
		}

		public virtual void SetPrintAreaY(int iPrintArea)
		{
			if (iPrintArea >= 0)
			{
				m_iPrintAreaY = iPrintArea;
			}
			else
			{
				// 0-
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "PrintAreaY");
			}
		}

		public virtual void SetHRIFontSizeX(int iFontSize)
		{
			if (iFontSize >= 0)
			{
				m_iHRIFontSizeX = iFontSize;
			}
			else
			{
				// 0-
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "HRIFontSizeX");
			}
		}

		public virtual void SetHRIFontSizeY(int iFontSize)
		{
			if (iFontSize >= 0)
			{
				m_iHRIFontSizeY = iFontSize;
			}
			else
			{
				// 0-
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "HRIFontSizeY");
			}
		}

		/// <summary> Creates the command for a GS1-128 barcode.</summary>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_128(byte[] abyBarCodeData)
		{

			int iBarcodeModuleSize; // bar code module size
			byte bSymbologyType;

			// These quiet zone widths are passed to CheckQuietZone, but that method ignores them
			// and sets both margins to 0.
			int i_QuietZoneLeft = 11;
			int i_QuietZoneRight = 7;

			// Check the parameter.
			CheckParameter_GS1_128(abyBarCodeData);

			// CheckSize
			iBarcodeModuleSize = CheckSize_128(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(i_QuietZoneLeft, i_QuietZoneRight, iBarcodeModuleSize);

			// This is the GS k type byte for GS1-128. The four DataBar builders use 0x4b to 0x4e
			// instead.
			bSymbologyType = 0x4a; //74

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType, iBarcodeModuleSize);
		}
		protected internal virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
		{

			int iBarcodeModuleSize; // bar code module size
			byte bSymbologyType;

			int i_QuietZoneLeft = 11;
			int i_QuietZoneRight = 7;

			// Check the parameter.
			CheckParameter_GS1(abyBarCodeData);

			// CheckSize
			iBarcodeModuleSize = CheckSize(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(i_QuietZoneLeft, i_QuietZoneRight, iBarcodeModuleSize);

			bSymbologyType = 0x4b; //75

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType, iBarcodeModuleSize);
		}
		protected internal virtual byte[] CreateBarCodeCommand_GS1_T(byte[] abyBarCodeData)
		{

			int iBarcodeModuleSize; // bar code module size
			byte bSymbologyType;

			int i_QuietZoneLeft = 11;
			int i_QuietZoneRight = 7;

			// Check the parameter.
			CheckParameter_GS1(abyBarCodeData);

			// CheckSize
			iBarcodeModuleSize = CheckSize(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(i_QuietZoneLeft, i_QuietZoneRight, iBarcodeModuleSize);

			bSymbologyType = 0x4c; //76

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType, iBarcodeModuleSize);
		}
		protected internal virtual byte[] CreateBarCodeCommand_GS1_L(byte[] abyBarCodeData)
		{

			int iBarcodeModuleSize; // bar code module size
			byte bSymbologyType;

			int i_QuietZoneLeft = 11;
			int i_QuietZoneRight = 7;

			// Check the parameter.
			CheckParameter_GS1_L(abyBarCodeData);

			// CheckSize
			iBarcodeModuleSize = CheckSize(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(i_QuietZoneLeft, i_QuietZoneRight, iBarcodeModuleSize);

			bSymbologyType = 0x4d; //77

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType, iBarcodeModuleSize);
		}
		protected internal virtual byte[] CreateBarCodeCommand_GS1_E(byte[] abyBarCodeData)
		{

			int iBarcodeModuleSize; // bar code module size
			byte bSymbologyType;

			int i_QuietZoneLeft = 11;
			int i_QuietZoneRight = 7;

			// Check the parameter.
			CheckParameter_GS1_E(abyBarCodeData);

			// CheckSize
			iBarcodeModuleSize = CheckSize(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(i_QuietZoneLeft, i_QuietZoneRight, iBarcodeModuleSize);

			bSymbologyType = 0x4e; //78

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType, iBarcodeModuleSize);
		}

		// Check the parameter.
		protected internal virtual void CheckParameter_GS1_128(byte[] abyBarCodeData)
		{

			// Check the width and the height
			CheckHeightWidth();

			// The barcode type: Check the length of the text.
			CheckLength(abyBarCodeData.Length, 2, 255);

			// Check whether or not it is whether or not it made a request to the right barcode type.
			CheckDataNum_GS1_128(abyBarCodeData);
		}

		/// <summary> The barcode type which checks the parameter </summary>
		/// <param name="abyBarCodeData">The text to become a printing object data
		/// </param>
		/// <exception cref="IllegalParameterException">When ErrorCode is a wrong argument
		/// </exception>
		protected internal virtual void CheckParameter_GS1(byte[] abyBarCodeData)
		{

			// Check the width and the height
			CheckHeightWidth();

			// The barcode type: Check the length of the text.
			CheckLength(abyBarCodeData.Length, 13, 13);

			// Check whether or not it is whether or not it made a request to the right barcode type.
			CheckDataNum(abyBarCodeData);
		}

		/// <summary> The barcode type which checks the parameter </summary>
		/// <param name="abyBarCodeData">The text to become a printing object data
		/// </param>
		/// <exception cref="IllegalParameterException">When ErrorCode is a wrong argument
		/// </exception>
		protected internal virtual void CheckParameter_GS1_L(byte[] abyBarCodeData)
		{

			// Check the width and the height
			CheckHeightWidth();

			// The barcode type: Check the length of the text.
			CheckLength(abyBarCodeData.Length, 13, 13);

			// Check whether or not it is whether or not it made a request to the right barcode type.
			CheckDataNum_GS1_L(abyBarCodeData);
		}

		/// <summary> The barcode type which checks the parameter </summary>
		/// <param name="abyBarCodeData">The text to become a printing object data
		/// </param>
		/// <exception cref="IllegalParameterException">When ErrorCode is a wrong argument
		/// </exception>
		protected internal virtual void CheckParameter_GS1_E(byte[] abyBarCodeData)
		{

			// Check the width and the height
			CheckHeightWidth();

			// The barcode type: Check the length of the text.
			CheckLength(abyBarCodeData.Length, 2, 255);

			// Check whether or not it is whether or not it made a request to the right barcode type.
			CheckDataNum_GS1_E(abyBarCodeData);
		}
		/// <summary> Check the width and the height</summary>
		/// <exception cref="IllegalParameterException">When ErrorCode is a wrong argument
		/// </exception>
		protected internal virtual void CheckHeightWidth()
		{
			// Check the height.
			if (m_iHeight > 255)
			{
				// It is "incapable" when  it is to more than maximum value.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "height");
			}

			// Check the width.
			if (m_iWidth > m_iMaxWidth)
			{
				// It is "incapable" when  it is to more than maximum value.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "width");
			}
		}

		/// <summary> Check Data In addition, examine</summary>
		/// <param name="abyData"> Data to examine
		/// </param>
		/// <exception cref="PrintBarCodeException">When there's a problem with data
		/// </exception>
		protected internal virtual void CheckDataNum_GS1_128(byte[] abyData)
		{
			// Examine Data.
			for (int i = 0; i < abyData.Length; i++)
			{
				// The ASCII code in the text is not in 0x00<->0x7f.
				if (abyData[i] < 0x00 || abyData[i] > 0x7f)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}

				// Check the character "{".
				if (abyData[i] == 0x7b)
				{
					// A "{" in the last position has no partner character, so it is rejected.
					if (i < abyData.Length - 1)
					{
						// Check the next character is "1", "3", "{", "(", ")" or "*".
						if ((abyData[i + 1] == 0x31) || (abyData[i + 1] == 0x33) || (abyData[i + 1] == 0x7b) || (abyData[i + 1] == 0x28) || (abyData[i + 1] == 0x29) || (abyData[i + 1] == 0x2a))
						{
							// Check that just one character follows the pair.
							if (abyData.Length - (i + 2) == 1)
							{
								// Output the trouble with data.
								throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
							}

							// Check the position is less than 2.
							if (i < 2)
							{
								// Output the trouble with data.
								throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
							}

							// Skips the second byte of the pair so that a "{{" pair is not read
							// again as the start of another pair.
							i++;
						}
						else
						{
							// Output the trouble with data.
							throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
						}
					}
					else
					{
						// Output the trouble with data.
						throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
					}
				}
			}
		}

		/// <summary> Check Data In addition, examine</summary>
		/// <param name="abyData"> Data to examine
		/// </param>
		/// <exception cref="PrintBarCodeException">When there's a problem with data
		/// </exception>
		protected internal virtual void CheckDataNum(byte[] abyData)
		{
			// Examine Data.
			for (int i = 0; i < abyData.Length; i++)
			{
				// Check the character is number.
				if (abyData[i] < 0x30 || abyData[i] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
			}
		}

		/// <summary> Check Data In addition, examine</summary>
		/// <param name="abyData"> Data to examine
		/// </param>
		/// <exception cref="PrintBarCodeException">When there's a problem with data
		/// </exception>
		protected internal virtual void CheckDataNum_GS1_L(byte[] abyData)
		{
			// Examine Data.
			// Check about the first data of text.
			if (abyData[0] != 0x30 && abyData[0] > 0x31)
			{
				// Output the trouble with data.
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
			}

			// Check the character is number.
			CheckDataNum(abyData);
		}

		/// <summary> Check Data In addition, examine</summary>
		/// <param name="abyData"> Data to examine
		/// </param>
		/// <exception cref="PrintBarCodeException">When there's a problem with data
		/// </exception>
		protected internal virtual void CheckDataNum_GS1_E(byte[] abyData)
		{
			// Examine Data.
			int iPosition = 0;
			// Check about the first data of text.
			if (abyData[0] != 0x28)
			{
				if (abyData[0] < 0x30 || abyData[0] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				if (abyData[1] < 0x30 || abyData[1] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				iPosition = 2;
			}
			else
			{
				if (abyData[1] < 0x30 || abyData[1] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				if (abyData[2] < 0x30 || abyData[2] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				iPosition = 3;
			}

			for (int i = iPosition; i < abyData.Length; i++)
			{
				// These are the bytes accepted as plain data: 0x20-0x22, 0x25-0x3f, 0x41-0x5a, "_"
				// and 0x61-0x7a. Any other byte must be the "{" of a "{1" pair.
				if (((0x20 <= abyData[i]) && (abyData[i] <= 0x22)) || ((0x25 <= abyData[i]) && (abyData[i] <= 0x3f)) || ((0x41 <= abyData[i]) && (abyData[i] <= 0x5a)) || ((0x5f == abyData[i])) || ((0x61 <= abyData[i]) && (abyData[i] <= 0x7a)))
				{
					continue;
				}
				if ((i + 1) < abyData.Length)
				{
					// When the "{1" pair passes, only the "{" is consumed. The "1" is then checked
					// on the next pass as an ordinary digit.
					if ((abyData[i] != 0x7b) || (abyData[i + 1] != 0x31))
					{
						// Output the trouble with data.
						throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
					}
				}
				else
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
			}
		}

		/// <summary> Check the size</summary>
		/// <param name="iLength">Size of number that is examined
		/// </param>
		/// <param name="iMin">Minimum value
		/// </param>
		/// <param name="iMax">Maximum value
		/// </param>
		/// <exception cref="PrintBarCodeException">When the length of the text is wrong.
		/// </exception>
		protected internal virtual void CheckLength(int iLength, int iMin, int iMax)
		{
			if (iLength < iMin || iLength > iMax)
			{
				// Output the trouble with data.
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
			}
		}

		/// <summary> Check the quiet zone</summary>
		protected internal virtual void CheckQuietZone(int LeftMarginBase, int RightMarginBase, int iWidth)
		{
			// Margins are always reported as 0, whatever quiet zone was asked for.
			m_iLeftMargin = 0;
			m_iRightMargin = 0;
		}
		/// <summary> Generates the ESC/POS command.</summary>
		/// <param name="abyBarCodeData"> Text to use for generation
		/// </param>
		/// <param name="bySymbologyType">Value
		/// </param>
		/// <param name="iWidth"> Width
		/// </param>
		protected internal virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bySymbologyType, int iWidth)
		{
			// Conversion ( GS ESC/POS command for specifying the bar-code height
			byte[] abyCommand;
			abyCommand = new byte[] {};

			// The height is cast to a byte. SetHeight limits it to 0-255, but CheckSize can
			// overwrite it with a value derived from the encoder output.
			byte[] comBarHeight = new byte[]{0x1d, (byte) 'h', (byte) m_iHeight};

			// Conversion ( GS ESC/POS command that specifies the width of the bar cord
			byte byWidth;
			// The value passed in here is the module size from CheckSize, not the barcode width in
			// dots.
			byWidth = GetByWidth(iWidth);
			byte[] comBarWidth = new byte[]{0x1d, (byte) 'w', byWidth};

			// Conversion ( GS f ESC/POS command that specifies the font of the HRI character of the bar code
			byte byFont = 0x00;
			// The switch has no default branch, so an unset font (0) falls back to 0x00, the same
			// byte as font A.
			switch (m_iFont)
			{

				case BC_FONT_A:
					byFont = 0x00;
					break;

				case BC_FONT_B:
					byFont = 0x01;
					break;

				case BC_FONT_C:
					byFont = 0x02;
					break;

				case BC_FONT_D:
					byFont = 0x03;
					break;

				case BC_FONT_E:
					byFont = 0x04;
					break;
			}
			byte[] comBarHRIFont = new byte[]{0x1d, (byte) 'f', byFont};

			// Conversion ( GS H ESC/POS command for specifying the position of the HRI character of the bar code
			byte byPosition = 0x00;
			switch (m_iText)
			{

				case BC_TEXT_NONE:
					byPosition = 0x00;
					break;

				case BC_TEXT_ABOVE:
					byPosition = 0x01;
					break;

				case BC_TEXT_BELOW:
					byPosition = 0x02;
					break;

				default:
					break;
			}
			byte[] comBarHRIPosition = new byte[]{0x1d, (byte) 'H', byPosition};

			// Conversion ( GS k ESC/POS command of the bar code
			byte[] comPrintBarCode;
			// The length goes out as a single byte, so data longer than 255 bytes would wrap. The
			// 255-byte length checks prevent this.
			comPrintBarCode = new byte[]{0x1d, 0x6b, bySymbologyType, (byte) abyBarCodeData.Length};

			// The setup commands come first so that they are already in effect when GS k prints,
			// and the data bytes come last.
			abyCommand = Append(abyCommand, comBarHeight);
			abyCommand = Append(abyCommand, comBarWidth);
			abyCommand = Append(abyCommand, comBarHRIFont);
			abyCommand = Append(abyCommand, comBarHRIPosition);
			abyCommand = Append(abyCommand, comPrintBarCode);
			abyCommand = Append(abyCommand, abyBarCodeData);

			return abyCommand;
		}
		// Check the size.
		protected internal virtual int CheckSize_128(byte[] abyBarCodeData)
		{
			CompositInputStruct InputData = new CompositInputStruct();
			BarcodeOutputStruct OutputData = new BarcodeOutputStruct();

			// Set Parameters for DLL.
			InputData.iBarcodeType = m_iSymbologyType;
			// The data is sent as the composite part with an empty PDF part. Note that
			// CheckSize_128 does not send the HRI height and does not adjust m_iHeight, unlike
			// CheckSize.
			InputData.pPDFData = "";
			InputData.pCompositData = System.Text.Encoding.UTF8.GetString(abyBarCodeData);
			InputData.iPDFDataSize = 0;
			InputData.iCompositDataSize = abyBarCodeData.Length;
			InputData.iBarcodeSizeX = m_iWidth;
			InputData.iBarcodeSizeY = m_iHeight;
			InputData.iResolutionX = m_iPrintDpiX;
			InputData.iResolutionY = m_iPrintDpiY;
			InputData.iPrintAreaX = m_iPrintAreaX;
			InputData.iPrintAreaY = m_iPrintAreaY;
			InputData.iHRIFontSizeX = m_iHRIFontSizeX;
			InputData.iHRIFontSizeY = m_iHRIFontSizeY;
			
			// Call DLL to calculate the size of module size.
			int errCode;
			errCode = NativeCodeInfo.EncodeCompositBarcode(InputData, OutputData);

			// Any encoder error, not only an overflow of the print area, is reported as data that
			// is too big.
			if (errCode != (int) Error.OK)
			{
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" is too big to fit in the form.");
			}

			m_iModuleSize = OutputData.iBarcodeModuleSize;
			// The width the encoder returns replaces the width the caller set, so GetWidth
			// afterwards reports the encoded size.
			m_iWidth = OutputData.iBarcodeSizeX;

			int iModuleSize = m_iModuleSize;

			// Return the value of size.
			return iModuleSize;
		}
		protected internal virtual int CheckSize(byte[] abyBarCodeData)
		{
			GS1InputStruct InputData = new GS1InputStruct();
			BarcodeOutputStruct OutputData = new BarcodeOutputStruct();

			// Set Parameters for DLL.
			InputData.iBarcodeType = m_iSymbologyType;
			InputData.pBarcodeData = System.Text.Encoding.UTF8.GetString(abyBarCodeData);
			InputData.iBarcodeDataSize = abyBarCodeData.Length;
			InputData.iBarcodeSizeX = m_iWidth;
			InputData.iBarcodeSizeY = m_iHeight;
			InputData.iResolutionX = m_iPrintDpiX;
			InputData.iResolutionY = m_iPrintDpiY;
			InputData.iPrintAreaX = m_iPrintAreaX;
			InputData.iPrintAreaY = m_iPrintAreaY;
			InputData.iHRIFontSizeX = m_iHRIFontSizeX;
			InputData.iHRIFontSizeY = m_iHRIFontSizeY;
			
			// Call DLL to calculate the size of module size.
			int errCode;
			errCode = NativeCodeInfo.EncodeGS1Barcode(InputData, OutputData);

			if (errCode != (int) Error.OK)
			{
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" is too big to fit in the form.");
			}

			m_iModuleSize = OutputData.iBarcodeModuleSize;
			m_iWidth = OutputData.iBarcodeSizeX;
			// The HRI text height is taken out of the encoder's total height, leaving only the bar
			// height for GS h. For example, a total of 100 with an HRI height of 24 gives 100 - 24
			// - 2 = 74.
			m_iHeight = OutputData.iBarcodeSizeY - m_iHRIFontSizeY;
			if (m_iHRIFontSizeY > 0)
			{
				m_iHeight -= 2; //Signboard HRI Fix
			}

			int iModuleSize = m_iModuleSize;

			// Return the size of module.
			return iModuleSize;
		}
		/// <summary> Conversion to the width for a TM-Intelligent command. </summary>
		protected internal virtual byte GetByWidth(int iWidth)
		{

			// Conversion to the width for a TM-Intelligent command.
			byte byWidth = (byte)iWidth;

			return byWidth;
		}
		/// <summary> Processing that connects data. </summary>
		protected internal virtual byte[] Append(byte[] aby1, byte[] aby2)
		{

			// Get the length of the data
			int iLen1 = aby1.Length;
			int iLen2 = aby2.Length;

			// Create data to unit
			byte[] abyWork;
			// A new array is made on every call, so building a command copies all earlier bytes
			// again at each step.
			abyWork = new byte[iLen1 + iLen2];

			// The processing which unites
			Array.Copy(aby1, 0, abyWork, 0, iLen1);
			Array.Copy(aby2, 0, abyWork, iLen1, iLen2);

			return abyWork;
		}

		/// <summary> Set the optional information.</summary>
		/// <param name="iaOptionalInfo">Optional information (not used)</param>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
		}

		/// <summary> Get the size of HRI character</summary>
		/// <returns>HRI character Size
		/// </returns>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}
		public virtual int GetText()
		{
			// character
			return 0;
		}

		public virtual int GetAboveLine()
		{
			// character
			return 0;
		}
		public virtual int GetBelowLine()
		{
			// character
			return 0;
		}
	}
}
