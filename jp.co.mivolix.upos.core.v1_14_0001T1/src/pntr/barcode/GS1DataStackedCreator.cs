using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Builds the GS ( k command sequence for the stacked GS1 DataBar types. The module size and
	/// width come from the native encoder, and the HRI sizes are always sent as 0.
	/// </summary>
	public  class GS1DataStackedCreator : Base2DCode, BaseCode
	{
		// Error code for an illegal parameter
		private const int ERROR_ILLEGAL = 1004;

		// Symbology types
		private const int BCS_GS1_DATABAR_ST_OMNI = 133;
		private const int BCS_GS1_DATABAR_EXP_ST = 134;
		private const int BCS_GS1_DATABAR_ST = 508;
		private const int BCS_GS1_DATABAR_ST_OMNI_EX = 509;
		private const int BCS_GS1_DATABAR_EXP_ST_EX = 510;

		protected internal int m_iSymbologyType = BCS_GS1_DATABAR_ST_OMNI;
		protected internal int m_iBottomMargin = 0;
		protected internal int m_iTopMargin = 0;
		protected internal int m_iHeight = 0;
		protected internal int m_iWidth = 0;
		protected internal int m_iLeftMargin = 0;
		protected internal int m_iRightMargin = 0;
		protected internal int m_iMaxHeight = 0;
		protected internal int m_iMaxWidth = 0;
		protected internal int m_iModuleWidth;
		protected internal int m_iModuleSize = 0;
		protected internal int m_iPrintDpiX = 0;
		protected internal int m_iPrintDpiY = 0;
		protected internal int m_iPrintAreaX = 0;
		protected internal int m_iPrintAreaY = 0;
		protected internal int m_iHRIFontSizeX = 0;
		protected internal int m_iHRIFontSizeY = 0;

		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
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

			// The "_EX" types share the builders of their base types. Only m_iSymbologyType, which
			// is passed to the encoder, tells them apart.
			switch (m_iSymbologyType)
			{

				case BCS_GS1_DATABAR_ST:
					abyCommand = CreateBarCodeCommand_GS1(abyBarCodeData);
					break;

				case BCS_GS1_DATABAR_ST_OMNI:
				case BCS_GS1_DATABAR_ST_OMNI_EX:
					abyCommand = CreateBarCodeCommand_GS1_S_O(abyBarCodeData);
					break;

				case BCS_GS1_DATABAR_EXP_ST:
				case BCS_GS1_DATABAR_EXP_ST_EX:
					abyCommand = CreateBarCodeCommand_GS1_E_S(abyBarCodeData);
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
			// The upper bound is m_iMaxHeight, which starts at 0. Calling SetHeight before
			// SetMaxHeight therefore only accepts 0.
			if (0 <= height && height <= m_iMaxHeight)
			{
				// If the height is set correctly
				m_iHeight = height;
			}
			else
			{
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
				// The argument is only range-checked. The stored value is always 0, so the encoder
				// never reserves room for HRI text.
				m_iHRIFontSizeX = 0;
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
				// The stored value is always 0, so the HRI deduction in CheckSize never applies to
				// this class.
				m_iHRIFontSizeY = 0;
			}
			else
			{
				// 0-
				// The forbidden argument
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "HRIFontSizeY");
			}
		}

		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		public virtual void SetSymbologyType(int iSymbologyType)
		{
			if (iSymbologyType == BCS_GS1_DATABAR_ST_OMNI || iSymbologyType == BCS_GS1_DATABAR_EXP_ST || iSymbologyType == BCS_GS1_DATABAR_ST || iSymbologyType == BCS_GS1_DATABAR_ST_OMNI_EX || iSymbologyType == BCS_GS1_DATABAR_EXP_ST_EX)
			{
				m_iSymbologyType = iSymbologyType;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ERROR_ILLEGAL, "symbology");
			}
		}

		/// <summary> Creates the command for a GS1 Databar Stacked barcode.</summary>
		/// <param name="abyBarCodeData">barcode text
		/// </param>
		public virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
		{

			// GS1 Databar bar code
			byte bSymbologyType;

			// Check the parameter.
			CheckParameter(abyBarCodeData);

			// Check the size
			CheckSize(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(abyBarCodeData);

			bSymbologyType = 0x48;

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType);
		}
		public virtual byte[] CreateBarCodeCommand_GS1_S_O(byte[] abyBarCodeData)
		{

			// GS1 Databar bar code
			byte bSymbologyType;

			// Check the parameter.
			CheckParameter_S(abyBarCodeData);

			// Check the size
			CheckSize(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(abyBarCodeData);

			bSymbologyType = 0x49;

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType);
		}
		public virtual byte[] CreateBarCodeCommand_GS1_E_S(byte[] abyBarCodeData)
		{

			// GS1 Databar Expanded bar code
			byte bSymbologyType;

			// Check the parameter.
			CheckParameter_E_S(abyBarCodeData);

			// Check the size
			CheckSize(abyBarCodeData);

			// Check Quiet Zone
			CheckQuietZone(abyBarCodeData);

			// This 0x4c is the only type byte that makes GenerateCommand add the width command.
			bSymbologyType = 0x4c;

			//
			// Generate the MIVOLIX command.
			//
			// Generate the ESC/POS command for barcode. Processing
			return GenerateCommand(abyBarCodeData, bSymbologyType);
		}

		/// <summary> The barcode type which checks the parameter </summary>
		/// <param name="abyBarCodeData">The text to become a printing object data
		/// </param>
		/// <exception cref="PrintBarCodeException">When there's a problem with data
		/// </exception>
		protected internal virtual void CheckParameter(byte[] abyBarCodeData)
		{

			// The barcode type: Check the length of the text.
			int iLength = abyBarCodeData.Length;
			if (iLength != 13)
			{
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
			}

			// Check whether or not it is whether or not it made a request to the right barcode type.
			for (int i = 0; i < iLength; i++)
			{
				// Check the character is number.
				if (abyBarCodeData[i] < 0x30 || abyBarCodeData[i] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
			}
		}

		/// <summary> The barcode type which checks the parameter </summary>
		/// <param name="abyBarCodeData">The text to become a printing object data
		/// </param>
		/// <exception cref="PrintBarCodeException">When there's a problem with data
		/// </exception>
		protected internal virtual void CheckParameter_S(byte[] abyBarCodeData)
		{

			// The barcode type: Check the length of the text.
			int iLength = abyBarCodeData.Length;
			if (iLength != 13)
			{
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
			}

			// The first digit must be "0" or "1". The loop below checks the rest from index 1.
			if ((abyBarCodeData[0] != 0x30) && (abyBarCodeData[0] != 0x31))
			{
				// Output the trouble with data.
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
			}

			// Check whether or not it is whether or not it made a request to the right barcode type.
			for (int i = 1; i < iLength; i++)
			{
				// Check the character is number.
				if (abyBarCodeData[i] < 0x30 || abyBarCodeData[i] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
			}
		}

		/// <summary> The barcode type which checks the parameter </summary>
		/// <param name="abyBarCodeData">The text to become a printing object data
		/// </param>
		/// <exception cref="PrintBarCodeException">When there's a problem with data
		/// </exception>
		protected internal virtual void CheckParameter_E_S(byte[] abyBarCodeData)
		{

			// The barcode type: Check the length of the text.
			int iLength = abyBarCodeData.Length;
			if (iLength < 2 || iLength > 255)
			{
				throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
			}

			int iPosition = 0;
			// Check about the first data of text.
			if (abyBarCodeData[0] != 0x28)
			{
				if (abyBarCodeData[0] < 0x30 || abyBarCodeData[0] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[1] < 0x30 || abyBarCodeData[1] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				iPosition = 2;
			}
			else
			{
				if (abyBarCodeData[1] < 0x30 || abyBarCodeData[1] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[2] < 0x30 || abyBarCodeData[2] > 0x39)
				{
					// Output the trouble with data.
					throw new PrintBarCodeException(ERROR_ILLEGAL, "\"data\" parameter is illegal.");
				}
				iPosition = 3;
			}

			for (int i = iPosition; i < iLength; i++)
			{
				if (((0x20 <= abyBarCodeData[i]) && (abyBarCodeData[i] <= 0x22)) || ((0x25 <= abyBarCodeData[i]) && (abyBarCodeData[i] <= 0x3f)) || ((0x41 <= abyBarCodeData[i]) && (abyBarCodeData[i] <= 0x5a)) || ((0x5f == abyBarCodeData[i])) || ((0x61 <= abyBarCodeData[i]) && (abyBarCodeData[i] <= 0x7a)))
				{
					continue;
				}
				if ((i + 1) < iLength)
				{
					// Unlike the linear Expanded check, "{" may be followed by "1", "(" or ")".
					// Only the "{" is consumed here, and the next byte is then checked on its own.
					if ((abyBarCodeData[i] != 0x7b) || ((abyBarCodeData[i + 1] != 0x31) && (abyBarCodeData[i + 1] != 0x28) && (abyBarCodeData[i + 1] != 0x29)))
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
		/// <summary> Check the quiet zone</summary>
		/// <param name="abyBarCodeData"> text
		/// </param>
		protected internal virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			m_iLeftMargin = 0;
			m_iRightMargin = 0;
			m_iTopMargin = 0;
			m_iBottomMargin = 0;
		}
		// Check the size
		protected internal virtual void CheckSize(byte[] abyBarCodeData)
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
			
			// The module size is kept in m_iModuleWidth, and m_iModuleSize stays unused here.
			// GenerateCommand reads m_iModuleWidth.
			m_iModuleWidth = OutputData.iBarcodeModuleSize;
			m_iWidth = OutputData.iBarcodeSizeX;
			m_iHeight = OutputData.iBarcodeSizeY - m_iHRIFontSizeY;
			if (m_iHRIFontSizeY > 0)
			{
				m_iHeight -= 2; //Signboard HRI Fix
			}
		}
		/// <summary> Generates the ESC/POS command.</summary>
		/// <param name="abyBarCodeData"> Text to use for generation
		/// </param>
		/// <param name="bSimbol"> Symbol type
		/// </param>
		protected internal virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bSimbol)
		{
			// Conversion ( ESC/POS command of the barcode
			byte[] abyCommand;
			abyCommand = new byte[] {};

			int iTotalSize = abyBarCodeData.Length;
			// Added for support 2D barcode size.
			int low = (iTotalSize + 4) % 256;
			int high = (iTotalSize + 4) / 256;

			int iSize = m_iWidth;
			// The names are swapped: iSizeH holds the low byte and iSizeL the high byte, and they
			// are sent low byte first. For example, a width of 300 gives 44, then 1.
			int iSizeH = iSize % 256;
			int iSizeL = iSize / 256;

			// The module size is cast to a single byte, so a value above 255 wraps.
			byte[] comModuleSize = new byte[] {0x1d, 0x28, 0x6b, 0x03, 0x00, 0x33, 0x43, (byte)m_iModuleWidth};
			byte[] comBarcodeSize = new byte[] {0x1d, 0x28, 0x6b, 0x04, 0x00, 0x33, 0x47, (byte)iSizeH, (byte)iSizeL};
			byte[] comPDF417Command = new byte[] {0x1d, 0x28, 0x6b, (byte)low, (byte)high, 0x33, 0x50, 0x30, bSimbol};
			byte[] comPrintBarCode;
			comPrintBarCode = new byte[] {0x1d, 0x28, 0x6b, 0x03, 0x00, 0x33, 0x51, 0x30};

			abyCommand = Append(abyCommand, comModuleSize);
			if (bSimbol == 0x4c)
			{
				abyCommand = Append(abyCommand, comBarcodeSize);
			}
			abyCommand = Append(abyCommand, comPDF417Command);
			abyCommand = Append(abyCommand, abyBarCodeData);
			// Unlike the linear class, the data is stored first and the print function is sent
			// after it.
			abyCommand = Append(abyCommand, comPrintBarCode);

			return abyCommand;
		}
		/// <summary> Processing that connects data. </summary>
		protected internal virtual byte[] Append(byte[] aby1, byte[] aby2)
		{

			// Get the length of the data
			int iLen1 = aby1.Length;
			int iLen2 = aby2.Length;

			// Create data to unit
			byte[] abyWork;
			abyWork = new byte[iLen1 + iLen2];

			// The processing which unites
			Array.Copy(aby1, 0, abyWork, 0, iLen1);
			Array.Copy(aby2, 0, abyWork, iLen1, iLen2);

			return abyWork;
		}

		/// <summary> Set the optional information.</summary>
		/// <param name="iaOptionalInfo">Optional information (not used)
		/// </param>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
		}

		public virtual int GetText()
		{
			// character
			return 0;
		}
		public virtual void SetText(int iText)
		{
			// character
			return;
		}
		public virtual int GetAboveLine()
		{
			// character
			return 0;
		}
		public virtual int GetBelowLine()
		{
			// character
			return GetHeight();
		}
	}
}
